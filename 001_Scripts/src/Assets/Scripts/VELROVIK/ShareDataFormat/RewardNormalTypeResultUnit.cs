/*
 * Protobuf contract for the result of one reward: the reward itself, two reward slots and a system
 * gift mail key. The reward and slot properties lazily create empty objects when unset, while
 * IsEmpty reads the field so that checking creates nothing.
 */
using ProtoBuf;


namespace VELROVIK.ShareDataFormat
{
    [ProtoContract]
    public class RewardNormalTypeResultUnit : IRewardNormalTypeResultUnitGetter
    {
        private UserRewardInfo reward;
        private UserRewardSlot acquireRewardSlot;
        private UserRewardSlot changedRewardSlot;

        [ProtoMember(1)]
        public UserRewardSlot AcquireRewardSlot
        {
            // An unset slot is replaced by a new UserRewardSlot on first read, so the getter never
            // returns null.
            get
            {
                if (null == acquireRewardSlot)
                    acquireRewardSlot = new UserRewardSlot();

                return acquireRewardSlot;
            }

            set
            {
                acquireRewardSlot = value;
            }
        }


        [ProtoMember(2)]
        public UserRewardSlot ChangedRewardSlot
        {
            get
            {
                if (null == changedRewardSlot)
                    changedRewardSlot = new UserRewardSlot();

                return changedRewardSlot;
            }

            set
            {
                changedRewardSlot = value;
            }
        }

        [ProtoMember(3)]
        public UserRewardInfo Reward
        {
            get
            {
                if (null == reward)
                    reward = new UserRewardInfo();

                return reward;
            }

            set
            {
                reward = value;
            }
        }

        [ProtoMember(4)]
        public long SystemGiftMailKey;

        /// <summary>
        /// 0 is the no-mail value; both positive and negative keys count as needing a refresh.
        /// </summary>
        public bool IsNeedSystemGiftRefresh
        {
            get
            {
                return SystemGiftMailKey != (long)0;
            }
        }

        /// <summary>
        /// An unset reward counts as empty, and the two slots and the mail key are not considered.
        /// </summary>
        public bool IsEmpty()
        {
            if (null == reward)
                return true;

            return reward.IsEmpty();
        }

        public RewardNormalTypeResultUnit() { }

        /// <summary>
        /// Stores the arguments as given, including nulls, which the getters later replace with new
        /// objects.
        /// </summary>
        public RewardNormalTypeResultUnit(UserRewardInfo reward, UserRewardSlot acquireRewardSlot, UserRewardSlot changedRewardSlot, long systemGiftMailKey)
        {
            this.reward = reward;
            this.acquireRewardSlot = acquireRewardSlot;
            this.changedRewardSlot = changedRewardSlot;
            this.SystemGiftMailKey = systemGiftMailKey;
        }
    }
}
