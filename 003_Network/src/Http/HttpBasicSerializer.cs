/*
 * Converts a request packet and its fixed-size header into a Base64 string, and converts a Base64
 * string back into a header and a response packet. The wrapped serializer does the byte layout,
 * and this class only handles the MemoryStream and Base64 steps.
 */
using System;
using System.IO;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

namespace SyleRen.Network.Http
{
	public class HttpBasicSerializer : IHttpSerializer<FixedSizeHttpBinaryHeader>
	{
		//단순 PACKET_SIZE가 없는 변형이다.
		private readonly PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> serializer;

		public HttpBasicSerializer(PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> serializer)
		{
			this.serializer = serializer;
		}

		public string Serializer<REQUEST_PACKET>(FixedSizeHttpBinaryHeader header, REQUEST_PACKET packet)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.Serialize<REQUEST_PACKET>(stream, header, ref packet);
				// GetBuffer returns the whole internal array, which can be longer than the data
				// written, so only the first Position bytes are encoded.
				return Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Position);
			}
		}

		public RESPONSE_PACKET Deserializer<RESPONSE_PACKET>(string base64String, out FixedSizeHttpBinaryHeader header)
		{
			byte[] buffer = Convert.FromBase64String(base64String);
			// Opens a read-only stream over the decoded bytes; publiclyVisible true lets GetBuffer
			// be called on it.
			MemoryStream memoryStream = new MemoryStream(buffer,0,buffer.Length, false, true);
        
			RESPONSE_PACKET packet;
			serializer.Deserialize<RESPONSE_PACKET>(memoryStream, out header, out packet);

			return packet;
		}
	}
}
