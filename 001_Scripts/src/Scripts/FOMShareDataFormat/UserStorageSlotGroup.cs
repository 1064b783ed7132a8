using ProtoBuf;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// IUserStorageSlot 를 이용하여 슬롯들을 그룹으로 묶껼 할때 유용함 데이터 셋트.
	/// </summary>
	[ProtoContract]
	public class UserStorageSlotGroup<T> where T : IUserStorageSlot
	{
		/// <summary>
		/// 슬롯 리스트.
		/// </summary>
		[ProtoMember(1)]
		public List<T> UserStorageSlots
		{
			set
			{
				m_UserStorageSlots = value;
			}

			get
			{
				if (null == m_UserStorageSlots)
				{
					m_UserStorageSlots = new List<T>();
				}

				return m_UserStorageSlots;
			}
		}

		public UserStorageSlotGroup()
		{
		}

		public UserStorageSlotGroup(List<T> userStorageSlots)
		{
			m_UserStorageSlots = userStorageSlots;
		}

		private List<T> m_UserStorageSlots;
	}
}
