/*
 * Protobuf-serialized house kept in inventory, holding slot key, id, level, exp and a built flag.
 * A UserRewardSlot of type HOUSE_INVENTORY converts into it, and that slot packs both the exp and
 * the built state into a single ExtraParameter.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 인벤토리 상에 보관중인 주택 정보.
	/// </summary>
	[ProtoContract]
	public class UserHouseOnInventory
	{
		public const int STORAGE_SLOT_KEY_NONE = -1;
		/// <summary>
		/// 스토리지 슬롯 키.
		/// </summary>
		[ProtoMember(1)]
		public int StorageSlotKey;

		/// <summary>
		/// 주택 ID.
		/// </summary>
		[ProtoMember(2)]
		public int HouseId;
		/// <summary>
		/// 레벨
		/// </summary>
		[ProtoMember(3)]
		public int Level;
		/// <summary>
		/// 경험치
		/// </summary>
		[ProtoMember(4)]
		public int Exp;

		/// <summary>
		/// 가공 여부
		/// </summary>
		[ProtoMember(5)]
		public bool IsBuilded;

		public UserHouseOnInventory()
		{

		}

		public UserHouseOnInventory(int storageSlotKey, int houseId, int houseLevel, int houseExp, bool isBuilded)
		{
			StorageSlotKey = storageSlotKey;
			HouseId = houseId;
			Level = houseLevel;
			Exp = houseExp;
			IsBuilded = isBuilded;
		}

		/// <summary>
		/// RewardCount becomes Level. A negative ExtraParameter means built: Exp is clamped to 0
		/// and IsBuilded is set to true. Any other value is the exp, with IsBuilded false. For
		/// example, -1 gives Exp 0 and built, while 120 gives Exp 120 and not built. Other reward
		/// types throw.
		/// </summary>
		public static implicit operator UserHouseOnInventory(UserRewardSlot userRewardSlot)
		{
			if (RewardTypes.HOUSE_INVENTORY != userRewardSlot.RewardType)
			{
				throw new FOMShareInvalidOperationException(string.Format
					("UserRewardSlot to UserHouseOnInventory, invalid reward type : {0}", userRewardSlot.RewardType));
			}

			return new UserHouseOnInventory(
				userRewardSlot.StorageSlotKey, 
				userRewardSlot.RewardId,
				userRewardSlot.RewardCount,
				0 > userRewardSlot.ExtraParameter ? 0 : userRewardSlot.ExtraParameter,
				0 > userRewardSlot.ExtraParameter ? true : false);
		}
	}
}
