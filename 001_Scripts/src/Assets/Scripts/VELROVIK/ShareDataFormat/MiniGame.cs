/*
 * Protobuf contract holding MaxScore, TodayMaxScore and LastRewardScore for one MiniGameTypes
 * value under tags 1 to 4.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class MiniGame
    {   
        [ProtoMember(1)]
        public MiniGameTypes GameType;   
        
        [ProtoMember(2)]
        public long MaxScore;

        [ProtoMember(3)]
        public long TodayMaxScore;

        [ProtoMember(4)]
        public long LastRewardScore;
    }
}
