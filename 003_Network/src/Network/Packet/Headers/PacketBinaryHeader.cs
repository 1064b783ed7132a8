/*
 * Holds the six packet header fields: size, encryption type and key, logic and contents versions,
 * and packet id. It exposes them to the header interfaces as properties over public fields, which
 * the serializer reads and writes directly by ref.
 */
using System.Security.Cryptography;

namespace SyleRen.Network.Packet.Headers
{
	/// <summary>
	/// Packet의 Binary Header파일
	/// </summary>
	public sealed class PacketBinaryHeader : IFixedSizeHeader, IPacketSizeHeader, IPacketIdHeader, IEncriptHeader, IVersionHeader
	, IBaseHeader<PacketBinaryHeader>
	{
		// 헤더 전체 사이즈
		public static readonly int HEADER_SIZE = 18;

		// 패킷 사이즈
		public int m_PacketSize = 0;

		// Encript 타입
		public byte m_EncriptType = 0;

		// Entript 키
		public byte m_EntriptKey = 0;

		/// <summary>
		/// Logic버전
		/// </summary>
		public int m_LogicVersion = 0;

		/// <summary>
		/// Client Contents 버전
		/// </summary>
		public int m_ContentsVersion = 0;

		// 패킷 아이디
		public int m_PacketId = 0;
		/// <summary>
		/// Has only a getter, so the id is set through m_PacketId, as the serializer does.
		/// </summary>
		public int PacketID { get { return m_PacketId; } }

		public int PacketSize
		{
			get
			{
				return m_PacketSize;
			}
			set
			{
				m_PacketSize = value;
			}
		}

		public int HeaderSize { get { return HEADER_SIZE; } }

		public byte EncriptType
		{
			get { return m_EncriptType; }
			set { m_EncriptType = value; }
		}

		public byte EntriptKey
		{
			get { return m_EntriptKey; }
			set { m_EntriptKey = value; }
		}

		public int LogicVersion
		{
			get { return m_LogicVersion; }
			set { m_LogicVersion = value; }
		}

		public int ContentsVersion
		{
			get { return m_ContentsVersion; }
			set { m_ContentsVersion = value; }
		}

		/// <summary>
		/// Copies all six fields into a new instance, so later changes to either header do not
		/// affect the other.
		/// </summary>
		public PacketBinaryHeader Clone()
		{
			return new PacketBinaryHeader()
			{
				m_PacketSize = this.m_PacketSize,
				m_EncriptType = this.m_EncriptType,
				m_EntriptKey = this.m_EntriptKey,
				m_LogicVersion = this.m_LogicVersion,
				m_ContentsVersion = this.m_ContentsVersion,
				m_PacketId = this.m_PacketId,
			};
		}

		/// <summary>
		/// Skips past the header: a packet that starts at offset 100 has its data at 118.
		/// </summary>
		public static int GetCalculateDataFieldOffset(int startOffset)
		{
			return startOffset + HEADER_SIZE;
		}

		/// <summary>
		/// Subtracts the header bytes from a total length, so 50 gives 32. Nothing bounds the
		/// result, and a length under 18 gives a negative number.
		/// </summary>
		public static int GetCalculateDataFieldLength(int length)
		{
			return length - HEADER_SIZE;
		}
	}
}
