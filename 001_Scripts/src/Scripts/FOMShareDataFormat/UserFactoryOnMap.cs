using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 맵 상에 보관중인 생산시설 정보.
	/// </summary>
	[ProtoContract]
	public class UserFactoryOnMap
	{
		public const int MAP_STORAGE_SLOT_KEY_NONE = -1;
		/// <summary>
		/// 맵 슬롯 키.
		/// </summary>
		[ProtoMember(1)]
		public int MapStorageSlotKey;

		/// <summary>
		/// 팩토리 ID.
		/// </summary>
		[ProtoMember(2)]
		public int FactoryId;

		/// <summary>
		/// 건축 중 인지.
		/// </summary>
		[ProtoMember(3)]
		public bool IsBuildState;

		/// <summary>
		/// 건축 완료까지 남은 시간.
		/// </summary>
		[ProtoMember(4)]
		public TimeSpan BuildCompleteLeftTime;

		/// <summary>
		/// 아이템 생산 리스트.
		/// </summary>
		[ProtoMember(6)]
		public List<UserFactoryMakeItem> MakeItemQueue
		{
			set
			{
				m_MakeItemQueue = value;
			}

			get
			{
				if(null == m_MakeItemQueue)
				{
					m_MakeItemQueue = new List<UserFactoryMakeItem>();
				}

				return m_MakeItemQueue;
			}
		}

		[ProtoMember(5)]
		public int UnlockWaitingQueueCount;

		[ProtoMember(7)]
		public bool IsRebuild;

		private List<UserFactoryMakeItem>		m_MakeItemQueue;
	}
}
