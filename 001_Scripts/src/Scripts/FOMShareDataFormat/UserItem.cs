using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 아이템 정보.
	/// </summary>
	[ProtoContract]
	public class UserItem
	{
		public const int INVENTORY_SLOT_KEY_NONE = -1;

		/// <summary>
		/// 슬롯의 고유 번호.
		/// </summary>
		[ProtoMember(1)]
		public int StorageSlotKey;

		/// <summary>
		/// 아이템 번호.
		/// </summary>
		[ProtoMember(2)]
		public int Id;

		/// <summary>
		/// 아이템 내에 갯수.
		/// </summary>
		[ProtoMember(3)]
		public int Count;

		public UserItem()
		{
		}

		public UserItem(int storageSlotKey, int itemId, int itemCount)
		{
			StorageSlotKey = storageSlotKey;
			Id = itemId;
			Count = itemCount;
		}

		public bool IsEmpty()
		{
			if (Id == 0)
				return true;

			return false;
		}

		public static UserItem CreateEmpty()
		{
			return new UserItem(INVENTORY_SLOT_KEY_NONE, 0, 0);
		}
	}
}
