/*
 * Dispatches received packets by id. PacketParserWithExcutorEx keeps one parser per packet id,
 * taking the id from a freshly constructed DATA_TYPE, and Parse looks up the header's PacketID.
 * Each PacketParserObjectEx reads the body from the stream as DATA_TYPE, wraps header and body in
 * a BinaryPacket, and passes that to its handler.
 */
using System.Collections.Generic;
using System.IO;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

namespace SyleRen.Network
{
	/// <summary>
	/// 수신한 패킷 하나를 해석하여 처리하는 파서
	/// </summary>
	public interface IPacketParserObject<HEADER_TYPE>
	{
		bool Parse(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream);
	}

	/// <summary>
	/// 데이터를 역직렬화하여 BinaryPacket 으로 만든 후 핸들러에 전달한다
	/// </summary>
	public class PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE> : IPacketParserObject<HEADER_TYPE>
		where PACKET_TYPE : BinaryPacket<DATA_TYPE>
	{
		public delegate void PacketHandler(PACKET_TYPE packet);

		readonly PacketHandler handler;

		public PacketParserObjectEx(PacketHandler handler)
		{
			this.handler = handler;
		}

		public bool Parse(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream)
		{
			DATA_TYPE data = serializer.Deserialize<DATA_TYPE>(stream);
			// Both casts succeed only when HEADER_TYPE is PacketBinaryHeader and PACKET_TYPE is
			// exactly BinaryPacket<DATA_TYPE>; a subclass as PACKET_TYPE throws
			// InvalidCastException, because the object created is the base type.
			handler((PACKET_TYPE)new BinaryPacket<DATA_TYPE>((PacketBinaryHeader)(object)header, data));
			return true;
		}
	}

	/// <summary>
	/// 패킷 아이디별로 등록된 파서를 실행한다
	/// </summary>
	public class PacketParserWithExcutorEx<HEADER_TYPE> where HEADER_TYPE : IPacketIdHeader
	{
		readonly Dictionary<int, IPacketParserObject<HEADER_TYPE>> parserTable;

		public PacketParserWithExcutorEx()
		{
			parserTable = new Dictionary<int, IPacketParserObject<HEADER_TYPE>>();
		}

		/// <summary>
		/// The indexer overwrites, so registering a second handler for the same packet id replaces
		/// the first.
		/// </summary>
		public void Regist<PACKET_TYPE, DATA_TYPE>(PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>.PacketHandler handler)
			where PACKET_TYPE : BinaryPacket<DATA_TYPE>
			where DATA_TYPE : IPacketData, new()
		{
			parserTable[new DATA_TYPE().packet_id] = new PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>(handler);
		}

		/// 등록된 파서가 처리하면 true
		public bool Parse(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream)
		{
			IPacketParserObject<HEADER_TYPE> parser;
			// An unknown id returns false without reading, so the stream position stays where it
			// was.
			if (!parserTable.TryGetValue(header.PacketID, out parser))
				return false;

			return parser.Parse(serializer, header, stream);
		}
	}
}
