/// <summary>
/// An eco point of the town and how much of it the town has.
/// </summary>
public class EcoInfo
{
	public int m_Amount;
}
