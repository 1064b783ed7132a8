/*
 * Protobuf-serialized house placed on the map, holding slot key, id, level and exp, build state
 * and timers, and the items its quest requires. QuestConditions is created empty on first read,
 * and a HouseId of 0 means no house.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 맵 상에 보관중인 주택 정보.
	/// </summary>
	[ProtoContract]
	public class UserHouseOnMap
	{
		public const int MAP_STORAGE_SLOT_KEY_NONE = -1;
		/// <summary>
		/// 맵 슬롯 키.
		/// </summary>
		[ProtoMember(1)]
		public int MapStorageSlotKey;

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

		[ProtoMember(5)]
		public bool IsBuildState;
		[ProtoMember(6)]
		public TimeSpan BuildCompleteLeftTime;
		[ProtoMember(7)]
		public TimeSpan NextQuestAcquireLeftTime;
		/// <summary>
		/// Never returns null: a missing list, including one set to null, is replaced by a new
		/// empty list on the next read.
		/// </summary>
		[ProtoMember(8)]
		public List<UserItem> QuestConditions
		{
			set
			{
				questConditions = value;
			}

			get
			{
				if(null == questConditions)
				{
					questConditions = new List<UserItem>();
				}

				return questConditions;
			}
		}

		[ProtoMember(9)]
		public bool IsRebuild = false;
		[ProtoMember(10)]
		public int QuestConditionTag = 0;

		private List<UserItem> questConditions;

		public UserHouseOnMap()
		{

		}

		public bool IsEmpty()
		{
			if (HouseId == 0)
				return true;

			return false;
		}
	}
}
