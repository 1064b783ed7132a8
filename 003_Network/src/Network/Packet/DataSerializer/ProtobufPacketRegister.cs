using ProtoBuf.Meta;

namespace SyleRen.Network.Packet.DataSerializer
{
	/// <summary>
	/// 프로토콜버퍼 등록 인터페이스
	/// </summary>
	public sealed class ProtobufPacketRegister : IPacketRegister
	{
		ProtoBufRegister register;

		public ProtobufPacketRegister()
		{
			register = new ProtoBufRegister();
		}

		public void Regist<PACKET_TYPE>() where PACKET_TYPE : IPacketData, new()
		{
			register.Regist<PACKET_TYPE>();
		}

		/// <summary>
		/// 등록된 패킷들을 Dll로 변환(PLATFORM)
		/// </summary>
		/// <param name="className"></param>
		/// <param name="dllFileName"></param>
		public void Compile(string className, string dllFileName)
		{
			register.Compile(className, dllFileName);
		}

		/// <summary>
		/// 등록된 패킷들로 부터 Serializer 생성(PC)
		/// </summary>
		/// <returns></returns>
		public TypeModel Compile()
		{
			return register.Compile();
		}

		/// <summary>
		/// 등록된 패킷들로 부터 Serializer 생성(PC)
		/// </summary>
		/// <returns></returns>
		public ProtoBufSerializerWithTypeModel CreateSerializer()
		{
			return register.CreateSerializer();
		}
	}

	public class ProtoBufRegister
	{
		RuntimeTypeModel model;
		public ProtoBufRegister()
		{
			model = TypeModel.Create();
		}

		public void Regist<PACKET_TYPE>()
		{
			model.Add(typeof(PACKET_TYPE), applyDefaultBehaviour: true);
		}

		public void Compile(string className, string dllFileName)
		{
#if NETFRAMEWORK
			model.Compile(className, dllFileName);
#else
			// Dll 저장은 protobuf-net 의 .NET Framework 빌드에만 있다
			throw new System.PlatformNotSupportedException("ProtoBufRegister.Compile(className, dllFileName) needs protobuf-net's .NET Framework build");
#endif
		}

		public TypeModel Compile()
		{
			return model.Compile();
		}

		public ProtoBufSerializerWithTypeModel CreateSerializer()
		{
			return new ProtoBufSerializerWithTypeModel(model.Compile());
		}
	}

}
