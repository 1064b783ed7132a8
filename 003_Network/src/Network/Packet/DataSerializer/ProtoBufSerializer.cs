/*
 * Implements IProtoBufSerializer with protobuf-net's static Serializer, which reads the attributes
 * on the data types instead of using a prebuilt type model. The instance methods and the Static
 * copies do the same work, so callers that have no instance can use the static ones.
 */
using System.IO;
using System.Net.Sockets;

using ProtoBuf;

namespace SyleRen.Network.Packet.DataSerializer
{
	/// <summary>
	/// 프로토콜버퍼 직렬화기(Any Platform)
	/// </summary>
	public sealed class ProtoBufSerializer : IProtoBufSerializer
	{
		public bool IsSerializable<DATA_TYPE>()
		{
			// Attribute확인으로 Serializer생성은 불필요
			return true;
		}

		public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			Serializer.Serialize<DATA_TYPE>(stream, data);
		}

		public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
		{
			return Serializer.Deserialize<DATA_TYPE>(stream);
		}

		public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			// The incoming value of data is ignored and replaced by a newly deserialized object,
			// unlike the type-model variant, which merges into it.
			data = Serializer.Deserialize<DATA_TYPE>(stream);
		}

		public static void StaticSerialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			Serializer.Serialize<DATA_TYPE>(stream, data);
		}

		public static DATA_TYPE StaticDeserialize<DATA_TYPE>(MemoryStream stream)
		{
			return Serializer.Deserialize<DATA_TYPE>(stream);
		}

		public static void StaticDeserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			data = Serializer.Deserialize<DATA_TYPE>(stream);
		}
	}
}
