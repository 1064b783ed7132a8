namespace SyleRen.Network
{
    /// <summary>
    /// 패킷 데이터 공통 인터페이스 (패킷 아이디)
    /// </summary>
    public interface IPacketData
    {
        /// <summary>
        /// The parser table reads this from a fresh instance as its key, so two data types with one
        /// id replace each other.
        /// </summary>
        int packet_id { get; }
    }
}
