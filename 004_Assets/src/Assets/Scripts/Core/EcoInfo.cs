/// <summary>
/// An eco point of the town and how much of it the town has.
/// </summary>
public class EcoInfo
{
	public int m_Uid;
	public string m_Name;
	public bool m_Active;
	public int m_Priority;
	// 마을 집들 중 가장 큰 요구량
	public int m_RequiredAmount;
	public int m_Amount;
}
