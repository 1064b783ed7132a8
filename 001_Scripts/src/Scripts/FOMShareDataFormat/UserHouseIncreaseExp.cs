/*
 * Protobuf-serialized result of a house gaining experience: the updated house on the map, the exp,
 * coin and cash gained or changed, whether the level changed, and the level-up reward. Both object
 * properties create an empty instance on first read, so reading them never returns null.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat {
    [ProtoContract]
    public class UserHouseIncreaseExp {
        [ProtoMember(1)]
        public UserHouseOnMap HouseOnMap {
            get {
                return houseOnMap ?? (houseOnMap = new UserHouseOnMap());
            }

            set {
                houseOnMap = value;
            }
        }

        [ProtoMember(2)]
        public int AcquireExp;
        [ProtoMember(3)]
        public bool IsChangedLevel;
        [ProtoMember(4)]
        public int AcquireCoin;
        [ProtoMember(5)]
        public int AcquireCash;
        [ProtoMember(6)]
        public int ChangedCoin;
        [ProtoMember(7)]
        public int ChangedCash;
        [ProtoMember(8)]
        public RewardNormalTypeResultUnit HouseLevelupReward {
            get {
                return houseLevelupReward ?? (houseLevelupReward = new RewardNormalTypeResultUnit());
            }

            set {
                houseLevelupReward = value;
            }
        }

        private UserHouseOnMap               houseOnMap;
        private RewardNormalTypeResultUnit   houseLevelupReward;

        /// <summary>
        /// Empty when no house was set, when the house's HouseId is 0, or when AcquireExp is zero
        /// or less. It reads the field rather than the property, so the check does not create a
        /// house.
        /// </summary>
        public bool IsEmpty() {
            if (null == houseOnMap || houseOnMap.IsEmpty()) return true;
            if (0 >= AcquireExp) return true;
            return false;
        }
    }
}
