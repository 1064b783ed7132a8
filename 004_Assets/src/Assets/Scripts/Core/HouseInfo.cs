/// <summary>
/// A house (and its mandrake) the player owns.
/// </summary>
public class HouseInfo
{
	public int HouseId;
	public int Level;
}
