using SyleRen.Network;

namespace VELROVIK.ClientServerPacket
{
    /// 웹(.aspx) 페이지로 보내는 요청 패킷
    public interface IToServerWithHttp : IPacketData
    {
    }

    /// 웹(.aspx) 페이지에서 받는 응답 패킷
    public interface IToClientWithHttp : IToClientPacketData
    {
    }
}
