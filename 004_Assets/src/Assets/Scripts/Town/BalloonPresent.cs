/*
 * A gift balloon left after a friend helped a mandrake. Clicking it sends one accept-help request.
 * On success it sets the returned currency, refreshes the user info and destroys the balloon; on
 * failure it allows another click.
 */
using UnityEngine;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// 친구가 맨드레이크를 도와주고 남긴 선물 풍선. 누르면 보상을 받는다.
public class BalloonPresent : MonoBehaviour
{
	[HideInInspector]
	public VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList m_HelpList;

	/// <summary>
	/// Blocks repeated requests while one is pending.
	/// </summary>
	bool m_Touch = false;

	public void OnClick_Balloon()
	{
		if (m_Touch)
			return;
		m_Touch = true;

		FriendUserMandAcceptHelpRequest request = new FriendUserMandAcceptHelpRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// The friend list key from the help entry identifies which help to accept.
		request.FriendListKey = m_HelpList.FriendListKey;
		Undisposables.m_NetworkManager.Send<FriendUserMandAcceptHelpRequest, FriendUserMandAcceptHelpResponse>(request, response_FriendUserMandAcceptHelpResponse);
	}

	void response_FriendUserMandAcceptHelpResponse(BinaryPacket<FriendUserMandAcceptHelpResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// The server's Cost replaces the currency value rather than adding to it.
			if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH)
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			UserInfoManager.Refresh();

			Destroy(gameObject);
		}
		else
		{
			// Clears the flag so the player can click again.
			m_Touch = false;
			DebugHelper.Log("FriendUserMandAcceptHelpResponse {0}", packet.Data.ResultNumber);
		}
	}
}
