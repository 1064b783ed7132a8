/*
 * Client-side HTTP contract: a serializer turns a header and a request packet into a base64 string
 * and reads a response packet and header back from one, and a requester binds a request packet
 * type to a page and sends requests with a timeout, retry count, response handler and error
 * handler.
 */
using System;

namespace SyleRen.Network.Http
{
	/// <summary>
	/// Http 본문 직렬화기 (헤더 + 데이터 <-> base64 문자열)
	/// </summary>
	public interface IHttpSerializer<HEADER_TYPE>
	{
		string Serializer<REQUEST_PACKET>(HEADER_TYPE header, REQUEST_PACKET packet);
		RESPONSE_PACKET Deserializer<RESPONSE_PACKET>(string base64String, out HEADER_TYPE header);
	}

	/// <summary>
	/// 클라이언트용 Http 요청자
	/// </summary>
	public interface IHttpRequesterForClient
	{
		int ContentsVersion { get; set; }
		byte RequestEncriptType { get; set; }
		byte RequestEncriptKey { get; set; }
		Action<string, Exception> UnhandledErrorCallback { get; set; }

		void Bind<REQUEST_PACKET>(string page);

		void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
			REQUEST_PACKET requestPacket,
			RESPONSE_DELIVERY responseDeliveryObject,
			Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
			Action<HttpRequesterBase.ResponseState, string> errorHandler,
			TimeSpan timeout,
			int retryCount,
			bool isWeakReferenceHandler);
	}
}
