/*
 * Writes a header and a data body into a MemoryStream. PacketSerializer writes the body first,
 * after a gap of HeaderSize bytes, and then goes back to fill the gap with the header, which
 * carries the measured total size. PakcetSerializerWithNoPacketSize writes the header and then the
 * body, and reads them back in the same order. BinaryPacket pairs a PacketBinaryHeader with its
 * data and, as an IPacketWrapper, serializes itself through a PacketSerializer.
 */
using System.IO;
using SyleRen.Network.Packet.Headers;

namespace SyleRen.Network.Packet
{
	/// <summary>
	/// 패킷 데이터(본문) 직렬화기
	/// </summary>
	public interface IDataSerializer
	{
		void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
		DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream);
		void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
	}

	/// <summary>
	/// 헤더 + 데이터 직렬화기, 헤더의 PACKET_SIZE 는 헤더를 포함한 전체 크기
	/// </summary>
	public class PacketSerializer<HEADER_TYPE> where HEADER_TYPE : IPacketSizeHeader
	{
		public PacketSerializer(IFixedSizeHeaderSerializer<HEADER_TYPE> headerSerializer, IDataSerializer dataSerializer)
		{
			HeaderSerializer = headerSerializer;
			DataSerializer = dataSerializer;
		}

		public int HeaderSize { get { return HeaderSerializer.HeaderSize; } }
		public IFixedSizeHeaderSerializer<HEADER_TYPE> HeaderSerializer { get; private set; }
		public IDataSerializer DataSerializer { get; private set; }

		public void Serialize<DATA_TYPE>(MemoryStream stream, HEADER_TYPE header, ref DATA_TYPE data)
		{
			// Positions are taken relative to where the stream already stands, so several packets
			// can be written back to back into one stream.
			long startPosition = stream.Position;

			// 헤더 자리를 비워두고 데이터를 먼저 쓴다
			stream.Position = startPosition + HeaderSize;
			DataSerializer.Serialize<DATA_TYPE>(stream, ref data);
			long endPosition = stream.Position;

			// Example: start at 100 with a 10-byte header and 40 bytes of data; the data ends at
			// 150, so PacketSize is 50, header included.
			header.PacketSize = (int)(endPosition - startPosition);
			stream.Position = startPosition;
			HeaderSerializer.Serialize(stream, header);
			// Leaving the stream at the end of the body lets the next packet be appended; stopping
			// at the end of the header would let the next write overwrite the body.
			stream.Position = endPosition;
		}
	}

	/// <summary>
	/// PACKET_SIZE 가 없는 헤더 + 데이터 직렬화기
	/// </summary>
	public class PakcetSerializerWithNoPacketSize<HEADER_TYPE>
	{
		public PakcetSerializerWithNoPacketSize(IHeaderSerializer<HEADER_TYPE> headerSerializer, IDataSerializer dataSerializer)
		{
			HeaderSerializer = headerSerializer;
			DataSerializer = dataSerializer;
		}

		public IHeaderSerializer<HEADER_TYPE> HeaderSerializer { get; private set; }
		public IDataSerializer DataSerializer { get; private set; }

		/// <summary>
		/// No size is recorded here, so reading back depends on the header and data serializers
		/// each consuming exactly the bytes they wrote.
		/// </summary>
		public void Serialize<DATA_TYPE>(MemoryStream stream, HEADER_TYPE header, ref DATA_TYPE data)
		{
			HeaderSerializer.Serialize(stream, header);
			DataSerializer.Serialize<DATA_TYPE>(stream, ref data);
		}

		public void Deserialize<DATA_TYPE>(MemoryStream stream, out HEADER_TYPE header, out DATA_TYPE data)
		{
			header = HeaderSerializer.Deserialize(stream);
			data = DataSerializer.Deserialize<DATA_TYPE>(stream);
		}
	}

	/// <summary>
	/// 송신 큐에 들어가는 패킷
	/// </summary>
	public interface IPacketWrapper<HEADER_TYPE> where HEADER_TYPE : IPacketSizeHeader
	{
		byte EncriptType { get; }
		byte EncriptKey { get; }
		void Serialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);
	}

	/// <summary>
	/// 헤더와 데이터로 이루어진 패킷
	/// </summary>
	public class BinaryPacket<DATA_TYPE> : IPacketWrapper<PacketBinaryHeader>
	{
		public BinaryPacket(PacketBinaryHeader header, DATA_TYPE data)
		{
			Header = header;
			Data = data;
		}

		public PacketBinaryHeader Header { get; private set; }
		public DATA_TYPE Data { get; private set; }

		public byte EncriptType { get { return Header.EncriptType; } }
		public byte EncriptKey { get { return Header.EntriptKey; } }

		public void Serialize(PacketSerializer<PacketBinaryHeader> serializer, MemoryStream stream)
		{
			// The local copy is needed because a property cannot be passed by ref, and anything
			// the serializer changes through ref stays in the copy, not in Data.
			DATA_TYPE data = Data;
			serializer.Serialize<DATA_TYPE>(stream, Header, ref data);
		}
	}
}
