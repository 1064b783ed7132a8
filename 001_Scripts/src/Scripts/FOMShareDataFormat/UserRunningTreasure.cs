/*
 * Protobuf-serialized treasure search in progress, holding treasure uid, checkpoint group id, time
 * left, house ids and a list of checkpoints, each with its own reward slot. Both lists and each
 * checkpoint's reward slot are created on first read, so reading them never yields null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 탐색 목록 정보.
	/// </summary>
	[ProtoContract]
	public class UserRunningTreasure
	{
		/// <summary>
		/// 보물 ID.
		/// </summary>
		[ProtoMember(1)]
		public int TreasureUid;

		/// <summary>
		/// 보물 체크 포인트 ID.
		/// </summary>
		[ProtoMember(2)]
		public int TreasureCheckPointGroupId;

		[ProtoMember(3)]
		public TimeSpan CompleteLeftTime; // 생성 되기 까지 남은 시간.

		[ProtoMember(4)]
		public List<int> TreasureHouseIdList
		{
			get
			{
				if (null == m_TreasureHouseIdList)
				{
					m_TreasureHouseIdList = new List<int>();
				}

				return m_TreasureHouseIdList;
			}

			set
			{
				m_TreasureHouseIdList = value;
			}
		}

		[ProtoMember(5)]
		public List<UserTreasureCheckPoint> TreasureCheckPointList
		{
			get
			{
				if (null == m_TreasureCheckPointList)
				{
					m_TreasureCheckPointList = new List<UserTreasureCheckPoint>();
				}

				return m_TreasureCheckPointList;
			}

			set
			{
				m_TreasureCheckPointList = value;
			}
		}

		private List<int> m_TreasureHouseIdList;
		private List<UserTreasureCheckPoint> m_TreasureCheckPointList;

		/// <summary>
		/// Nested contract, so each checkpoint serializes as its own message inside
		/// TreasureCheckPointList.
		/// </summary>
		[ProtoContract]
		public class UserTreasureCheckPoint
		{
			/// <summary>
			/// 보물 서브 체크포인트 ID.
			/// </summary>
			[ProtoMember(1)]
			public int TreasureCheckPointSubId;

			[ProtoMember(2)]
			public UserRewardSlot TreasureRewardSlot
			{
				get
				{
					if (null == m_TreasureRewardSlot)
					{
						m_TreasureRewardSlot = new UserRewardSlot();
					}

					return m_TreasureRewardSlot;
				}

				set
				{
					m_TreasureRewardSlot = value;
				}
			}

			private UserRewardSlot m_TreasureRewardSlot;

			public UserTreasureCheckPoint()
			{
			}

			/// <summary>
			/// Stores the slot without a null check; a null argument is replaced by a new empty
			/// UserRewardSlot on the next read of TreasureRewardSlot.
			/// </summary>
			public UserTreasureCheckPoint(int treasureCheckPointSubId, UserRewardSlot treasureRewardSlot)
			{
				TreasureCheckPointSubId = treasureCheckPointSubId;
				m_TreasureRewardSlot = treasureRewardSlot;
			}
		}
	}
}
