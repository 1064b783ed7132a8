using UnityEngine;

/// <summary>
/// 맵의 타일 칸 하나 ("Tile_{맵 인덱스}"). 깔린 타일의 uid 를 가진다 (0 이면 빈 칸).
/// </summary>
public class TileSet : MonoBehaviour
{
	private int m_UID;
	public int prop_UID
	{
		get { return m_UID; }
		set { m_UID = value; }
	}

	private int m_StorageSlotKey;
	public int prop_StorageSlotKey
	{
		get { return m_StorageSlotKey; }
		set { m_StorageSlotKey = value; }
	}

	public int GetMapIndex()
	{
		return int.Parse(gameObject.name.Split('_')[1]);
	}
}
