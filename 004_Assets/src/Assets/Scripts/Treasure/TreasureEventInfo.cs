using System.Collections.Generic;
using VELROVIK;

// 탐험 중 체크포인트 하나의 결과
public class TreasureEventInfo
{
	// TreasureCheckPoints.type 값 (소문자)
	public enum PointType
	{
		START,
		EVENT,
		COMPLETE,
	}

	public PointType m_Type;
	public int m_EventId;					// check_point_group_id
	public int m_EventSubId;				// sub_id
	public int m_DialogueId;				// TreasureDialogue.dialogue_id
	public RewardTypes m_ItemType;
	public int m_ItemUid;
	public int m_ItemCount;
	public int m_SlotKey;
	public List<int> m_list_CommentMand = new List<int>();	// 대사를 하는 맨드레이크 uid
}
