/// <summary>
/// The look of the player's character: personality and the costume image number of each avatar part.
/// </summary>
public class CharacterIdentity
{
	public int m_Personality;

	public int m_SkinNum_Hair;
	public int m_SkinNum_Face;
	public int m_SkinNum_Dress;
	public int m_SkinNum_Glasses;
	public int m_SkinNum_Hat;
	public int m_SkinNum_Weapon;
}
