/*
 * Protobuf-serialized storage slot implementing IUserStorageSlot, holding a storage type and slot
 * key plus the id and count of its contents.
 */
using ProtoBuf;
namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserStorageSlot : IUserStorageSlot
	{
		public const int STORAGE_SLOT_KEY_NONE = -1;

        [ProtoMember(1)]
		public StorageTypes StorageType { get; set; }
        [ProtoMember(2)]
		public int StorageSlotKey { get; set; }
        [ProtoMember(3)]
		public int Id;
        [ProtoMember(4)]
		public int Count;

		public UserStorageSlot()
		{
		}

		public UserStorageSlot(StorageTypes storageType, int storageSlotKey, int id, int count)
		{
			StorageType = storageType;
			StorageSlotKey = storageSlotKey;
			Id = id;
			Count = count;
		}
	}
}
