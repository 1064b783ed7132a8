/*
 * Shows the player's friend list in a recycled scrolling list and handles the actions on each row:
 * visit, give help, view details and remove, plus raising the friend limit. Open requests the list
 * over HTTP. The response sorts the list, pins the player's own town (FriendUserKey 0) at index 0,
 * and drives the wrap content, whose onInitializeItem callback CreateFriends fills each pooled
 * row. Each row's GameObject is named after its list index, so click handlers parse the name back
 * into an index, and m_Userkey keeps that index until the remove or help response arrives.
 * m_Remove tracks edit mode, in which rows show remove instead of visit buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using ShareLogic;

public class view_myfriend : MonoBehaviour
{
	/// <summary>
	/// m_Userkey가 -1인 경우는 내 마을이 친구 목록에 없으므로 반드시 예외가 필요합니다.<br/>
	/// 클릭이벤트 조건때문에 int.Parse(Object.name)을 사용합니다.<br/>
	/// </summary>
	int m_Userkey = -1;
	AssetResourcePool m_ResourcePool;
	UIScrollView m_scrview;
	UIWrapContent m_wcontent_This;
	rootview_Friends m_Rootview;
	MakeCity_Friend m_CityFriend;
	AssetBundleManager m_AssetManager;
	view_detailfriend m_Detail;
	GameObject m_Empty;
	[HideInInspector] public UILabel m_FriendsCount;
	/// <summary>
	/// After the response handler reorders it, index 0 is the player's own town, which is why the
	/// friend count reported is Count - 1.
	/// </summary>
	[HideInInspector] public List<UserFriendMyFriendList> m_FriendsList;
	cam_Main m_MainCamera;
	GameObject m_BtnEdit;
	/// <summary>
	/// Scratch value for CreateFriends: the list index derived from the wrap content's realIndex.
	/// </summary>
	int m_Count;
	/// <summary>
	/// True while edit mode is on. OnClick_Edit flips it, and CreateFriends reads it so rows
	/// recycled during scrolling match the current mode.
	/// </summary>
	bool m_Remove;

	public void Init()
	{
		// These references are looked up once by hierarchy name and used elsewhere without null
		// checks, so Init has to run before this object is first enabled, since OnEnable already
		// uses m_scrview.
		m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_scrview = ObjectFinder.Seek(gameObject, "[group_list]").GetComponent<UIScrollView>();
		m_FriendsCount = ObjectFinder.Seek(gameObject, "[group_list_num]", "lbl_value").GetComponent<UILabel>();
		m_wcontent_This = ObjectFinder.Seek(gameObject, "[group_list]", "contents").GetComponent<UIWrapContent>();
		// The friends root view is three levels up the transform hierarchy, so moving this view in
		// the hierarchy changes what this lookup finds.
		m_Rootview = gameObject.transform.parent.parent.parent.GetComponent<rootview_Friends>();
		m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		m_Empty = ObjectFinder.Seek(gameObject, "[group_list_empty]");
		m_CityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		m_BtnEdit = ObjectFinder.Seek(gameObject, "[btn_edit_friend]");
	}

	void OnEnable()
	{
		// Scrolls the list back to its start each time the view is shown.
		m_scrview.ResetPosition();
	}

	public void Open()
	{
		// Returns any visible rows to visit buttons before the fresh list arrives.
		InitEdit();
		FriendUserMyFriendRequest request = new FriendUserMyFriendRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// The reply goes to response_FriendUserMyFriendResponse, whose handler, unlike the Send
		// replies below, does not store a new TransactionSerial.
		Undisposables.m_NetworkManager.HttpSend<FriendUserMyFriendRequest, FriendUserMyFriendResponse>("FriendMyFriendList", request, response_FriendUserMyFriendResponse);
	}

	/// <summary>
	/// 내 마을 친구 목록
	/// </summary>
	void response_FriendUserMyFriendResponse(FriendUserMyFriendResponse packet)
	{
		if (packet.ResultNumber == (int)FriendUserMyFriendResponse.Result.SUCCESS)
		{
			// 친구 더보기 클릭 시 카운트가 0이 아니면 동작하지 않되엇으나 내 친구 목록 새로고침 시에 동작하지 않도록 변경
			if (m_Rootview.m_Num != 0) return;

			// The server list replaces the cached one outright. CreateFriends and every click
			// handler read it by row index.
			m_FriendsList = packet.MyFriendList;
			
			if (m_FriendsList.Count <= 0)
			{
				m_Empty.SetActive(true);
				m_wcontent_This.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				// 내 레벨 기준 정렬
				m_FriendsList.Sort(delegate(UserFriendMyFriendList s1, UserFriendMyFriendList s2) { return s2.UserLevel.CompareTo(s1.UserLevel); });

				// Sorting by level can push the own entry (key 0) down. Example: keys/levels
				// [3/20, 0/10, 9/5] stay in that order after sorting, the loop finds key 0 at
				// index 1, removes it and reinserts it at the front, giving keys [0, 3, 9]. Only
				// the first key-0 entry is moved.
				if (m_FriendsList[0].FriendUserKey != 0)
				{
					// 내 마을은 0으로 강제 조정
					for (int index = 0; index < m_FriendsList.Count; index++)
					{
						if (m_FriendsList[index].FriendUserKey == 0)
						{
							UserFriendMyFriendList List = m_FriendsList[index];
							m_FriendsList.Remove(m_FriendsList[index]);
							m_FriendsList.Insert(0, List);
							break;
						}
					}
				}

				m_Empty.SetActive(false);

				// A single entry is only the player's own town, which has no remove button, so the
				// edit button is hidden.
				if (m_FriendsList.Count == 1)
				{
					m_BtnEdit.SetActive(false);
				}
				else
				{
					m_BtnEdit.SetActive(true);
				}

				if (!m_wcontent_This.transform.parent.gameObject.activeSelf)
					m_wcontent_This.transform.parent.gameObject.SetActive(true);

				// The wrap content hands out realIndex values 0, -1, -2, ... down to minIndex, and
				// CreateFriends negates them. With 4 entries minIndex is -3, covering list indices
				// 0 to 3.
				m_wcontent_This.minIndex = -(m_FriendsList.Count - 1);
				m_wcontent_This.onInitializeItem = CreateFriends;
				// Repositions the pooled rows for the new list length.
				m_wcontent_This.ResetChildPositions();
			}

			// The own-town entry is not counted as a friend, hence Count - 1 against the current
			// maximum.
			m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, m_FriendsList.Count - 1, m_Rootview.m_Count_Max);
			gameObject.SetActive(true);
			m_scrview.ResetPosition();
		}
		else
		{
			// Failures are only logged, and the view keeps whatever it showed before.
			Debug.Log((FriendUserMyFriendResponse.Result)packet.ResultNumber);
		}
	}

	/// <summary>
	/// 친구 최대수 증가
	/// </summary>
	void response_FriendUserMaxCountPlusResponse(BinaryPacket<FriendUserMaxCountPlusResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)FriendUserMaxCountPlusResponse.Result.SUCCESS)
		{
			// Each Send reply carries the next TransactionSerial, which is stored before any
			// further request is built from it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// 보유 유료재화 동기화
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();

			// 리스트 새로고침
			int maxCount = GameSettings.firend_add_plus_count + m_Rootview.m_Count_Max;
			m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, m_Rootview.m_Count_Now, maxCount);
		}
		else
		{
			Debug.Log((FriendUserMaxCountPlusResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// 친구 마을 정보 보기
	/// </summary>
	void response_FriendUserTownInfoResponse(FriendUserTownInfoResponse packet)
	{
		if (packet.ResultNumber == (int)FriendUserTownInfoResponse.Result.SUCCESS)
		{
			//애드브릭스 재방문율
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Visit_my_friend");
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Visit_my_friend");

			if (m_CityFriend.m_FriendTownInfo == null)
				m_CityFriend.m_FriendTownInfo = new UserTownInfomation();

			m_CityFriend.m_ViewNum = 1;
			// The town data arrives compressed and is unpacked into the shared MakeCity_Friend
			// object, which the root view hands over to once it closes with m_Invite set.
			m_CityFriend.m_FriendTownInfo = Undisposables.m_NetworkManager.m_SharpZip.ByteZipGeneric<UserTownInfomation>(packet.UserTownInfomationBytes);

			m_Rootview.m_Invite = true;
			m_Rootview.Close();
		}
		else
		{
			// Undoes the invite flag and the camera lock set in OnClick_Visit, so the player can
			// act again.
			m_CityFriend.m_FriendInvite = false;
			m_MainCamera.StandActiveObject(true);
			Debug.Log((FriendUserTownInfoResponse.Result)packet.ResultNumber);
		}
	}

	/// <summary>
	/// 친구 삭제하기
	/// </summary>
	void response_FriendUserRemoveResponse(BinaryPacket<FriendUserRemoveResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)FriendUserRemoveResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// The count drops by one before the row goes. m_Userkey here is the list index saved
			// by OnClick_Remove, not a user key.
			m_Rootview.SetFriendsCount(rootview_Friends.TAB.MYFRIEND, m_Rootview.m_Count_Now - 1, m_Rootview.m_Count_Max);

			m_FriendsList.Remove(m_FriendsList[m_Userkey]);

			if (m_FriendsList.Count <= 0)
			{
				m_Empty.SetActive(true);
			}
			else if (m_FriendsList.Count == 1)
			{
				m_BtnEdit.SetActive(false);
			}
			else
			{
				m_BtnEdit.SetActive(true);
			}

			// Visit buttons are reset and the pooled rows rebuilt for the shorter list.
			// OnClick_Edit then runs while m_Remove is still set, which puts every row back to
			// visit buttons and leaves edit mode.
			InitEdit();
			m_wcontent_This.minIndex = -(m_FriendsList.Count - 1);
			m_wcontent_This.onInitializeItem = CreateFriends;
			m_wcontent_This.ResetChildPositions();
			m_scrview.ResetPosition();
			OnClick_Edit();
		}
		else
		{
			Debug.Log((FriendUserRemoveResponse.Result)packet.Data.ResultNumber);
			// Only the no-friends result shows a message to the player; other failures are only
			// logged.
			if (packet.Data.ResultNumber == (int)FriendUserRemoveResponse.Result.NO_FRIENDS)
			{
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2768));
			}
		}
	}

	/// <summary>
	/// 친구 도움 줄 수 있는 버튼 응답
	/// </summary>
	void response_FriendUserMandGiveHelpResponse(BinaryPacket<FriendUserMandGiveHelpResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)FriendUserMandGiveHelpResponse.Result.SUCCESS)
		{
			//[애드브릭스 리텐션] 친구 도움 주기
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Help_my_friend");

			// m_Userkey is the list index saved by OnClick_help, so the help flag is cleared on
			// the same entry the clicked row showed.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// 도움 주기 문구 제거
			m_FriendsList[m_Userkey].IsHelpCheck = false;

			// 도움 주기 횟수 갱신
			UserInfoManager.m_FriendHelpCount++;

			// 뱃지 F
			rootview_Methods BuildStupid = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
			BuildStupid.IsNew("etc_friendhelp");

			// 스크롤 버튼을 위해서 강제 for
			string m_search_key = m_Userkey.ToString();
			// This only finds pooled rows currently named with that index. Rows filled later read
			// the cleared IsHelpCheck in CreateFriends and hide the button themselves.
			for (int count = 0; count < m_wcontent_This.transform.childCount; count++)
			{
				if (m_wcontent_This.transform.GetChild(count).name.Equals(m_search_key))
				{
					ObjectFinder.Seek(m_wcontent_This.transform.GetChild(count).gameObject, "[group_enable]", "[btn_help]").SetActive(false);
				}
			}

			// 획득 메시지 박스 출력
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2743));

			// 보유 재화 동기화
			UserCost Changed = packet.Data.ChangedCurrency;

			// Only the currency type named in the reply is updated; any other type is ignored.
			if (Changed.CostType == CostTypes.COIN)
			{
				UserInfoManager.prop_Coin = Changed.Cost;
			}
			else if (Changed.CostType == CostTypes.CASH)
			{
				UserInfoManager.prop_Cash = Changed.Cost;
			}

			UserInfoManager.Refresh();
		}
		else
		{
			Debug.Log("FriendUserMandGiveHelpResponse " + (FriendUserMandGiveHelpResponse.Result)packet.Data.ResultNumber);
		}
	}

	void CreateFriends(GameObject arg_This, int wrapIndex, int realIndex)
	{
		// Valid rows have a realIndex of 0 or less. Example: realIndex -2 becomes list index 2,
		// while a positive realIndex such as 1 becomes -1 and the row is left untouched.
		m_Count = realIndex;
		if (m_Count != 0)
		{
			m_Count = -m_Count;
		}
		if (m_Count < 0)
		{
			return;
		}

		// Rows past the end of the list are hidden instead of filled.
		if (m_Count < m_FriendsList.Count)
		{
			arg_This.SetActive(true);
			// The name holds the list index that the click handlers read back with int.Parse.
			arg_This.name = m_Count.ToString();

			if (m_Count == 0)
			{
				// The own-town entry shows localized text instead of the server names, and this
				// overwrites the cached list entry itself.
				m_FriendsList[m_Count].TownName = TextConvertor.Load(20001);
				m_FriendsList[m_Count].NickName = TextConvertor.Load(20000);
			}

			// 마을 이름
			ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_town").GetComponent<UILabel>().text = m_FriendsList[m_Count].TownName;

			// 닉네임
			ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_name").GetComponent<UILabel>().text = m_FriendsList[m_Count].NickName;

			// 업적
			if (m_FriendsList[m_Count].AchievementChoice == 0)
			{
				// With no chosen achievement, the own entry and friends get different default
				// titles.
				if (m_FriendsList[m_Count].FriendUserKey == 0)
				{
					ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_title").GetComponent<UILabel>().text = TextConvertor.Load(55);
				}
				else
				{
					ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_title").GetComponent<UILabel>().text = TextConvertor.Load(54);
				}
			}
			else
			{
				// Otherwise the title comes from the local AchievementList table by uid, and only
				// the first row returned is read.
				SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AchievementList", string.Format("uid={0}", m_FriendsList[m_Count].AchievementChoice), false, "*");
				query.Step();
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_title").GetComponent<UILabel>().text = query.GetString("title");
				query.Release();
			}

			// Row 0 never offers removal, even in edit mode; other rows follow m_Remove.
			if (m_Count == 0)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_remove]").SetActive(false);
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_visit]").SetActive(true);
			}
			else if (!m_Remove)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_remove]").SetActive(false);
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_visit]").SetActive(true);
			}
			else
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_remove]").SetActive(true);
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_visit]").SetActive(false);
			}

			SetLevelSprite(ObjectFinder.Seek(arg_This, "[group_enable]", "[group_portrait]"), m_FriendsList[m_Count]);

			if (m_FriendsList[m_Count].IsHelpCheck == true)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_help]").SetActive(true);
			}
			else
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "[btn_help]").SetActive(false);
			}

			// LastConnectionTime is added to the current time and the root view's bTime is
			// subtracted. The label shows days capped at 14, otherwise days, otherwise hours,
			// otherwise minutes. Example: 2 days 5 hours shows 2 with the days text; 0 days 3
			// hours shows 3 with the hours text.
			TimeSpan FTime = DateTime.Now.Add(m_FriendsList[m_Count].LastConnectionTime) - m_Rootview.bTime;
			if (FTime.Days >= 14)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), "14");
			}
			else if (FTime.Days != 0)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2705), FTime.Days);
			}
			else if (FTime.Hours != 0)
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2706), FTime.Hours);
			}
			else
			{
				ObjectFinder.Seek(arg_This, "[group_enable]", "lbl_logouttime").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2729), FTime.Minutes);
			}
		}
		else
			arg_This.SetActive(false);
	}

	void SetLevelSprite(GameObject obj, UserFriendMyFriendList list)
	{
		// The portrait shows the player level as text and a class icon looked up in the local
		// TownHall table by town level.
		ObjectFinder.Seek(obj, "[group_level]", "lbl_value").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2704), list.UserLevel);

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", list.UserTownLevel), false, "icon_class");
		query.Step();
		m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "icon_class").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CLASSICON, query.GetInteger("icon_class"), false);
		query.Release();
	}

	public void OnClick_Visit(GameObject obj)
	{
		// Row names are list indices, so num indexes m_FriendsList directly.
		int num = int.Parse(obj.name);

		// 서버에 친구 정보 요청
		FriendUserTownInfoRequest request = new FriendUserTownInfoRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FriendUserKey = m_FriendsList[num].FriendUserKey;
		// The whole list and the chosen index are handed to MakeCity_Friend before the request, so
		// it knows which friend is being visited when the reply arrives.
		m_CityFriend.m_MyFriendsList = m_FriendsList;
		m_CityFriend.m_SinkNum = num;
		m_CityFriend.m_MyFriend = true;

		/// 챕터 외부에서 네트워크 이벤트 블럭은 이벤트를 실행할 뷰에서 동적으로 해주어야 합니다.
		m_MainCamera.StandActiveObject(false);

		// The camera stays locked and m_FriendInvite stays set until the town info reply succeeds,
		// or until its failure branch undoes both.
		m_CityFriend.m_FriendInvite = true;

		Undisposables.m_NetworkManager.HttpSend<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", request, response_FriendUserTownInfoResponse);
	}

	public void OnClick_help(GameObject obj)
	{
		// 클릭이벤트 조건때문에 여기서는 int.Parse(Object.name)을 사용합니다.
		// 사유는 m_Userkey에 설명되어있습니다.
		int num = m_Userkey = int.Parse(obj.name);
		// 서버에 친구 도움 보내기 요청
		FriendUserMandGiveHelpRequest request = new FriendUserMandGiveHelpRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FriendUserKey = m_FriendsList[num].FriendUserKey;
		request.MandHelpHouseID = 1;
		
		// The reply handler reads m_Userkey, so that index has to stay unchanged until the reply
		// arrives.
		Undisposables.m_NetworkManager.Send<FriendUserMandGiveHelpRequest, FriendUserMandGiveHelpResponse>(request, response_FriendUserMandGiveHelpResponse);
	}

	public void OnClick_Extend()
	{
		// At or above the configured limit, no purchase is offered.
		if (m_Rootview.m_Count_Max >= GameSettings.friend_list_limit_count)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2733));
			return;
		}

		// The confirm box gets two callbacks: the first holds the purchase and the second does
		// nothing.
		List<mbox_Window_Confirm.OnEndDelegate> ConfirmPlus = new List<mbox_Window_Confirm.OnEndDelegate>();
		ConfirmPlus.Add(delegate()
		{
			// Cash is checked on the client first. When it falls short, the player is offered the
			// cash shop and no request is sent.
			if (GameSettings.firend_add_plus_with_cash > UserInfoManager.prop_Cash)
			{
				List<mbox_Window_Confirm.OnEndDelegate> onEnds = new List<mbox_Window_Confirm.OnEndDelegate>();
				onEnds.Add(delegate()
				{
					rootview_Cashshop Shop = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Cashshop").GetComponent<rootview_Cashshop>();
					Shop.ChangeTab(CashCategory.STAR, 0);
					Shop.Show();
				});
				onEnds.Add(delegate() { return; });
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(38), onEnds);
				return;
			}

			FriendUserMaxCountPlusRequest request = new FriendUserMaxCountPlusRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			// The client's current cash goes with the request, and the reply's CurrentCash then
			// replaces it in the handler.
			request.CurrentCash = UserInfoManager.prop_Cash;

			Undisposables.m_NetworkManager.Send<FriendUserMaxCountPlusRequest, FriendUserMaxCountPlusResponse>(request, response_FriendUserMaxCountPlusResponse);
		});
		ConfirmPlus.Add(delegate() { return; });
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(2732), GameSettings.firend_add_plus_with_cash), ConfirmPlus);
	}

	/// <summary>
	/// 친구 정보 보기
	/// </summary>
	public void OnClick_Detail(GameObject obj)
	{
		// Opens the shared detail view for the entry at the row's index.
		int num = int.Parse(obj.name);

		m_Rootview.m_Detail.OpenFriendDetail(m_FriendsList[num]);
	}

	public void OnClick_Remove(GameObject obj)
	{
		// The index is kept in m_Userkey for response_FriendUserRemoveResponse, which removes that
		// entry from the list.
		int num = m_Userkey = int.Parse(obj.name);

		// 서버에 친구삭제 요청
		FriendUserRemoveRequest request = new FriendUserRemoveRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FriendUserKey = m_FriendsList[num].FriendUserKey;

		Undisposables.m_NetworkManager.Send<FriendUserRemoveRequest, FriendUserRemoveResponse>(request, response_FriendUserRemoveResponse);
	}

	void InitEdit()
	{
		// Puts every pooled row into visit mode without changing m_Remove.
		GameObject origin = m_wcontent_This.gameObject;

		for (int count = 0; count < origin.transform.childCount; count++)
		{
			ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_remove]").SetActive(false);
			ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_visit]").SetActive(true);
		}
	}

	public void OnClick_Edit()
	{
		GameObject origin = m_wcontent_This.gameObject;

		for (int count = 0; count < origin.transform.childCount; count++)
		{
			// Entering edit mode swaps visit for remove on every row except the one named 0, the
			// player's own town. Leaving it shows visit on every row.
			if (!m_Remove)
			{
				if (origin.transform.GetChild(count).gameObject.name != "0")
				{
					ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_remove]").SetActive(true);
					ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_visit]").SetActive(false);
				}
			}
			else
			{
				ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_remove]").SetActive(false);
				ObjectFinder.Seek(origin.transform.GetChild(count).gameObject, "[group_enable]", "[btn_visit]").SetActive(true);
			}
		}

		// The flag flips only after the rows are updated, so the loop above acts on the old mode.
		if (!m_Remove)
		{
			m_Remove = true;
		}
		else
		{
			m_Remove = false;
		}
	}
}
