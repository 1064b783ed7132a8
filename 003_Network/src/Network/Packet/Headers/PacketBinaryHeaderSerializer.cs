/*
 * Reads and writes PacketBinaryHeader as 18 little-endian bytes: packet size (4), encryption type
 * (1), encryption key (1), logic version (4), contents version (4) and packet id (4). Packet size
 * comes first, so GetPacketSize can read it from a raw buffer without parsing the rest.
 * Little-endian hosts use BitConverter directly. Big-endian hosts use helpers that reverse each
 * int, so the wire order is the same on both. Both directions have a stream form and a byte-array
 * form.
 */
using System;
using System.Text;
using System.IO;

namespace SyleRen.Network.Packet.Headers
{
	/// <summary>
	/// Packet의 Binary Header파일
	/// </summary>
	public sealed class PacketBinaryHeaderSerializer : IFixedSizeHeaderSerializer<PacketBinaryHeader>
	{
		public int HeaderSize { get { return PacketBinaryHeader.HEADER_SIZE; } }

		/// <summary>
		/// 패킷 사이즈 만큼의 버퍼 읽기(byte[])
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static int GetPacketSize(byte[] buffer, int offset, int length)
		{
			// Returns -1 when fewer than four bytes are available, for example when length is 3.
			// Only length is checked, so offset plus four must also lie inside the buffer or the
			// read throws.
			if (sizeof(int) > length)
			{
				return -1;
			}

			if (BitConverter.IsLittleEndian == false)
			{
				// offset is a by-value copy, so the helper's advance never reaches the caller.
				int size = 0;
				ReadWithBigEndian(buffer, ref offset, ref size);
				return size;
			}
			else
			{
				// On a little-endian host, the bytes 20 00 00 00 at offset give 32.
				return BitConverter.ToInt32(buffer, offset);
			}
		}

		// 직렬화 및 역직렬화

		/// <summary>
		/// 직렬화(stream)
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="header"></param>
		public void Serialize(MemoryStream stream, PacketBinaryHeader header)
		{
			// On a big-endian host, int fields are reversed into little-endian and byte fields are
			// written as they are, in the same order as the other branch.
			if (BitConverter.IsLittleEndian == false)
			{
				WriteWithLittleEndian(stream, header.m_PacketSize);
				WriteWithLittleEndian(stream, header.m_EncriptType);
				WriteWithLittleEndian(stream, header.m_EntriptKey);
				WriteWithLittleEndian(stream, header.m_LogicVersion);
				WriteWithLittleEndian(stream, header.m_ContentsVersion);
				WriteWithLittleEndian(stream, header.m_PacketId);
			}
			else
			{
				byte[] tempBuffer;

				tempBuffer = BitConverter.GetBytes(header.m_PacketSize);
				stream.Write(tempBuffer, 0, 4);

				// Widening to short and writing one byte keeps only the low byte, which on a
				// little-endian host is the original value.
				tempBuffer = BitConverter.GetBytes((short)header.m_EncriptType);
				stream.Write(tempBuffer, 0, 1);

				tempBuffer = BitConverter.GetBytes((short)header.m_EntriptKey);
				stream.Write(tempBuffer, 0, 1);

				tempBuffer = BitConverter.GetBytes(header.m_LogicVersion);
				stream.Write(tempBuffer, 0, 4);

				tempBuffer = BitConverter.GetBytes(header.m_ContentsVersion);
				stream.Write(tempBuffer, 0, 4);

				tempBuffer = BitConverter.GetBytes(header.m_PacketId);
				stream.Write(tempBuffer, 0, 4);
			}
		}

		/// <summary>
		/// 역직렬화(stream)
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public PacketBinaryHeader Deserialize(MemoryStream stream)
		{
			// Allocates the header object, which the ref overload then fills field by field.
			PacketBinaryHeader header = new PacketBinaryHeader(); ;
			Deserialize(stream, ref header);
			return header;
		}

