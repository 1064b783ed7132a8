namespace SyleRen.Network.Packet.DataSerializer
{
	/// <summary>
	/// 패킷 타입 등록 인터페이스
	/// </summary>
	public interface IPacketRegister
	{
		void Regist<PACKET_TYPE>() where PACKET_TYPE : IPacketData, new();
	}

	/// <summary>
	/// 프로토콜버퍼 직렬화기
	/// </summary>
	public interface IProtoBufSerializer : IDataSerializer
	{
		/// <summary>
		/// The type is checked before use, not at compile time.
		/// </summary>
		bool IsSerializable<DATA_TYPE>();
	}
}
