/*
 * Tracks the town guestbook. Init loads the last-read key saved in PlayerPrefs, then asks the
 * server over HTTP for the entry count and newest key. The response handler stores both, derives
 * the page count and calls Setting_Board, which shows the new badge only outside a friend's town
 * and only when the server key is newer than the saved one.
 */
using UnityEngine;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// 마을 방명록 게시판. 글 수(10개씩 페이지)와 마지막 글 키를 알고, 새 글이 있으면 표시한다.
public class Board : MonoBehaviour
{
	/// <summary>
	/// Number of 10-entry pages, not the number of entries.
	/// </summary>
	[HideInInspector]
	public int m_GuestBookCount;
	[HideInInspector]
	public int m_GuestBookTotalCount;
	[HideInInspector]
	public long m_LastGuestBookKey;

	/// <summary>
	/// Set only by a successful response; until then it stays 0, so the badge stays off unless the
	/// saved key is negative.
	/// </summary>
	long m_ServerLastGuestBookKey;

	public void Init()
	{
		// If the stored string does not parse, TryParse leaves the key at 0.
		long.TryParse(PlayerPrefs.GetString("LastGuestBookKey", "0"), out m_LastGuestBookKey);

		FriendUserSearchGuestBookCountRequest request = default(FriendUserSearchGuestBookCountRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.HttpSend<FriendUserSearchGuestBookCountRequest, FriendUserSearchGuestBookCountResponse>("FriendGuestBookCount", request, response_FriendUserSearchGuestBookCountResponse);
	}

	// 새 글 표시 (친구 마을에서는 띄우지 않는다)
	public void Setting_Board()
	{
		bool friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite;
		GameObject badge = ObjectFinder.Seek(gameObject, "img_New");
		if (badge != null)
			badge.SetActive(!friend && m_ServerLastGuestBookKey > m_LastGuestBookKey);
	}

	void response_FriendUserSearchGuestBookCountResponse(FriendUserSearchGuestBookCountResponse packet)
	{
		// On a failed result the earlier values and the badge are left as they were.
		if (packet.ResultNumber != 0)
		{
			DebugHelper.Log("FriendUserSearchGuestBookCountResponse {0}", packet.ResultNumber);
			return;
		}

		m_ServerLastGuestBookKey = packet.LastGuestBookKey;
		m_GuestBookTotalCount = packet.GuestBookCount;
		// Rounds up. For example, 25 entries gives 2 remainder 5, so 3 pages; 20 gives 2; 0 gives
		// 0.
		m_GuestBookCount = (m_GuestBookTotalCount % 10 == 0) ? m_GuestBookTotalCount / 10 : m_GuestBookTotalCount / 10 + 1;
		Setting_Board();
	}
}
