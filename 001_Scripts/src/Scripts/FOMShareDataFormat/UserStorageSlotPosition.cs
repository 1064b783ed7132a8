/*
 * Protobuf-serialized IUserStorageSlot holding only a storage type and slot key, without the id
 * and count that UserStorageSlot adds.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserStorageSlotPosition : IUserStorageSlot
	{
		public const int STORAGE_SLOT_KEY_NONE = -1;

		[ProtoMember(1)]
		public StorageTypes StorageType { get; set; }

		[ProtoMember(2)]
		public int StorageSlotKey { get; set; }

		public UserStorageSlotPosition()
		{
		}

		public UserStorageSlotPosition(StorageTypes storageType, int storageSlotKey)
		{
			StorageType = storageType;
			StorageSlotKey = storageSlotKey;
		}
	}
}
