/*
 * Drives the friend-invitation reward panel. Init caches labels, buttons and the code-input popup,
 * all found by fixed paths, and Open fills in the player's own code, hides the panel and asks the
 * server for nomination status. The status response lays out one reward slot per child of the
 * reward list, using the local NominationRewards table and the server's reward list, then shows
 * the panel again. Claiming a reward stores the chosen index in m_Num until the claim response
 * marks that slot as taken. Each successful response writes the server's transaction serial back
 * to the network manager, and the next request reads it from there.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using FOM.SharePacket;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using SyleRen.Network;
using SyleRen.Core;
/// <summary>
/// 초대 보상에 관한 UI (초대, 입력)
/// </summary>
public class view_reward : MonoBehaviour {

	// 리소스 풀에 대한 레퍼런스
	private AssetResourcePool m_ResourcePool;
	/// <summary>
	/// Root view three parents up; its m_Num decides whether a status response is drawn at all.
	/// </summary>
	private rootview_Friends m_Rootview;

	//본인 고유번호
	private UILabel m_UserID;
	/// <summary>
	/// Check icon of the input-reward group; Init hides it, and it is shown once the server reports
	/// a code already used.
	/// </summary>
	private GameObject m_InputRewardCheck;

	/// <summary>
	/// Parent of the reward slots; child i is paired with table row uid i+1 and with
	/// m_NominationList[i].
	/// </summary>
	private GameObject m_InviteRewardList;
    [HideInInspector] public GameObject m_InputPopup;
	private UILabel m_InputRewardCount;
	private UISprite m_InputRewardImg;
	private UILabel m_InviteCount;
	private UIProgressBar m_Bar;

	/// <summary>
	/// Server reward state, replaced on each status response and indexed in the same order as the
	/// slot children.
	/// </summary>
	private List<UserFriendNominationRewardList> m_NominationList = new List<UserFriendNominationRewardList>();

	/// <summary>
	/// Children of [group_btn] in hierarchy order; entry 0 is hidden once a code has been used.
	/// </summary>
	private List<Transform> m_Button = new List<Transform>();

	private UIInput m_Input;

	/// <summary>
	/// Index of the reward being claimed, -1 while no claim is pending; set by OnClick_GetReward
	/// and reset by the claim response.
	/// </summary>
	private int m_Num = -1;

    /// <summary>
    /// Must run before Open. The popup is searched two levels above this object, so it sits outside
    /// this panel's own hierarchy.
    /// </summary>
    public void Init()
    {
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_Rootview = this.gameObject.transform.parent.parent.parent.GetComponent<rootview_Friends>();

		m_UserID = ObjectFinder.Seek(this.gameObject, new string[]{"[group_mycode]", "lbl_mycode"}).GetComponent<UILabel>();

		GameObject tmp =  ObjectFinder.Seek(this.gameObject, new string[]{"[group_input_reward]"});
		m_InputRewardCheck = ObjectFinder.Seek(tmp, new string[]{"icon_check"});
		m_InputRewardCount = ObjectFinder.Seek(tmp, new string[]{"lbl_value"}).GetComponent<UILabel>();
		m_InputRewardImg = ObjectFinder.Seek(tmp, new string[]{"icon_item"}).GetComponent<UISprite>();

		tmp = ObjectFinder.Seek(this.gameObject, new string[]{"[group_invite_reward]"});
		m_Bar = ObjectFinder.Seek(tmp, new string[]{"[pb_count]"}).GetComponent<UIProgressBar>();
		m_InviteCount = ObjectFinder.Seek(m_Bar.gameObject, new string[]{"lbl_value"}).GetComponent<UILabel>();
		m_InviteRewardList = ObjectFinder.Seek(tmp, new string[]{"[group_reward_list]"});

		tmp = ObjectFinder.Seek(this.gameObject, new string[]{"[group_btn]"});
		// Entries are appended, so calling Init a second time would list each button twice.
		for(int i = 0; i < tmp.transform.childCount;i++)
		{
			m_Button.Add(tmp.transform.GetChild(i));
		}

		m_InputPopup = ObjectFinder.Seek(this.gameObject.transform.parent.parent.gameObject , new string[]{"[view_popup]"});
		m_Input = ObjectFinder.Seek(m_InputPopup, new string[]{"[pop_input_code]", "[group_input]"}).GetComponent<UIInput>();
		m_Input.defaultText = TextConvertor.Load(2761);

		m_InputRewardCheck.SetActive(false);
    }

	public void Open()
	{
		m_UserID.text = UserInfoManager.m_UserNominationKey.ToString();
		m_InputRewardCount.text = GameSettings.friend_nomination_reward;
		m_ResourcePool.SetSprite(m_InputRewardImg, AssetResourcePool.AtlasType.CURRENCY, 2, false);

		// The panel stays hidden until the status response has filled the slots; a failed result
		// leaves it hidden.
		this.gameObject.SetActive(false);

		FriendUserNominationCheckRequest l_packet = new FriendUserNominationCheckRequest();
		l_packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<FriendUserNominationCheckRequest, FriendUserNominationCheckResponse>(l_packet, response_FriendUserNominationCheckResponse);
	}

	/// <summary>
	/// Removes the ESC handler added in OnClick_Code, so ESC no longer targets the closed popup.
	/// </summary>
	public void CloseInputPopup()
	{
		ESCWindowCloser.Remove(CloseInputPopup);
		m_InputPopup.SetActive(false);
	}
	
	private void response_FriendUserNominationCheckResponse(BinaryPacket<FriendUserNominationCheckResponse> packet)
	{
		// A result of 0 means success; any other result is only logged.
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// The serial is stored first. If the root view's m_Num is not 3 when the reply
			// arrives, nothing is drawn and the panel stays hidden.
			if(m_Rootview.m_Num != 3) return;

			// A false flag leaves the check icon and first button as they were.
			if(packet.Data.isNominationUse){
				m_InputRewardCheck.SetActive(true);
				m_Button[0].gameObject.SetActive(false);
			}

			m_InviteCount.text = string.Format(TextConvertor.Load(2723), packet.Data.NominationCount);
			m_NominationList = packet.Data.NominationRewardList;
			Debug.Log("NominationRewardList " + packet.Data.NominationRewardList.Count);

			// For each slot, the first item of the row's reward_item list supplies the icon and
			// count, so that list needs at least one entry.
			for(int i = 0; i < m_InviteRewardList.transform.childCount; i++)
			{

				SQLiteQuery l_RewardQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "NominationRewards", string.Format("uid={0}", i+1), false, new string[]{"*"});
				l_RewardQuery.Step();

				GameObject Reward = ObjectFinder.Seek(m_InviteRewardList.transform.GetChild(i).gameObject, new string[]{});

				List<UserStorageSlot> l_Slot = InventoryManager.GetUserStorageSlotList(l_RewardQuery.GetString("reward_item"));
				m_ResourcePool.SetSprite(ObjectFinder.Seek(Reward, new string[]{"icon_item"}).GetComponent<UISprite>(), l_Slot[0].StorageType, l_Slot[0].Id, false);
				ObjectFinder.Seek(Reward, new string[]{"[value]", "lbl_value"}).GetComponent<UILabel>().text = l_Slot[0].Count.ToString();
				ObjectFinder.Seek(Reward, new string[]{"[value]", "bg_value"}).GetComponent<UISprite>().spriteName = "rect_05_02";

				if(i == m_InviteRewardList.transform.childCount-1)
				{
					// The last row's accumulate_count is the full scale: with 10 and
					// NominationCount 4, the value is 0.1 * 4 = 0.4.
					m_Bar.value = (1f/l_RewardQuery.GetInteger("accumulate_count")) * packet.Data.NominationCount;
				}

				// Slot states are claimed (IsGet true), claimable (text id 6 with bg_check on) and
				// not yet earned (index past the server list, showing the required count).
				// OnClick_GetReward searches for the claimable label text.
				if(i < m_NominationList.Count)
				{
					if(m_NominationList[i].IsGet)
					{
						ObjectFinder.Seek(Reward, new string[]{"bg_check"}).SetActive(false);
						ObjectFinder.Seek(Reward, new string[]{"bg"}).GetComponent<UISprite>().spriteName = "rect_03_01";
						ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().color = Color.black;
						ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().text = TextConvertor.Load(5);
						ObjectFinder.Seek(Reward, new string[]{"[check]", "bg"}).GetComponent<UISprite>().spriteName = "icon_talkbox";
					}
					else
					{
						ObjectFinder.Seek(Reward, new string[]{"bg_check"}).SetActive(true);
						ObjectFinder.Seek(Reward, new string[]{"bg"}).GetComponent<UISprite>().spriteName = "rect_03_01";
						ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().color = Color.white;
						ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().text = TextConvertor.Load(6);
						ObjectFinder.Seek(Reward, new string[]{"[check]", "bg"}).GetComponent<UISprite>().spriteName = "icon_talkbox_01";
					}
				}
				else
				{
					ObjectFinder.Seek(Reward, new string[]{"bg_check"}).SetActive(false);
					ObjectFinder.Seek(Reward, new string[]{"bg"}).GetComponent<UISprite>().spriteName = "rect_03_03";
					ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().color = Color.black;
					ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2718), l_RewardQuery.GetInteger("accumulate_count"));
					ObjectFinder.Seek(Reward, new string[]{"[check]", "bg"}).GetComponent<UISprite>().spriteName = "icon_talkbox_04";
					ObjectFinder.Seek(Reward, new string[]{"[value]", "bg_value"}).GetComponent<UISprite>().spriteName = "rect_05_03";
				}

				// Each row's query is released before the next row is read.
				l_RewardQuery.Release();
			}

			this.gameObject.SetActive(true);
		}
		else
		{
			Debug.Log((FriendUserNominationCheckResponse.Result)packet.Data.ResultNumber);
		}	
	}

	/// <summary>
	/// Handles the reply to an entered code.
	/// </summary>
	private void response_FriendUserNominationResponse(BinaryPacket<FriendUserNominationResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_InputRewardCheck.SetActive(true);
			m_Button[0].gameObject.SetActive(false);
			// The gain is computed before prop_Cash is overwritten: with cash 100 and CurrentCash
			// 150, the message shows 50.
			MessageBoxManager.ShowSimpleCheckBox(string.Format(TextConvertor.Load(2734), packet.Data.CurrentCash - UserInfoManager.prop_Cash));
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			CloseInputPopup();
		}
		else
		{
			Debug.Log((FriendUserNominationResponse.Result)packet.Data.ResultNumber);
			// Only result 6620 gets a message box; other failures are only logged.
			if(packet.Data.ResultNumber == 6620)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2763));
			}
		}	
	}

	/// <summary>
	/// Adds every reward unit to the inventory and shows one message for each currency unit.
	/// </summary>
	private void response_FriendUserNominationGetItemResponse(BinaryPacket<FriendUserNominationGetItemResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			for(int i = 0; i < packet.Data.RewardUnitList.Count; i++)
			{
				InventoryManager.AddItem(packet.Data.RewardUnitList[i]);
				if(packet.Data.RewardUnitList[i].AcquireRewardSlot.RewardType == RewardTypes.CURRENCY)
				{
					MessageBoxManager.ShowSimpleCheckBox(string.Format(TextConvertor.Load(2772), packet.Data.RewardUnitList[i].AcquireRewardSlot.ItemCount));
				}				
			}

			UserInfoManager.Refresh();

			// Relies on m_Num from OnClick_GetReward. The slot is restyled exactly as the claimed
			// branch of the status response does it.
			m_NominationList[m_Num].IsGet = true;
			GameObject Reward = ObjectFinder.Seek(m_InviteRewardList.transform.GetChild(m_Num).gameObject, new string[]{});

			ObjectFinder.Seek(Reward, new string[]{"bg_check"}).SetActive(false);
			ObjectFinder.Seek(Reward, new string[]{"bg"}).GetComponent<UISprite>().spriteName = "rect_03_01";
			ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().color = Color.black;
			ObjectFinder.Seek(Reward, new string[]{"[check]", "value"}).GetComponent<UILabel>().text = TextConvertor.Load(5);
			ObjectFinder.Seek(Reward, new string[]{"[check]", "bg"}).GetComponent<UISprite>().spriteName = "icon_talkbox";
			
			m_Num = -1;
		}
		else
		{
			Debug.Log((FriendUserNominationGetItemResponse.Result)packet.Data.ResultNumber);
		}
	}

	public void OnClick_Code()
	{
		// Registered with the ESC closer, so pressing ESC runs CloseInputPopup.
		ESCWindowCloser.Register(this.gameObject, CloseInputPopup, false);
		m_InputPopup.SetActive(true);
	}

	public void OnClick_Facebook()
	{
	}

	public void OnClick_Twitter()
	{
	}

	/// <summary>
	/// Sends at most one claim per click.
	/// </summary>
	public void OnClick_GetReward()
	{
		Debug.Log("OnClick_GetReward");
		for(int i = 0; i < m_InviteRewardList.transform.childCount; i++)
		{
			// The first slot showing the claimable text triggers the claim.
			if(ObjectFinder.Seek(m_InviteRewardList.transform.GetChild(i).gameObject, new string[]{"[check]", "value"}).GetComponent<UILabel>().text == TextConvertor.Load(6))
			{
				// The index comes from the first server entry with IsGet false, not from the slot
				// index i.
				for(int j = 0; j < m_NominationList.Count; j++)
				{
					if(!m_NominationList[j].IsGet)
					{
						m_Num = j;
						break;
					}
				}

				// The items sent are read from row uid m_Num+1, matching the uid i+1 pairing used
				// when drawing.
				SQLiteQuery l_RewardQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "NominationRewards", string.Format("uid={0}", m_Num+1), false, new string[]{"*"});
				l_RewardQuery.Step();

				FriendUserNominationGetItemRequest l_packet = new FriendUserNominationGetItemRequest();
				l_packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				l_packet.NominationRewardId = m_NominationList[m_Num].RewardId;
				l_packet.NominationRewardKey = m_NominationList[m_Num].NominationRewardKey;
				l_packet.AcquireRewardStorageSlotList = InventoryManager.GetUserStorageSlotList(l_RewardQuery.GetString("reward_item"));
				Undisposables.m_NetworkManager.Send<FriendUserNominationGetItemRequest, FriendUserNominationGetItemResponse>(l_packet, response_FriendUserNominationGetItemResponse);
				break;
			}
		}
	}

	/// <summary>
	/// Submitting the input field takes the same path as the nomination button.
	/// </summary>
	public void OnSubmit()
	{
		OnClick_Nomination();
	}
	public void OnClick_Nomination()
	{
        FriendUserNominationRequest l_packet = new FriendUserNominationRequest();
        l_packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        long l_NominationKey;
        // Input that is not a whole number fits no long, so nothing is sent.
        if(!long.TryParse(m_Input.value, out l_NominationKey)) return;
        l_packet.NominationKey = l_NominationKey;
        Undisposables.m_NetworkManager.Send<FriendUserNominationRequest, FriendUserNominationResponse>(l_packet, response_FriendUserNominationResponse);
	}

	/// <summary>
	/// Applies only the first slot of the list. Currency id 1 adds to coin and id 2 adds to cash,
	/// then the display refreshes. Resource rewards go to the inventory with their slot key, and
	/// the other listed types change nothing here.
	/// </summary>
	private void ResetItem(List<UserRewardSlot> list)
	{
		switch(list[0].RewardType)
		{
		case RewardTypes.CURRENCY:
			if(list[0].ItemId == 1)
			{
				UserInfoManager.prop_Coin = UserInfoManager.prop_Coin + list[0].ItemCount;
			}
			else if(list[0].ItemId == 2)
			{
				UserInfoManager.prop_Cash = UserInfoManager.prop_Cash + list[0].ItemCount;
			}
			UserInfoManager.Refresh();
			break;
		case RewardTypes.RESOURCE_INVENTORY:
			InventoryManager.AddResource(list[0].ItemId, list[0].ItemCount, list[0].StorageSlotKey);
			break;
		case RewardTypes.HOUSE_INVENTORY:
			break;
		case RewardTypes.DRESS_INVENTORY:
			break;
		case RewardTypes.ILLUST_BOOK:
			break;
		case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
			break;
		case RewardTypes.FACTORY_INVENTORY:
			break;
		case RewardTypes.HOUSE_EXP:
			break;
		case RewardTypes.CHARACTOR_EXP:
			break;
		case RewardTypes.TILE_INVENTORY:
			break;
		}
	}
}
