/// <summary>
/// 자원 가방에 있는 자원 (uid 별 개수).
/// </summary>
public class ResourceInfo
{
	public int m_UID;
	public int m_Count;
	public int m_StorageSlotKey;
}