		public void Deserialize(MemoryStream stream, ref PacketBinaryHeader header)
		{
			// Fields are read in the order they were written, so a stream positioned at the header
			// start is left just past it.
			if (BitConverter.IsLittleEndian == false)
			{
				ReadWithBigEndian(stream, ref header.m_PacketSize);
				ReadWithBigEndian(stream, ref header.m_EncriptType);
				ReadWithBigEndian(stream, ref header.m_EntriptKey);
				ReadWithBigEndian(stream, ref header.m_LogicVersion);
				ReadWithBigEndian(stream, ref header.m_ContentsVersion);
				ReadWithBigEndian(stream, ref header.m_PacketId);
			}
			else
			{
				// tempBuffer is reused: each read replaces its first four bytes, and ToInt32 reads
				// from index 0.
				byte[] tempBuffer = new byte[8];

				stream.Read(tempBuffer, 0, 4);
				header.m_PacketSize = BitConverter.ToInt32(tempBuffer, 0);

				// At end of stream ReadByte gives -1, which becomes 255 after the byte cast.
				header.m_EncriptType = (byte)stream.ReadByte();
				header.m_EntriptKey = (byte)stream.ReadByte();

				stream.Read(tempBuffer, 0, 4);
				header.m_LogicVersion = BitConverter.ToInt32(tempBuffer, 0);

				stream.Read(tempBuffer, 0, 4);
				header.m_ContentsVersion = BitConverter.ToInt32(tempBuffer, 0);

				stream.Read(tempBuffer, 0, 4);
				header.m_PacketId = BitConverter.ToInt32(tempBuffer, 0);
			}
		}

		/// <summary>
		/// 직렬화(byte[])
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="header"></param>
		public void Serialize(PacketBinaryHeader header, byte[] buffer, int startIndex)
		{
			int offset;

			// Writes 18 bytes from startIndex. For example, startIndex 10 puts size at 10 to 13,
			// type at 14, key at 15, logic version at 16 to 19, contents version at 20 to 23 and
			// the id at 24 to 27.
			if (BitConverter.IsLittleEndian == false)
			{
				offset = startIndex;

				WriteWithLittleEndian(buffer, ref offset, header.m_PacketSize);
				WriteWithLittleEndian(buffer, ref offset, header.m_EncriptType);
				WriteWithLittleEndian(buffer, ref offset, header.m_EntriptKey);
				WriteWithLittleEndian(buffer, ref offset, header.m_LogicVersion);
				WriteWithLittleEndian(buffer, ref offset, header.m_ContentsVersion);
				WriteWithLittleEndian(buffer, ref offset, header.m_PacketId);
			}
			else
			{
				int index = startIndex;

				Array.Copy(BitConverter.GetBytes(header.m_PacketSize), 0, buffer, index, 4);
				index += 4;

				Array.Copy(BitConverter.GetBytes((short)header.m_EncriptType), 0, buffer, index, 1);
				++index;

				Array.Copy(BitConverter.GetBytes((short)header.m_EntriptKey), 0, buffer, index, 1);
				++index;

				Array.Copy(BitConverter.GetBytes(header.m_LogicVersion), 0, buffer, index, 4);
				index += 4;

				Array.Copy(BitConverter.GetBytes(header.m_ContentsVersion), 0, buffer, index, 4);
				index += 4;

				Array.Copy(BitConverter.GetBytes(header.m_PacketId), 0, buffer, index, 4);
				// index is local, so the caller advances its own position, for instance with
				// GetCalculateDataFieldOffset.
				index += 4;
			}
		}

		/// <summary>
		/// 역직렬화(byte[])
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public PacketBinaryHeader Deserialize(byte[] buffer, int startIndex)
		{
			PacketBinaryHeader header = new PacketBinaryHeader(); ;
			Deserialize(ref header, buffer, startIndex);
			return header;
		}

		public void Deserialize(ref PacketBinaryHeader header, byte[] buffer, int startIndex)
		{
			int offset;

			// Mirrors the byte-array Serialize: with startIndex 0, size is at 0 to 3, type at 4,
			// key at 5, logic version at 6 to 9, contents version at 10 to 13 and the id at 14 to
			// 17.
			if (BitConverter.IsLittleEndian == false)
			{
				offset = startIndex;

				ReadWithBigEndian(buffer, ref offset, ref header.m_PacketSize);
				ReadWithBigEndian(buffer, ref offset, ref header.m_EncriptType);
				ReadWithBigEndian(buffer, ref offset, ref header.m_EntriptKey);
				ReadWithBigEndian(buffer, ref offset, ref header.m_LogicVersion);
				ReadWithBigEndian(buffer, ref offset, ref header.m_ContentsVersion);
				ReadWithBigEndian(buffer, ref offset, ref header.m_PacketId);
			}
			else
			{
				int index = startIndex;

				header.m_PacketSize = BitConverter.ToInt32(buffer, index);
				index += 4;

				header.m_EncriptType = (byte)buffer[index];
				++index;

				header.m_EntriptKey = (byte)buffer[index];
				++index;

				header.m_LogicVersion = BitConverter.ToInt32(buffer, index);
				index += 4;

				header.m_ContentsVersion = BitConverter.ToInt32(buffer, index);
				index += 4;

				header.m_PacketId = BitConverter.ToInt32(buffer, index);
				index += 4;
			}
		}

