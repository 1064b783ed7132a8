using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 출력 탐색 정보.
	/// </summary>
	[ProtoContract]
	public class UserRunningExplore
	{
		/// <summary>
		/// 출력 탐색 ID.
		/// </summary>
		[ProtoMember(1)]
		public int ExploreId;

		/// <summary>
		/// 타운 탐색 보상 아이템들.
		/// </summary>
		[ProtoMember(3)]
		public List<UserItem> RewardItems
		{
			get
			{
				if (null == m_RewardItems)
				{
					m_RewardItems = new List<UserItem>();
				}

				return m_RewardItems;
			}

			set
			{
				m_RewardItems = value;
			}
		}

		/// <summary>
		/// 완료까지 남은 시간.
		/// </summary>
		[ProtoMember(2)]
		public DateTime CompleteLeftTime;

		private List<UserItem> m_RewardItems;
	}
}
