/*
 * HTTP binary header that holds only the encryption type and key and the logic and contents
 * versions, reports a fixed size, and can copy itself.
 */
namespace SyleRen.Network.Packet.Headers
{
	/// <summary>
	/// Http Packet의 Binary Header (PACKET_SIZE, PACKET_ID 없음)
	/// </summary>
	public sealed class FixedSizeHttpBinaryHeader : IFixedSizeHeader, IEncriptHeader, IVersionHeader, IBaseHeader<FixedSizeHttpBinaryHeader>
	{
		// 헤더 전체 사이즈
		public static readonly int HEADER_SIZE = 10;

		public byte encriptType = 0;
		public byte entriptKey = 0;
		public int logicVersion = 0;
		public int contentsVersion = 0;

		public FixedSizeHttpBinaryHeader()
		{
		}

		/// <summary>
		/// The same static 10 is returned for every instance, which matches two single bytes plus
		/// two four-byte ints (1 + 1 + 4 + 4).
		/// </summary>
		public int HeaderSize { get { return HEADER_SIZE; } }

		public byte EncriptType
		{
			get { return encriptType; }
			set { encriptType = value; }
		}

		public byte EntriptKey
		{
			get { return entriptKey; }
			set { entriptKey = value; }
		}

		public int LogicVersion
		{
			get { return logicVersion; }
			set { logicVersion = value; }
		}

		public int ContentsVersion
		{
			get { return contentsVersion; }
			set { contentsVersion = value; }
		}

		/// <summary>
		/// All four fields are value types, so changing the copy leaves this header unchanged.
		/// </summary>
		public FixedSizeHttpBinaryHeader Clone()
		{
			return new FixedSizeHttpBinaryHeader()
			{
				encriptType = this.encriptType,
				entriptKey = this.entriptKey,
				logicVersion = this.logicVersion,
				contentsVersion = this.contentsVersion,
			};
		}
	}
}
