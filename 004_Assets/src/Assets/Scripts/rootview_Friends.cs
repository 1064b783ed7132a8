/*
 * Drives the friends window, with tabs for my friends, find, requests and rewards. Open binds
 * child objects on its first call, then asks the server for the player's friend info. Only a
 * successful reply stores the new transaction serial and nomination key, writes the friend count,
 * selects the first tab, shows the window and sets the request badge. SetTab relies on the tab
 * buttons and the view list sharing one index order, the same order as TAB. Close works like a
 * back button and shuts only the topmost open layer on each call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class rootview_Friends : View
{
	[HideInInspector]
	public	UILabel							m_FriendsRequestCount;
	private	bool							m_Init        = false;
	private	UILabel							m_Title;
	[HideInInspector]
	public	bool							m_Invite      = false;
	[HideInInspector]
	public	DateTime						bTime;
	[HideInInspector]
	public	int								m_Count_Now;
	[HideInInspector]
	public	int								m_Count_Max;

	[HideInInspector]
	public	view_detailfriend				m_Detail;
			/// <summary>
			/// Read again in the response handler, and Close uses it to restart the train animation
			/// after invite mode.
			/// </summary>
			MakeCity_Friend					m_Friend;
			/// <summary>
			/// Filled in Init with one button for each child under the tab bar, in child order.
			/// SetTab indexes m_View with the same index, so there must be no more children than
			/// the four views.
			/// </summary>
			List<UIButton>					m_Tab         = new List<UIButton>();
	[HideInInspector]
	public	List<GameObject>				m_View        = new List<GameObject>();
	[HideInInspector]
	public	int								m_Num         = -1;

	public override void Show(params object[] arg_Params)
	{
		gameObject.SetActive(true);
		// Puts the first tab's title in place before the base show runs.
		m_Title.text = TextConvertor.Load(2700);

		base.Show(arg_Params);
		m_Prefab = true;
	}

	public override void Hide()
	{
		base.Hide();
	}
	
	public enum TAB
	{
		MYFRIEND	=	0,	// 내 친구들
		FIND		=	1,	// 친구 찾기
		REQUEST		=	2,
	}
	
	private void Init()
	{
		m_Title = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[window_header]", "lbl_title").GetComponent<UILabel>();
		GameObject tab = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[window_tab]");

		m_FriendsRequestCount	=	ObjectFinder.Seek	(tab, "view_toggle_request", "toggle_Normal", "new", "txt_value").GetComponent<UILabel>();
		for (int i = 0; i < tab.transform.childCount; i++)
			m_Tab.Add(ObjectFinder.Seek(tab.transform.GetChild(i).gameObject, "toggle_Normal").GetComponent<UIButton>());

		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_myfriend]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_find]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_request]"));
		m_View.Add(ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[view_reward]"));
		
		GameObject m = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]");
		ObjectFinder.Seek(m, "[view_myfriend]").GetComponent<view_myfriend>().Init();
		ObjectFinder.Seek(m, "[view_find]").GetComponent<view_find>().Init();
		ObjectFinder.Seek(m, "[view_request]").GetComponent<view_request>().Init();
		ObjectFinder.Seek(m, "[view_reward]").GetComponent<view_reward>().Init();

		m_Detail = ObjectFinder.Seek(gameObject, "Root", "[view_detailfriend]").GetComponent<view_detailfriend>();

		m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
	}
	
	public void Open()
	{
		// Init would add the same tabs and views to the lists a second time, so it only runs once.
		if (m_Init == false)
		{
			Init();
			m_Init = true;
		}

		VELROVIK.ClientServerPacket.ToServer.FriendUserNowInfoRequest	request = new VELROVIK.ClientServerPacket.ToServer.FriendUserNowInfoRequest();
		// Sends the current serial; the success reply hands back the serial to store for the next
		// request.
		request.TransactionSerial										=	Undisposables.m_NetworkManager.prop_TransactionSerial;

		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FriendUserNowInfoRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse>(request, response_FriendUserNowInfoResponse);
	}

	public	void	Close()
	{
		// TAB has no reward member, so REQUEST + 1 gives index 3, the reward view.
		view_reward	reward	=	m_View[(int)TAB.REQUEST + 1].GetComponent<view_reward>();
		// Each branch that returns closes only that layer and leaves the window open, so repeated
		// back presses close the input popup, then the detail panel, then the window.
		if (reward.m_InputPopup.activeSelf == true)
		{
			reward.CloseInputPopup();
			return;
		}
		else if (m_Detail.gameObject.activeSelf == true)
		{
			m_Detail.CloseFriendDetail();
			return;
		}
		else if (m_Invite == true)
		{
			m_Invite = false;
			m_Friend.m_TrainAni = true;
			ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>().StartTrain();
		}
		Hide();
	}
	
	public void ChangeTab(GameObject tog)
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("2_FXS_ui_click");
		// A toggle name outside these four keeps the previous index, so SetTab reopens the tab
		// already selected.
		if (tog.name == "view_toggle_myfriend")
			m_Num = 0;
		else if (tog.name == "view_toggle_find")
			m_Num = 1;
		else if (tog.name == "view_toggle_request")
			m_Num = 2;
		else if (tog.name == "view_toggle_reward")
			m_Num = 3;

		SetTab(m_Num);
	}
	
	private void SetTab(int num)
	{
		m_Num = num;
		// Resets every tab to dimmed, clickable and unselected, and hides every view, before one
		// tab is selected below.
		for (int i = 0; i < m_Tab.Count; i++)
		{
			m_Tab[i].enabled = true;
			m_View[i].SetActive(false);
			ObjectFinder.Seek(m_Tab[i].gameObject, "fg").SetActive(false);
			ObjectFinder.Seek(m_Tab[i].gameObject, "icon").GetComponent<UISprite>().alpha = 0.5f;
			ObjectFinder.Seek(m_Tab[i].gameObject, "lbl_title").GetComponent<UILabel>().alpha = 0.5f;
		}

		// Each index has its own title text id, 2700 to 2703, and opens its view before the view
		// is activated.
		if (num == 0)
		{
			m_Title.text = TextConvertor.Load(2700);
			m_View[num].GetComponent<view_myfriend>().Open();
		}
		else if (num == 1)
		{
			m_Title.text = TextConvertor.Load(2701);
			m_View[num].GetComponent<view_find>().Open();
		}
		else if (num == 2)
		{
			m_Title.text = TextConvertor.Load(2702);
			m_View[num].GetComponent<view_request>().Open();
		}
		else if (num == 3)
		{
			m_Title.text = TextConvertor.Load(2703);
			m_View[num].GetComponent<view_reward>().Open();
		}
		
		ObjectFinder.Seek(m_Tab[num].gameObject, "fg").SetActive(true);
		// The selected tab's button is disabled so it cannot be pressed again while it is open.
		m_Tab[num].enabled = false;
		m_View[num].SetActive(true);
		ObjectFinder.Seek(m_Tab[num].gameObject, "icon").GetComponent<UISprite>().alpha = 1.0f;
		ObjectFinder.Seek(m_Tab[num].gameObject, "lbl_title").GetComponent<UILabel>().alpha = 1.0f;
	}

	public void SetFriendsCount(TAB tab, int now, int max)
	{
		GameObject	window = ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]");
		string		result = string.Empty;

		switch (tab)
		{
		// Only the my-friends count is also kept in m_Count_Now and m_Count_Max; every tab shows
		// the pair as text, for example 12 and 50 become "12 / 50".
		case TAB.MYFRIEND:
			m_Count_Now = now;
			m_Count_Max = max;
			result		= String.Format("{0} / {1}", now, max);
			ObjectFinder.Seek(window, "[view_myfriend]").GetComponent<view_myfriend>().m_FriendsCount.text = result;
			break;
		case TAB.FIND:
			result		= String.Format("{0} / {1}", now, max);
			ObjectFinder.Seek(window, "[view_find]").GetComponent<view_find>().m_FriendsCount.text = result;
			break;
		case TAB.REQUEST:
			result		= String.Format("{0} / {1}", now, max);
			ObjectFinder.Seek(window, "[view_request]").GetComponent<view_request>().m_FriendsCount.text = result;
			break;
		}
	}

	private void response_FriendUserNowInfoResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse.Result.Success)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;
			UserInfoManager.m_UserNominationKey = packet.Data.NominationKey;
			SetFriendsCount(TAB.MYFRIEND, packet.Data.NowFriendCount, packet.Data.MaxFriendCount);

			// Records when this reply arrived.
			bTime = DateTime.Now;
			SetTab(0);
			Show();

			var			count	=	ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_HopeCount;
			GameObject	go		=	ObjectFinder.Seek(gameObject, "Root", "[view_friendwindow]", "[window_tab]", "view_toggle_request", "toggle_Normal", "new");
			m_FriendsRequestCount.text	=	count.ToString();
			// The badge on the request tab is shown only when the pending count is above zero.
			go.SetActive(count > 0 ? true : false);
		}
		else
		{
			// On failure the window is not shown and only the result name is logged.
			Debug.Log((VELROVIK.ClientServerPacket.ToClient.FriendUserNowInfoResponse.Result)packet.Data.ResultNumber);
		}
	}
}
