/*
 * Shows the player's incoming friend requests as a paged list of ten rows and handles accepting,
 * rejecting, visiting, viewing details and buying more friend slots. Open sends a list-view
 * request, and its response stores the entries in m_HopeList. CreateFriends then fills the fixed
 * row slots for the page held in m_Sink. Each row's GameObject name holds its list index, and the
 * click handlers parse it back. Accept and Reject use m_TargetNum to block further clicks until
 * the confirm response clears it. Init must run first because every other method uses the scene
 * objects it caches.
 */
using VELROVIK;
using ClientServerPacket = VELROVIK.ClientServerPacket;
using ShareDataFormat = VELROVIK.ShareDataFormat;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_request : MonoBehaviour
{
	/// <summary>
	/// Parent of the row slots; CreateFriends reads its first ten children by index, so it needs at
	/// least ten children or GetChild throws.
	/// </summary>
	private GameObject m_wcontent_This = null;

	private AssetBundleManager m_AssetManager;

	/// <summary>
	/// Found on the great-grandparent in Init; provides the page-count display, tab state, detail
	/// popup and window closing.
	/// </summary>
	private rootview_Friends m_Rootview = null;

	/// <summary>
	/// Empty-state group; the handlers always set it opposite to m_Group_page.
	/// </summary>
	private GameObject m_Empty = null;

	private MakeCity_Friend m_CityFriend = null;

	private cam_Main m_MainCamera = null;

	/// <summary>
	/// Page indicator group; Init caches its lbl_value label in m_FriendsCount.
	/// </summary>
	private GameObject m_Group_page = null;

	private AssetResourcePool m_ResourcePool = null;

	[HideInInspector]
	public UILabel m_FriendsCount;

	/// <summary>
	/// Pending requests. The list-view response replaces the whole list, and each successful
	/// confirm removes one entry; row names are indexes into it.
	/// </summary>
	private List<ShareDataFormat.UserFriendHopeList> m_HopeList = new List<ShareDataFormat.UserFriendHopeList>();

	/// <summary>
	/// Index of the entry whose confirm request is in flight, or -1 when none is; Accept and Reject
	/// return early while it is not -1.
	/// </summary>
	private int m_TargetNum = -1;

	/// <summary>
	/// Zero-based current page; rows show entries m_Sink*10 through m_Sink*10+9.
	/// </summary>
	private int m_Sink;

	/// <summary>
	/// Set by Accept (true) or Reject (false); the confirm response checks it to decide whether to
	/// refresh the page indicator.
	/// </summary>
	private bool m_isConfirm;

	/// <summary>
	/// Caches scene lookups that every other method uses without null checks, so it must be called
	/// before Open.
	/// </summary>
	public void Init()
	{
		this.m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[]
		{
			"cam_Main"
		}).GetComponent<cam_Main>();
		this.m_wcontent_This = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_list]",
			"contents"
		});
		this.m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		// Depends on a fixed hierarchy with rootview_Friends exactly three parents up.
		this.m_Rootview = base.gameObject.transform.parent.parent.parent.GetComponent<rootview_Friends>();
		this.m_Group_page = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_page]"
		});
		this.m_FriendsCount = ObjectFinder.Seek(this.m_Group_page, new string[]
		{
			"lbl_value"
		}).GetComponent<UILabel>();
		this.m_Empty = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_list_empty]"
		});
		this.m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[]
		{
			"MakeCity_Friend"
		}).GetComponent<MakeCity_Friend>();
		this.m_ResourcePool = Undisposables.m_ResourcePool;
	}

	/// <summary>
	/// Hides this view and shows the empty state until the list-view response arrives and
	/// reactivates the view.
	/// </summary>
	public void Open()
	{
		base.gameObject.SetActive(false);
		this.m_Empty.SetActive(true);
		this.m_Group_page.SetActive(false);
		Undisposables.m_NetworkManager.Send<ClientServerPacket.ToServer.FriendUserHopeListViewRequest, ClientServerPacket.ToClient.FriendUserHopeListViewResponse>(new ClientServerPacket.ToServer.FriendUserHopeListViewRequest
		{
			TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
		}, new PacketParserObjectEx<BinaryPacket<ClientServerPacket.ToClient.FriendUserHopeListViewResponse>, PacketBinaryHeader, ClientServerPacket.ToClient.FriendUserHopeListViewResponse>.PacketHandler(this.response_FriendUserHopeListViewResponse));
	}

	/// <summary>
	/// Shared reply handler for both accept and reject. On success it removes the handled entry,
	/// syncs counts and badges and redraws page one. On failure it re-shows the view and frees the
	/// click guard.
	/// </summary>
	private void response_FriendUserHopeConfirmResponse(BinaryPacket<ClientServerPacket.ToClient.FriendUserHopeConfirmResponse> packet)
	{
		if ((ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result)packet.Data.ResultNumber == ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result.SUCCESS)
		{
			// The server returns the serial to use in the next request.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Removes by the index stored at click time; later entries shift down one place, which
			// is why the view returns to page one below.
			this.m_HopeList.Remove(this.m_HopeList[this.m_TargetNum]);
			// Clears the in-flight guard so the next Accept or Reject click goes through.
			this.m_TargetNum = -1;
			MakeCity_Friend component = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[]
			{
				"MakeCity_Friend"
			}).GetComponent<MakeCity_Friend>();
			component.m_HopeCount = this.m_HopeList.Count;
			this.m_Rootview.m_FriendsRequestCount.text = component.m_HopeCount.ToString();
			// The request tab's "new" marker and the menu bar badge; this handler hides them only
			// once no requests remain.
			GameObject go = ObjectFinder.Seek(this.m_Rootview.gameObject, new string[]
			{
				"Root",
				"[view_friendwindow]",
				"[window_tab]",
				"view_toggle_request",
				"toggle_Normal",
				"new"
			});
			GameObject go2 = ObjectFinder.Seek(GameObject.Find("UI"), new string[]
			{
				"rootview_MenuBar",
				"view_UserTown",
				"[group_left]",
				"[btn_friend]",
				"lbl_Badge"
			});
			if (component.m_HopeCount != 0)
			{
				this.m_Empty.SetActive(false);
				this.m_Group_page.SetActive(true);
			}
			else
			{
				go2.SetActive(false);
				go.SetActive(false);
				this.m_Empty.SetActive(true);
				this.m_Group_page.SetActive(false);
			}
			// Always returns to the first page, because removal shifted the indexes of the entries
			// after the removed one.
			this.m_Sink = 0;
			// Only an accept refreshes the indicator here, showing page 1 of ceiling(Count/10).
			// For example, 21 entries left gives 21/10+1 = 3 pages, and 20 gives 2.
			if (this.m_isConfirm)
			{
				if (this.m_HopeList.Count % 10 == 0)
				{
					this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10);
				}
				else
				{
					this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10 + 1);
				}
			}
			this.CreateFriends();
			base.gameObject.SetActive(true);
		}
		else
		{
			Debug.Log((ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result)packet.Data.ResultNumber);
			// Re-shows the view that OnClick_Accept hid and frees the guard; the list is
			// unchanged.
			base.gameObject.SetActive(true);
			this.m_TargetNum = -1;
			// Only these two result codes show a message box; any other failure is only logged.
			if ((ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result)packet.Data.ResultNumber == ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result.FriendOverFlow)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2767));
			}
			else if ((ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result)packet.Data.ResultNumber == ClientServerPacket.ToClient.FriendUserHopeConfirmResponse.Result.DoneFriends)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2766));
			}
		}
	}

	/// <summary>
	/// Stores the server's request list, updates the shared hope count and the tab marker, toggles
	/// the empty and page groups, and draws page one.
	/// </summary>
	private void response_FriendUserHopeListViewResponse(BinaryPacket<ClientServerPacket.ToClient.FriendUserHopeListViewResponse> packet)
	{
		if ((ClientServerPacket.ToClient.FriendUserHopeListViewResponse.Result)packet.Data.ResultNumber == ClientServerPacket.ToClient.FriendUserHopeListViewResponse.Result.SUCCESS)
		{
			// Drops the reply when the root view's m_Num is not 2, so the view stays inactive as
			// Open left it.
			if (this.m_Rootview.m_Num != 2)
			{
				return;
			}
			this.m_HopeList = packet.Data.UserFriendHopeList;
			GameObject gameObject = ObjectFinder.Seek(this.m_Rootview.gameObject, new string[]
			{
				"Root",
				"[view_friendwindow]",
				"[window_tab]",
				"view_toggle_request",
				"toggle_Normal",
				"new"
			});
			MakeCity_Friend component = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[]
			{
				"MakeCity_Friend"
			}).GetComponent<MakeCity_Friend>();
			component.m_HopeCount = this.m_HopeList.Count;
			// The tab's "new" marker is visible only while requests remain.
			gameObject.SetActive(component.m_HopeCount > 0);
			if (this.m_HopeList.Count != 0)
			{
				this.m_Empty.SetActive(false);
				this.m_Group_page.SetActive(true);
				// The page group and help label are shown only when the list has entries.
				ObjectFinder.Seek(base.gameObject, new string[]
				{
					"[group_page]"
				}).SetActive(true);
				ObjectFinder.Seek(base.gameObject, new string[]
				{
					"lbl_help"
				}).SetActive(true);
			}
			else
			{
				this.m_Empty.SetActive(true);
				this.m_Group_page.SetActive(false);
				ObjectFinder.Seek(base.gameObject, new string[]
				{
					"[group_page]"
				}).SetActive(false);
				ObjectFinder.Seek(base.gameObject, new string[]
				{
					"lbl_help"
				}).SetActive(false);
			}
			this.m_Sink = 0;
			this.CreateFriends();
			// Page count is ceiling(Count/10). An empty list gives 0, so the indicator reads page
			// 1 of 0.
			if (this.m_HopeList.Count % 10 == 0)
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10);
			}
			else
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10 + 1);
			}
			base.gameObject.SetActive(true);
		}
		else
		{
			Debug.Log((ClientServerPacket.ToClient.FriendUserHopeListViewResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Reply to the purchase confirmed in OnClick_Extend. On success it stores the new serial and
	/// cash, then raises the friend maximum.
	/// </summary>
	private void response_FriendUserMaxCountPlusResponse(BinaryPacket<ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse> packet)
	{
		if ((ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse.Result)packet.Data.ResultNumber == ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			// The new maximum is computed on the client from the root view's current m_Count_Max
			// plus GameSettings.firend_add_plus_count, not read from the packet.
			int countMax = GameSettings.firend_add_plus_count + this.m_Rootview.m_Count_Max;
			this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, this.m_Rootview.m_Count_Now, countMax);
		}
		else
		{
			Debug.Log((ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Reply to OnClick_Visit; it arrives through the HttpSend callback as the bare response rather
	/// than a BinaryPacket.
	/// </summary>
	private void response_FriendUserTownInfoResponse(ClientServerPacket.ToClient.FriendUserTownInfoResponse packet)
	{
		if ((ClientServerPacket.ToClient.FriendUserTownInfoResponse.Result)packet.ResultNumber == ClientServerPacket.ToClient.FriendUserTownInfoResponse.Result.SUCCESS)
		{
			if (this.m_CityFriend.m_FriendTownInfo == null)
			{
				this.m_CityFriend.m_FriendTownInfo = new ShareDataFormat.UserTownInfomation();
			}
			this.m_CityFriend.m_ViewNum = 3;
			// Town data arrives as compressed bytes and is unpacked with the network manager's
			// SharpZip helper.
			this.m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<ShareDataFormat.UserTownInfomation>(packet.UserTownInfomationBytes);
			this.m_Rootview.m_Invite = true;
			this.m_Rootview.Close();
		}
		else
		{
			// On failure, undoes the flags OnClick_Visit set: clears m_FriendInvite and re-enables
			// camera interaction.
			this.m_CityFriend.m_FriendInvite = false;
			this.m_MainCamera.StandActiveObject(true);
			Debug.Log((ClientServerPacket.ToClient.FriendUserTownInfoResponse.Result)packet.ResultNumber);
		}
	}

	/// <summary>
	/// Fills the ten fixed slots for page m_Sink. For example, with m_Sink = 2 and 23 entries, slot
	/// i maps to index 20+i, so slots 0-2 show entries 20-22 and slots 3-9 are hidden.
	/// </summary>
	private void CreateFriends()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = this.m_wcontent_This.transform.GetChild(i).gameObject;
			int num = i + this.m_Sink * 10;
			if (num < this.m_HopeList.Count)
			{
				gameObject.SetActive(true);
				// The slot name stores the list index, which the Visit, Accept, Reject and Detail
				// handlers read back with int.Parse.
				gameObject.name = num.ToString();
				ObjectFinder.Seek(gameObject, new string[]
				{
					"[group_enable]",
					"lbl_town"
				}).GetComponent<UILabel>().text = this.m_HopeList[num].TownName;
				ObjectFinder.Seek(gameObject, new string[]
				{
					"[group_enable]",
					"lbl_name"
				}).GetComponent<UILabel>().text = this.m_HopeList[num].NickName;
				this.SetLevelSprite(ObjectFinder.Seek(gameObject, new string[]
				{
					"[group_enable]",
					"[group_portrait]"
				}), this.m_HopeList[num]);
				// An AchievementChoice of 0 shows a fixed text; any other value is looked up by
				// uid in the local AchievementList table.
				if (this.m_HopeList[num].AchievementChoice == 0)
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_title"
					}).GetComponent<UILabel>().text = TextConvertor.Load(54);
				}
				else
				{
					SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", this.m_HopeList[num].AchievementChoice), false, new string[]
					{
						"*"
					});
					// Step is called once, so the title comes from the first matching row, and the
					// query is released afterwards.
					queryResult.Step();
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_title"
					}).GetComponent<UILabel>().text = queryResult.GetString("title");
					queryResult.Release();
				}
				// Elapsed time is now plus LastConnectionTime minus the root view's bTime. The
				// label uses the largest nonzero unit: 14 days or more is capped at "14", then
				// days, then hours, then minutes. For example, 2 days 5 hours shows 2 days.
				TimeSpan timeSpan = DateTime.Now.Add(this.m_HopeList[num].LastConnectionTime) - this.m_Rootview.bTime;
				if (timeSpan.Days >= 14)
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_logout"
					}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), "14");
				}
				else if (timeSpan.Days != 0)
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_logout"
					}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), timeSpan.Days);
				}
				else if (timeSpan.Hours != 0)
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_logout"
					}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), timeSpan.Hours);
				}
				else
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"[group_enable]",
						"lbl_logout"
					}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), timeSpan.Minutes);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Writes the level label, then picks the class icon by looking up icon_class in the local
	/// TownHall table for the user's town level.
	/// </summary>
	private void SetLevelSprite(GameObject obj, ShareDataFormat.UserFriendHopeList list)
	{
		ObjectFinder.Seek(obj, new string[]
		{
			"[group_level]",
			"lbl_value"
		}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.Level);
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, new string[]
		{
			"icon_class"
		});
		queryResult.Step();
		this.m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, new string[]
		{
			"icon_class"
		}).GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, queryResult.GetInteger("icon_class"), false);
		queryResult.Release();
	}

	/// <summary>
	/// Steps back one page unless the view is already on the first; m_Sink+1 &gt; 1 is the same as
	/// m_Sink &gt; 0.
	/// </summary>
	public void OnClick_Previous()
	{
		if (this.m_Sink + 1 > 1)
		{
			this.m_Sink--;
			if (this.m_HopeList.Count % 10 == 0)
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10);
			}
			else
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10 + 1);
			}
			this.CreateFriends();
		}
	}

	public void OnClick_Next()
	{
		int num = 0;
		// Ceiling page count. For example, 15 entries gives 15%10 = 5, so 2 pages, and Next
		// advances only from m_Sink 0.
		num = ((this.m_HopeList.Count % 10 != 0) ? (this.m_HopeList.Count / 10 + 1) : (this.m_HopeList.Count / 10));
		if (this.m_Sink + 1 < num)
		{
			this.m_Sink++;
			if (this.m_HopeList.Count % 10 == 0)
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10);
			}
			else
			{
				this.m_Rootview.SetFriendsCount(rootview_Friends.TAB.REQUEST, this.m_Sink + 1, this.m_HopeList.Count / 10 + 1);
			}
			this.CreateFriends();
		}
	}

	/// <summary>
	/// Opens the requester's town. It hands the current list to MakeCity_Friend, clears the other
	/// cached friend lists there and records the index in m_SinkNum. It then disables camera
	/// interaction and sends an HTTP request handled by response_FriendUserTownInfoResponse.
	/// </summary>
	public void OnClick_Visit(GameObject obj)
	{
		int num = int.Parse(obj.name);
		// Shares the same list reference with MakeCity_Friend, not a copy.
		this.m_CityFriend.m_HopeFriendsList = this.m_HopeList;
		ClientServerPacket.ToServer.FriendUserTownInfoRequest data = new ClientServerPacket.ToServer.FriendUserTownInfoRequest
		{
			TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
			FriendUserKey = this.m_HopeList[num].HopeUserKey
		};
		this.m_MainCamera.StandActiveObject(false);
		this.m_CityFriend.m_FriendInvite = true;
		if (this.m_CityFriend.m_SearchFriendsList != null)
		{
			this.m_CityFriend.m_SearchFriendsList.Clear();
			this.m_CityFriend.m_SearchFriendsList = null;
		}
		if (this.m_CityFriend.m_MyFriendsList != null)
		{
			this.m_CityFriend.m_MyFriendsList.Clear();
			this.m_CityFriend.m_MyFriendsList = null;
		}
		this.m_CityFriend.m_SinkNum = num;
		this.m_CityFriend.m_MyFriend = true;
		Undisposables.m_NetworkManager.HttpSend<ClientServerPacket.ToServer.FriendUserTownInfoRequest, ClientServerPacket.ToClient.FriendUserTownInfoResponse>("FriendTownList_V1", data, delegate(ClientServerPacket.ToClient.FriendUserTownInfoResponse packet)
		{
			this.response_FriendUserTownInfoResponse(packet);
		});
	}

	/// <summary>
	/// Allows only one pending confirm: the first click stores the index in m_TargetNum, and later
	/// clicks return until the response resets it to -1.
	/// </summary>
	public void OnClick_Accept(GameObject obj)
	{
		if (this.m_TargetNum == -1)
		{
			this.m_TargetNum = int.Parse(obj.name);
		}
		else
		{
			return;
		}
		ClientServerPacket.ToServer.FriendUserHopeConfirmRequest friendUserHopeConfirmRequest = default(ClientServerPacket.ToServer.FriendUserHopeConfirmRequest);
		friendUserHopeConfirmRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		friendUserHopeConfirmRequest.HopeKey = this.m_HopeList[this.m_TargetNum].HopeKey;
		friendUserHopeConfirmRequest.HopeUserKey = this.m_HopeList[this.m_TargetNum].HopeUserKey;
		ClientServerPacket.ToServer.FriendUserHopeConfirmRequest mtObj = friendUserHopeConfirmRequest;
		// Sets both the packet flag and m_isConfirm, which the response reads later.
		mtObj.IsConfirm = (this.m_isConfirm = true);
		Undisposables.m_NetworkManager.Send<ClientServerPacket.ToServer.FriendUserHopeConfirmRequest, ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>(mtObj, new PacketParserObjectEx<BinaryPacket<ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>, PacketBinaryHeader, ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>.PacketHandler(this.response_FriendUserHopeConfirmResponse));
		// Hides the view until the confirm reply reactivates it.
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same flow as OnClick_Accept but with IsConfirm false, and the view stays visible while the
	/// reply is pending.
	/// </summary>
	public void OnClick_Reject(GameObject obj)
	{
		if (this.m_TargetNum == -1)
		{
			this.m_TargetNum = int.Parse(obj.name);
		}
		else
		{
			return;
		}
		ClientServerPacket.ToServer.FriendUserHopeConfirmRequest friendUserHopeConfirmRequest = default(ClientServerPacket.ToServer.FriendUserHopeConfirmRequest);
		friendUserHopeConfirmRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		friendUserHopeConfirmRequest.HopeKey = this.m_HopeList[this.m_TargetNum].HopeKey;
		friendUserHopeConfirmRequest.HopeUserKey = this.m_HopeList[this.m_TargetNum].HopeUserKey;
		ClientServerPacket.ToServer.FriendUserHopeConfirmRequest mtObj = friendUserHopeConfirmRequest;
		mtObj.IsConfirm = (this.m_isConfirm = false);
		Undisposables.m_NetworkManager.Send<ClientServerPacket.ToServer.FriendUserHopeConfirmRequest, ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>(mtObj, new PacketParserObjectEx<BinaryPacket<ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>, PacketBinaryHeader, ClientServerPacket.ToClient.FriendUserHopeConfirmResponse>.PacketHandler(this.response_FriendUserHopeConfirmResponse));
	}

	/// <summary>
	/// Refuses when the maximum has already reached GameSettings.friend_list_limit_count. Otherwise
	/// it shows a confirm box: the first callback sends the cash purchase and the second does
	/// nothing.
	/// </summary>
	public void OnClick_Extend()
	{
		if (this.m_Rootview.m_Count_Max >= GameSettings.friend_list_limit_count)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2733));
			return;
		}
		List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
		list.Add(delegate()
		{
			ClientServerPacket.ToServer.FriendUserMaxCountPlusRequest friendUserMaxCountPlusRequest = default(ClientServerPacket.ToServer.FriendUserMaxCountPlusRequest);
			friendUserMaxCountPlusRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			friendUserMaxCountPlusRequest.CurrentCash = UserInfoManager.prop_Cash;
			ClientServerPacket.ToServer.FriendUserMaxCountPlusRequest mtObj = friendUserMaxCountPlusRequest;
			Undisposables.m_NetworkManager.Send<ClientServerPacket.ToServer.FriendUserMaxCountPlusRequest, ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse>(mtObj, new PacketParserObjectEx<BinaryPacket<ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse>, PacketBinaryHeader, ClientServerPacket.ToClient.FriendUserMaxCountPlusResponse>.PacketHandler(this.response_FriendUserMaxCountPlusResponse));
		});
		list.Add(delegate()
		{
		});
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(2732), GameSettings.firend_add_plus_with_cash), list);
	}

	/// <summary>
	/// Copies the request's fields into a UserFriendMyFriendList for the root view's detail popup.
	/// HopeUserKey becomes FriendUserKey and Level becomes UserLevel.
	/// </summary>
	public void OnClick_Detail(GameObject obj)
	{
		int index = int.Parse(obj.name);
		ShareDataFormat.UserFriendMyFriendList userFriendMyFriendList = new ShareDataFormat.UserFriendMyFriendList();
		userFriendMyFriendList.AvataDress = this.m_HopeList[index].AvataDress;
		userFriendMyFriendList.AvataFace = this.m_HopeList[index].AvataFace;
		userFriendMyFriendList.AvataHair = this.m_HopeList[index].AvataHair;
		userFriendMyFriendList.AvataAccessory = this.m_HopeList[index].AvataAccessory;
		userFriendMyFriendList.AvataGear = this.m_HopeList[index].AvataGear;
		userFriendMyFriendList.AvataHat = this.m_HopeList[index].AvataHat;
		userFriendMyFriendList.Comment = this.m_HopeList[index].Comment;
		userFriendMyFriendList.FriendUserKey = this.m_HopeList[index].HopeUserKey;
		userFriendMyFriendList.Gender = this.m_HopeList[index].Gender;
		userFriendMyFriendList.LastConnectionTime = this.m_HopeList[index].LastConnectionTime;
		userFriendMyFriendList.UserLevel = this.m_HopeList[index].Level;
		userFriendMyFriendList.NickName = this.m_HopeList[index].NickName;
		userFriendMyFriendList.Personality = this.m_HopeList[index].Personality;
		userFriendMyFriendList.TownName = this.m_HopeList[index].TownName;
		this.m_Rootview.m_Detail.OpenFriendDetail(userFriendMyFriendList);
	}
}