		/// <summary>
		/// Called only on big-endian hosts, where GetBytes puts the high byte first; Array.Reverse
		/// makes the value little-endian, so 32 becomes 20 00 00 00.
		/// </summary>
		static void WriteWithLittleEndian(byte[] buffer, ref int offset, int value)
		{
			byte[] tempBuffer = BitConverter.GetBytes(value);

			Array.Reverse(tempBuffer);
			Array.Copy(tempBuffer, 0, buffer, offset, 4);

			offset += 4;
		}

		static void WriteWithLittleEndian(byte[] buffer, ref int offset, short value)
		{
			byte[] tempBuffer = BitConverter.GetBytes(value);

			Array.Reverse(tempBuffer);
			Array.Copy(tempBuffer, 0, buffer, offset, 2);

			offset += 2;
		}

		/// <summary>
		/// A byte has no order, so it is stored directly and offset moves by one.
		/// </summary>
		static void WriteWithLittleEndian(byte[] buffer, ref int offset, byte value)
		{
			buffer[offset] = value;
			offset += 1;
		}

		static void WriteWithLittleEndian(MemoryStream stream, int value)
		{
			byte[] tempBuffer = BitConverter.GetBytes(value);
			Array.Reverse(tempBuffer);
			stream.Write(tempBuffer, 0, 4);
		}

		static void WriteWithLittleEndian(MemoryStream stream, short value)
		{
			byte[] tempBuffer = BitConverter.GetBytes(value);
			Array.Reverse(tempBuffer);
			stream.Write(tempBuffer, 0, 2);
		}

		static void WriteWithLittleEndian(MemoryStream stream, byte value)
		{
			stream.WriteByte(value);
		}

		/// <summary>
		/// On big-endian machines, reverses four little-endian bytes into host order, so 20 00 00
		/// 00 gives 32, and advances offset by four. GetPacketSize and the byte-array Deserialize
		/// both use it.
		/// </summary>
		static void ReadWithBigEndian(byte[] buffer, ref int offset, ref int value)
		{
			byte[] tempBuffer = new byte[4];
			Array.Copy(buffer, offset, tempBuffer, 0, 4);
			Array.Reverse(tempBuffer);
			value = BitConverter.ToInt32(tempBuffer, 0);
			offset += 4;
		}

		static void ReadWithBigEndian(byte[] buffer, ref int offset, ref short value)
		{
			byte[] tempBuffer = new byte[2];
			Array.Copy(buffer, offset, tempBuffer, 0, 2);
			Array.Reverse(tempBuffer);
			value = BitConverter.ToInt16(tempBuffer, 0);
			offset += 2;
		}

		static void ReadWithBigEndian(byte[] buffer, ref int offset, ref byte value)
		{
			value = buffer[offset];
			offset += 1;
		}

		/// <summary>
		/// Stream form of the same reverse-and-convert read; the stream position advances instead
		/// of an offset.
		/// </summary>
		static void ReadWithBigEndian(MemoryStream stream, ref int value)
		{
			byte[] tempBuffer = new byte[4];
			stream.Read(tempBuffer, 0, 4);
			Array.Reverse(tempBuffer);
			value = BitConverter.ToInt32(tempBuffer, 0);
		}

		static void ReadWithBigEndian(MemoryStream stream, ref short value)
		{
			byte[] tempBuffer = new byte[2];
			stream.Read(tempBuffer, 0, 2);
			Array.Reverse(tempBuffer);
			value = BitConverter.ToInt16(tempBuffer, 0);
		}

		static void ReadWithBigEndian(MemoryStream stream, ref byte value)
		{
			value = ((byte)stream.ReadByte());
		}
	}
}
