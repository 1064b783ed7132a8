/*
 * Protobuf-serialized struct for a factory kept in inventory, holding its storage slot key,
 * factory id and unlock wait queue count. It is built either by the constructor or by converting a
 * UserRewardSlot whose type is FACTORY_INVENTORY.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 인벤토리 상에 보관중인 생산시설 정보.
	/// </summary>
	[ProtoContract]
	public struct UserFactoryOnInventory
	{
		public const int STORAGE_SLOT_KEY_NONE = -1;
		/// <summary>
		/// 스토리지 슬롯 키.
		/// </summary>
		[ProtoMember(1)]
		public int StorageSlotKey;

		/// <summary>
		/// 팩토리 ID.
		/// </summary>
		[ProtoMember(2)]
		public int FactoryId;

		/// <summary>
		/// 대기열.
		/// </summary>
		[ProtoMember(3)]
		public int UnlockWaitQueueCount;

		public UserFactoryOnInventory(int storageSlotKey, int factoryId, int unlockWaitQueueCount)
		{
			StorageSlotKey = storageSlotKey;
			FactoryId = factoryId;
			UnlockWaitQueueCount = unlockWaitQueueCount;
		}

		/// <summary>
		/// StorageSlotKey, RewardId (the slot's ItemId) and ExtraParameter become StorageSlotKey,
		/// FactoryId and UnlockWaitQueueCount. Any other RewardType throws
		/// FOMShareInvalidOperationException, even though the conversion is implicit.
		/// </summary>
		public static implicit operator UserFactoryOnInventory(UserRewardSlot userRewardSlot)
		{
			if (RewardTypes.FACTORY_INVENTORY != userRewardSlot.RewardType)
			{
				throw new FOMShareInvalidOperationException(string.Format
					("UserRewardSlot to UserFactoryOnInventory, invalid reward type : {0}", userRewardSlot.RewardType));
			}

			return new UserFactoryOnInventory(userRewardSlot.StorageSlotKey, userRewardSlot.RewardId, userRewardSlot.ExtraParameter);
		}
	}
}
