using System;

/// <summary>
/// A house (and its mandrake) the player owns.
/// </summary>
public class HouseInfo
{
	public int HouseId;
	public int Level;
	public int StorageSlotKey;
	public bool IsBuilded;
	public string m_Name;
	public int m_Grade;
	public int m_Desirability;
	public bool m_IsMaxLevel;
	public int m_MapIndex;
	public int m_MapStorageSlotKey;
	public DateTime m_QuestReadyTime;
}
