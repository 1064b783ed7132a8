/// <summary>
/// 인벤토리에 있는 데코 (uid 별 개수).
/// </summary>
public class DecoInfo
{
	public int m_UID;
	public int m_Count;
	public int m_StorageSlotKey;
}
