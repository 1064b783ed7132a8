using VELROVIK;

/// <summary>
/// The account the player signed in with.
/// </summary>
public class SNSLoginInfo
{
	public static string m_UserKey;
	public static string m_UserUuid;
	public static BenderTypes m_BenderType = BenderTypes.NONE;
	public static string m_BenderAccountToken;
}
