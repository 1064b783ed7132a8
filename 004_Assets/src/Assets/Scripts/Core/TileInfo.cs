/// <summary>
/// 인벤토리에 있는 타일 (uid 별 개수).
/// </summary>
public class TileInfo
{
	public int m_UID;
	public int m_Count;
	public int m_StorageSlotKey;
	public int m_Price;
}
