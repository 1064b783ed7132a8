using System.IO;

namespace SyleRen.Network.Packet.Headers
{
	/// <summary>
	/// 고정 크기 헤더
	/// </summary>
	public interface IFixedSizeHeader
	{
		int HeaderSize { get; }
	}

	/// <summary>
	/// 패킷 전체 크기(헤더 포함)를 가진 헤더
	/// </summary>
	public interface IPacketSizeHeader
	{
		int PacketSize { get; set; }
	}

	/// <summary>
	/// 패킷 아이디를 가진 헤더
	/// </summary>
	public interface IPacketIdHeader
	{
		int PacketID { get; }
	}

	/// <summary>
	/// 암호화 타입과 키를 가진 헤더
	/// </summary>
	public interface IEncriptHeader
	{
		byte EncriptType { get; set; }
		byte EntriptKey { get; set; }
	}

	/// <summary>
	/// 로직, 컨텐츠 버전을 가진 헤더
	/// </summary>
	public interface IVersionHeader
	{
		int LogicVersion { get; set; }
		int ContentsVersion { get; set; }
	}

	public interface IBaseHeader<HEADER_TYPE>
	{
		HEADER_TYPE Clone();
	}

	/// <summary>
	/// 헤더 직렬화기
	/// </summary>
	public interface IHeaderSerializer<HEADER_TYPE>
	{
		int HeaderSize { get; }

		void Serialize(MemoryStream stream, HEADER_TYPE header);
		HEADER_TYPE Deserialize(MemoryStream stream);
		/// <summary>
		/// The ref overloads fill an existing header; the others return a new one.
		/// </summary>
		void Deserialize(MemoryStream stream, ref HEADER_TYPE header);

		/// <summary>
		/// The buffer overloads work from startIndex, so the buffer needs HeaderSize bytes from
		/// there.
		/// </summary>
		void Serialize(HEADER_TYPE header, byte[] buffer, int startIndex);
		HEADER_TYPE Deserialize(byte[] buffer, int startIndex);
		void Deserialize(ref HEADER_TYPE header, byte[] buffer, int startIndex);
	}

	/// <summary>
	/// 고정 크기 헤더 직렬화기
	/// </summary>
	public interface IFixedSizeHeaderSerializer<HEADER_TYPE> : IHeaderSerializer<HEADER_TYPE>
	{
	}
}
