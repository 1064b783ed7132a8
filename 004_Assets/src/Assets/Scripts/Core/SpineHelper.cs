/// <summary>
/// Spine avatar helpers.
/// </summary>
public class SpineHelper
{
	// avatar parts; the name is the suffix of the CostumeItems_<part> tables and (lower case) the CostumeItems.type value
	public enum AvatarPart
	{
		HAT,
		HAIR,
		HEAD,
		FACE,
		GLASSES,
		DRESS,
		WEAPON,
	}
}
