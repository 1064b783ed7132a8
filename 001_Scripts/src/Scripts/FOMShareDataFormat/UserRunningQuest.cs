/*
 * Protobuf-serialized quest in progress, holding its id and a list of per-condition states that is
 * created empty on first read.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>
	/// 퀘스트 정보.
	/// </summary>
	[ProtoContract]
	public class UserRunningQuest
	{
		/// <summary>
		/// 퀘스트 번호.
		/// </summary>
		[ProtoMember(1)]
		public int QuestId;

		/// <summary>
		/// 퀘스트 조건 상태.
		/// </summary>
		[ProtoMember(2)]
		public List<int> CompleteConditionState
		{
			set
			{
				m_CompleteConditionState = value;
			}

			get
			{
				if (null == m_CompleteConditionState)
				{
					m_CompleteConditionState = new List<int>();
				}

				return m_CompleteConditionState;
			}
		}

		/// <summary>
		/// A condition counts as complete only when its entry equals -1. An index outside the list,
		/// including any index into an empty list, makes List indexing throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool IsCompleteConditionState(int conditionIndex)
		{
			if (-1 == CompleteConditionState[conditionIndex])
				return true;

			return false;
		}

		private List<int> m_CompleteConditionState;
	}
}
