using UnityEngine;

/// <summary>
/// 씬이 바뀌어도 남는 객체들의 루트 ("Undisposables"), 스크립트는 정적 멤버로 접근한다
/// </summary>
public class Undisposables : MonoBehaviour
{
	public static NetworkManager m_NetworkManager = null;
	public static AssetResourcePool m_ResourcePool = null;
	public static bool m_GameSceneisFirst = true;

	void Awake()
	{
		// DontDestroyOnLoad only works on root objects, so this object must stay at the top of the
		// hierarchy.
		DontDestroyOnLoad(gameObject);

		m_NetworkManager = GetComponent<NetworkManager>();
		// A NetworkManager is added when none is attached, so m_NetworkManager is set after Awake.
		if (m_NetworkManager == null) m_NetworkManager = gameObject.AddComponent<NetworkManager>();
		// Stays null if no child has an AssetResourcePool.
		m_ResourcePool = GetComponentInChildren<AssetResourcePool>();
	}
}
