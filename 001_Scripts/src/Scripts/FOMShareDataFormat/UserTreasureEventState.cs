using ProtoBuf;
using System;

namespace VELROVIK.ShareDataFormat
{
    /// <summary>
    /// 현재 진행중인 이벤트 보물 정보를 보냅니다.
    /// </summary>
    [ProtoContract]
    public class UserTreasureEventState
    {
        [ProtoMember(1)]
        public int EventTreasureKey;

        /// <summary>
        /// 이벤트 보물은 여러개가 동시에 올라올 수 있기에 슬롯 번호가 필요합니다.
        /// 만약 슬롯 번호가 0이라면 횟수 제한이 없는 이벤트 보물입니다.
        /// </summary>
        [ProtoMember(2)]
        public int TreasureEventSlotNumber;

        [ProtoMember(3)]
        public int TreasureUid;

        [ProtoMember(4)]
        public int CurrentRepeatCount;

        [ProtoMember(5)]
        public int MaxRepeatCount;

        [ProtoMember(6)]
        public TimeSpan EventLeftTime;

        /// <summary>
        /// Unlimited is decided by slot 0 alone; MaxRepeatCount is not consulted.
        /// </summary>
        public bool IsUnlimitedRepeat
        {
            get
            {
                return TreasureEventSlotNumber == 0;
            }
        }

        /// <summary>
        /// A key of 0 marks a state with no event, such as one built by the parameterless
        /// constructor.
        /// </summary>
        public bool IsEmpty()
        {
            return EventTreasureKey == 0;
        }

        /// <summary>
        /// Kept for deserialization, which creates the object before filling its members.
        /// </summary>
        public UserTreasureEventState()
        {
        }

        public UserTreasureEventState(int eventTreasureKey, int treasureEventSlotNumber, int treasureUid, int currentRepeatCount, int maxRepeatCount, TimeSpan eventLeftTime)
        {
            EventTreasureKey = eventTreasureKey;
            TreasureEventSlotNumber = treasureEventSlotNumber;
            TreasureUid = treasureUid;
            CurrentRepeatCount = currentRepeatCount;
            MaxRepeatCount = maxRepeatCount;
            EventLeftTime = eventLeftTime;
        }
    }
}
