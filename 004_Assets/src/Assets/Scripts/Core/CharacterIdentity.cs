/// <summary>
/// The look of the player's character. The avatar skin fields come with the screens that set them
/// (their callers disagree on the type: int or the SpineHelper skin enums).
/// </summary>
public class CharacterIdentity
{
	public int m_Personality;
}
