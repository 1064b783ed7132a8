using SyleRen.Network;

namespace VELROVIK.ClientServerPacket
{
    /// 유저 인증 없이 보내는 시스템 패킷
    public interface IToServerWithSystem : IPacketData
    {
    }

    /// 유저키와 계정 UUID 를 싣고 보내는 시스템 패킷 (VersionCheck, AccessInfo)
    public interface IToServerWithSingleVersionSystem : IPacketData
    {
    }
}
