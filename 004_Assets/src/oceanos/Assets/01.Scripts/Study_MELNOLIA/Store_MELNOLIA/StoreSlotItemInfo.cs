/// <summary>
/// 테마 세트 팝업의 슬롯 하나: 카테고리, 세트(공장은 공장) uid, 잠금 해제 여부, 단일 아이템 여부
/// </summary>
public class StoreSlotItemInfo
{
	public Category m_Type;
	public int m_Id;
	public bool m_Unlocked;
	public bool m_SingleItem;

	public StoreSlotItemInfo(Category arg_Type, int arg_Id, bool arg_Unlocked, bool arg_SingleItem)
	{
		m_Type = arg_Type;
		m_Id = arg_Id;
		m_Unlocked = arg_Unlocked;
		m_SingleItem = arg_SingleItem;
	}
}
