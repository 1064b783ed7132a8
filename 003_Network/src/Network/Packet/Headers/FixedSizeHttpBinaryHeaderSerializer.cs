/*
 * Reads and writes the fixed-size HTTP binary header as ten little-endian bytes in this order:
 * encriptType (1), entriptKey (1), logicVersion (4) and contentsVersion (4). Each direction has a
 * MemoryStream form and a byte-array form that starts at a given index. On little-endian hosts the
 * bytes come straight from BitConverter. On big-endian hosts the private helpers reverse each int,
 * so the wire order is the same on both. Fields must be read in the order they are written.
 */
using System;
using System.IO;

namespace SyleRen.Network.Packet.Headers
{
	/// <summary>
	/// Packet의 Binary Header파일
	/// </summary>
	public class FixedSizeHttpBinaryHeaderSerializer : IHeaderSerializer<FixedSizeHttpBinaryHeader>
	{
		public int HeaderSize { get { return FixedSizeHttpBinaryHeader.HEADER_SIZE; } }

		// 직렬화 및 역직렬화

		/// <summary>
		/// 직렬화(stream)
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="header"></param>
		public void Serialize(MemoryStream stream, FixedSizeHttpBinaryHeader header)
		{
			// On a big-endian host, the helpers reverse the int fields so they land little-endian,
			// and the byte fields pass through the byte overloads unchanged.
			if (BitConverter.IsLittleEndian == false)
			{
				WriteWithLittleEndian(stream, header.encriptType);
				WriteWithLittleEndian(stream, header.entriptKey);
				WriteWithLittleEndian(stream, header.logicVersion);
				WriteWithLittleEndian(stream, header.contentsVersion);
			}
			else
			{
				byte[] tempBuffer;

				// Widening to short and writing one byte keeps only the low byte, which on a
				// little-endian host is the original byte value.
				tempBuffer = BitConverter.GetBytes((short)header.encriptType);
				stream.Write(tempBuffer, 0, 1);

				tempBuffer = BitConverter.GetBytes((short)header.entriptKey);
				stream.Write(tempBuffer, 0, 1);

				tempBuffer = BitConverter.GetBytes(header.logicVersion);
				stream.Write(tempBuffer, 0, 4);

				tempBuffer = BitConverter.GetBytes(header.contentsVersion);
				stream.Write(tempBuffer, 0, 4);
			}
		}

		/// <summary>
		/// 역직렬화(stream)
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public FixedSizeHttpBinaryHeader Deserialize(MemoryStream stream)
		{
			// Allocates a header and lets the ref overload fill it, so both overloads share one
			// parsing path.
			FixedSizeHttpBinaryHeader header = new FixedSizeHttpBinaryHeader(); ;
			Deserialize(stream, ref header);
			return header;
		}

		public void Deserialize(MemoryStream stream, ref FixedSizeHttpBinaryHeader header)
		{
			// Reading advances the stream position, so the stream is left just past the header.
			if (BitConverter.IsLittleEndian == false)
			{
				ReadWithBigEndian(stream, ref header.encriptType);
				ReadWithBigEndian(stream, ref header.entriptKey);
				ReadWithBigEndian(stream, ref header.logicVersion);
				ReadWithBigEndian(stream, ref header.contentsVersion);
			}
			else
			{
				byte[] tempBuffer = new byte[8];
				// At end of stream ReadByte returns -1, which the byte cast turns into 255.
				header.encriptType = (byte)stream.ReadByte();
				header.entriptKey = (byte)stream.ReadByte();

				// Each int read overwrites the first four bytes of tempBuffer, and ToInt32 reads
				// from index 0, so one array serves both versions.
				stream.Read(tempBuffer, 0, 4);
				header.logicVersion = BitConverter.ToInt32(tempBuffer, 0);

				stream.Read(tempBuffer, 0, 4);
				header.contentsVersion = BitConverter.ToInt32(tempBuffer, 0);
			}
		}

		/// <summary>
		/// 직렬화(byte[])
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="header"></param>
		public void Serialize(FixedSizeHttpBinaryHeader header, byte[] buffer, int startIndex)
		{
			int offset;

			// Writes ten bytes from startIndex, so the buffer needs room for them or Array.Copy
			// throws; for example, startIndex 5 fills bytes 5 to 14.
			if (BitConverter.IsLittleEndian == false)
			{
				offset = startIndex;

				WriteWithLittleEndian(buffer, ref offset, header.encriptType);
				WriteWithLittleEndian(buffer, ref offset, header.entriptKey);
				WriteWithLittleEndian(buffer, ref offset, header.logicVersion);
				WriteWithLittleEndian(buffer, ref offset, header.contentsVersion);
			}
			else
			{
				int index = startIndex;

				Array.Copy(BitConverter.GetBytes((short)header.encriptType), 0, buffer, index, 1);
				++index;

				Array.Copy(BitConverter.GetBytes((short)header.entriptKey), 0, buffer, index, 1);
				++index;

				Array.Copy(BitConverter.GetBytes(header.logicVersion), 0, buffer, index, 4);
				index += 4;

				Array.Copy(BitConverter.GetBytes(header.contentsVersion), 0, buffer, index, 4);
				index += 4;
			}
		}

		/// <summary>
		/// 역직렬화(byte[])
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public FixedSizeHttpBinaryHeader Deserialize(byte[] buffer, int startIndex)
		{
			FixedSizeHttpBinaryHeader header = new FixedSizeHttpBinaryHeader(); ;
			Deserialize(ref header, buffer, startIndex);
			return header;
		}

		public void Deserialize(ref FixedSizeHttpBinaryHeader header, byte[] buffer, int startIndex)
		{
			int offset;

			// On big-endian hosts the helpers copy and reverse each int. On little-endian hosts
			// ToInt32 reads in place. With startIndex 0, bytes 0 and 1 are the byte fields, 2 to 5
			// are logicVersion and 6 to 9 are contentsVersion.
			if (BitConverter.IsLittleEndian == false)
			{
				offset = startIndex;

				ReadWithBigEndian(buffer, ref offset, ref header.encriptType);
				ReadWithBigEndian(buffer, ref offset, ref header.entriptKey);
				ReadWithBigEndian(buffer, ref offset, ref header.logicVersion);
				ReadWithBigEndian(buffer, ref offset, ref header.contentsVersion);
			}
			else
			{
				int index = startIndex;
				header.encriptType = (byte)buffer[index];
				++index;

				header.entriptKey = (byte)buffer[index];
				++index;

				header.logicVersion = BitConverter.ToInt32(buffer, index);
				index += 4;

				header.contentsVersion = BitConverter.ToInt32(buffer, index);
				index += 4;
			}
		}

		/// <summary>
		/// Called only on big-endian hosts, where GetBytes puts the most significant byte first;
		/// reversing puts the least significant first, so 1 becomes 01 00 00 00.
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
		/// A single byte has no order to fix, so this overload stores it and advances offset by
		/// one.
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
		/// Inverse of the writers on big-endian hosts: copies four little-endian bytes, reverses
		/// them into host order and advances offset by four.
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
		/// Stream form of the reverse-and-convert read; the stream's own position moves, so no
		/// offset is passed.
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
