using UnityEngine;

/// <summary>
/// Developer settings (Resources/DevSettings/DevSettings): which servers the client talks to.
/// </summary>
public class DevSettingsSO : ScriptableObject
{
	public enum ConnectTo
	{
		PRIVATE,
		TEST,
		LIVE,
	}

	public ConnectTo m_ConnectTo = ConnectTo.PRIVATE;

	// resource (patch) servers; the platform folder is appended
	public string m_url_resserver_Private;
	public string m_url_resserver_Test;
	public string m_url_resserver_Live;

	// game (TCP) servers, "host:port"
	public string m_url_gameserver_Private;
	public string m_url_gameserver_Test;
	public string m_url_gameserver_Live;

	// web servers of the friend pages
	public string m_url_webserver_Private;
	public string m_url_webserver_Test;
	public string m_url_webserver_Live;

	// where the local DB comes from (logged only)
	public string m_LocalDBFrom;

	public bool m_ForceLoadAssetBundle;

	// JSON object of per-bundle load flags
	public string AssetLoadFlag = "{}";
}
