/// <summary>
/// 플레이어의 공장 하나 (맵 위 또는 인벤토리).
/// </summary>
public class FactoryInfo
{
	public int m_UID;
	public int m_StorageSlotKey;
	public int m_MapStorageSlotKey;
	public int m_MapIndex;
	public int m_QueueSize;
}
