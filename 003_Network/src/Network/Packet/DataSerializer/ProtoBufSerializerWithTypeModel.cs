/*
 * Implements IProtoBufSerializer through a protobuf-net TypeModel given at construction, so
 * IsSerializable asks that model instead of answering true for every type.
 */
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace SyleRen.Network.Packet.DataSerializer
{
	/// <summary>
	/// 프로토콜버퍼 직렬화기(PC)
	/// </summary>
	public sealed class ProtoBufSerializerWithTypeModel : IProtoBufSerializer
	{
		private TypeModel protoBufTypeModel;

		public bool IsSerializable<DATA_TYPE>()
		{
			return protoBufTypeModel.CanSerialize(typeof(DATA_TYPE));
		}

		public ProtoBufSerializerWithTypeModel(TypeModel protoBufTypeModel)
		{
			this.protoBufTypeModel = protoBufTypeModel;
		}

		public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			protoBufTypeModel.Serialize(stream, data);
		}

		public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
		{
			return (DATA_TYPE)protoBufTypeModel.Deserialize(stream, null, typeof(DATA_TYPE));
		}

		public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
		{
			// Passing data as the existing instance makes protobuf-net merge the stream's fields
			// into it; when data is null, a new object is created and assigned back.
			data = (DATA_TYPE)protoBufTypeModel.Deserialize(stream, data, typeof(DATA_TYPE));
		}
	}
}
