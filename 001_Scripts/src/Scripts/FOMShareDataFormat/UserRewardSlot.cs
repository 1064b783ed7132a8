/*
 * Protobuf-serialized reward placed in a storage slot, implementing IUserRewardInfo by exposing
 * ItemId as RewardId and ItemCount as RewardCount. ExtraParameter carries type-specific data,
 * which the factory-inventory and house-inventory conversions read differently.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat {
    [ProtoContract]
    public class UserRewardSlot : IUserRewardInfo {
        /// <summary>
        /// Has type NONE, so IsEmpty returns true for it.
        /// </summary>
        public static UserRewardSlot NONE_REWARD = new UserRewardSlot(RewardTypes.NONE, 0, 0, 0, 0);

        public const int STORAGE_SLOT_KEY_NONE = -1;
        [ProtoMember(1)]
        public RewardTypes RewardType { get; set; }
        [ProtoMember(2)]
        public int StorageSlotKey;
        [ProtoMember(3)]
        public int ItemId;
        [ProtoMember(4)]
        public int ItemCount;
        [ProtoMember(5)]
        public int ExtraParameter;

        /// <summary>
        /// Read-only views over ItemId and ItemCount; only those fields are serialized, so these
        /// getters add nothing to the wire.
        /// </summary>
        public int RewardId {
            get {
                return ItemId;
            }
        }

        public int RewardCount {
            get {
                return ItemCount;
            }
        }

        public UserRewardSlot() {
        }

        public UserRewardSlot(RewardTypes rewardType, int storageSlotKey, int itemId, int itemCount, int extraParameter) {
            RewardType = rewardType;
            StorageSlotKey = storageSlotKey;
            ItemId = itemId;
            ItemCount = itemCount;
            ExtraParameter = extraParameter;
        }

        public bool IsEmpty() {
            return RewardTypes.NONE == RewardType;
        }
    }
}
