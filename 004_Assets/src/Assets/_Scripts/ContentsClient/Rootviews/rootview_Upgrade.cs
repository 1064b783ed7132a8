/*
 * Drives the upgrade view for one house and its assigned mandrake, filling it from local SQLite
 * tables and the House object and talking to the server to accept, cancel and complete house
 * quests. Show runs Init once to cache the child nodes, and LoadRequiredResources (also reached
 * through Refresh) must then run with a house, since most handlers read m_SelectedHouse. Based on
 * eco point requirements, treasure hunting and the quest ready time, the view shows the eco info
 * panel, the treasure view, a wait panel or the quest panel. CalculateReward computes quest
 * rewards locally and the complete request sends them; the response chains reward boxes that end
 * by leveling the house. A gift mode hides one panel behind the gift view and restores it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using ShareLogic.GameLogic;
using UnityEngine;

// 맨드레이크 키우기 UI인 rootview_Upgrade를 제어하는 스크립트
// 하우스 정보와 맨드레이크 정보를 확인하고 갱신하는 역할을 한다.
public class rootview_Upgrade : View
{
	/// <summary>
	/// 초기화 제어 변수.
	/// </summary>
	private bool m_Init = false;
	// 관련 프리팹들을 로드한 하우스
	[HideInInspector]
	public House m_SelectedHouse;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_go_RequestWindows;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_go_WaitInfo;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_go_EcoInfo;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_BtnChange;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private view_Gift m_viewGift;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private Animator m_Animator;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private view_MandTreasuring m_Treasuring;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_Quest;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private view_HouseQuestDetail m_Detail;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private ctl_Window_Request m_Request;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private innerpopup_MandrakeLevelContents m_Contents;
	// 갱신된 맨드레이크 정보로 갱신할 UI 노드
	private GameObject m_BtnIllust;
	/// <summary>
	/// 이 하우스에 배정된 맨드레이크 데스크립션
	/// </summary>
	view_MandrakeDetail.IllustData m_Illustdata = new view_MandrakeDetail.IllustData();
	/// <summary>
	/// These three totals are written only by CalculateReward and sent unchanged by Onclick_Apply,
	/// so they reflect the last calculation rather than the inventory at send time.
	/// </summary>
	private int m_Desirability;
	private int m_Coin;
	private int m_Exp;
	private Vector2 m_ExpEndPos;
	/// <summary>
	/// Saved panel states for gift mode: key 0 holds whether view_quest was active and key 1
	/// whether view_ecoinfo was. OnClick_Balloon records them, and GiftOpen and Finish_GiftAni use
	/// them to choose which panel to hide and restore.
	/// </summary>
	private Dictionary<int, bool> m_Actve = new Dictionary<int, bool>();
	/// <summary>
	/// Set after a successful quest completion and cleared in Hide; while set, DisplayDialogue
	/// narrows wait dialogue to tag 10 and skips ahead m_SelectedDialogIndex rows.
	/// </summary>
	private bool thank;
	/// <summary>
	/// m_GiftBtn means the change button currently offers a gift (set by GiftCheck, cleared by
	/// GiftOpen); m_Gift means the gift view is open, which suppresses requirement refreshes and
	/// the quest panel toggle.
	/// </summary>
	private bool m_GiftBtn = false, m_Gift = false;
	/// <summary>
	/// House level at which the illustration unlocks, read from MandrakeLevelReward, and whether
	/// the house has reached it; OnClick_Illust uses both.
	/// </summary>
	private int illustLevel;
	private bool illust;

	public rootview_Upgrade()
	{
		// do nothing
	}

	/// <summary>
	/// Called only from the first Show. It caches child nodes by path under Root, so these paths
	/// must match the prefab hierarchy, and it registers this view in RootviewDictionary.Upgrade.
	/// </summary>
	private void Init()
	{
		// Unity Object를 검색
		RootviewDictionary.Upgrade = this;
		m_Prefab = true;
		m_Quest = ObjectFinder.Seek(gameObject, "Root", "view_quest");
		m_Detail = ObjectFinder.Seek(gameObject, "Root", "view_quest", "[group_quest]").GetComponent<view_HouseQuestDetail>();
		m_Contents = ObjectFinder.Seek(gameObject, "Root", "innerpopup_MandrakeLevelContents").GetComponent<innerpopup_MandrakeLevelContents>();
		m_go_RequestWindows = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request");
		m_BtnChange = ObjectFinder.Seek(m_go_RequestWindows, "[btn_change_mode]");
		m_go_WaitInfo = ObjectFinder.Seek(gameObject, "Root", "view_waitinfo");
		m_Treasuring = ObjectFinder.Seek(gameObject, "Root", "view_treasuring").GetComponent<view_MandTreasuring>();
		m_go_EcoInfo = ObjectFinder.Seek(gameObject, "Root", "view_ecoinfo");
		m_viewGift = ObjectFinder.Seek(gameObject, "Root", "view_gift").GetComponent<view_Gift>();
		m_BtnIllust = ObjectFinder.Seek(gameObject, "Root", "[btn_illust]");

		m_Animator = gameObject.GetComponent<Animator>();
		m_Request = m_go_RequestWindows.GetComponent<ctl_Window_Request>();
		// 맨드레이크의 대사, 도감 번호, 모델링에 관한 정보, 프로필 등의 여려 자료가 준비된다.
		m_Request.Initialize();
	}
	/// <summary>
	/// 하우스의 맨드리이크 정보를 갱신하여 맨드레이크 키우기 UI 의 정보를 갱신한다.
	/// </summary>
	public void LoadRequiredResources(House arg_House)
	{
		// Gift 버튼을 여기서 확인하자.
		m_SelectedHouse = arg_House;

		// Loads the plant-book row for this house into m_Illustdata, which OnClick_Illust hands to
		// the illustration viewer; only the first row is read.
		SQLiteQuery qr_IllustData = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", "houseid = " + m_SelectedHouse.m_Info.HouseId);
		qr_IllustData.Step();

		m_Illustdata.Artist = qr_IllustData.GetString("artist");
		m_Illustdata.HouseId = qr_IllustData.GetInteger("houseid");
		m_Illustdata.MandId = qr_IllustData.GetInteger("mandrakeid");
		m_Illustdata.MandName = qr_IllustData.GetString("mand_name");
		m_Illustdata.MandTitle = qr_IllustData.GetString("mand_title");
		m_Illustdata.Stand_Cutin = qr_IllustData.GetString("stand_cutin");
		m_Illustdata.Stand_Illust = qr_IllustData.GetString("stand_illust");

		qr_IllustData.Release();
		Debug.Log("finished setting m_Illustdata");

		// While the gift view is open, GiftCheck is skipped so the button keeps the heart icon
		// that GiftOpen set.
		if (m_Gift == false)
		{
			GiftCheck();
		}

		// 퀘스트 버튼을 비활성화
		MapManager.EnableQuestButton(false, true);
		MandrakeManager.SetActiveQuestIcon(false);
		// AniClip 레이어 정리
		GameObject l_House = m_SelectedHouse.gameObject;
		GameObject l_AR = ObjectFinder.Seek(l_House, "AniClip");
		// Raises the house's AniClip renderer to a fixed high sorting order so it draws above the
		// map while the view is open; Hide puts back a depth-based order.
		l_AR.GetComponent<Renderer>().sortingOrder = 24500;
		// 가상 UI 를 전환하고
		VirtualUI.SetUpgradeVUI(true);
		// 기본 UI를 키운다.
		m_go_RequestWindows.SetActive(true);
		// Initialize must run before the next-level block, which reads m_NextLevel from
		// m_Contents.
		m_Contents.Initialize(m_SelectedHouse.m_Info);
		//다음 레벨 레벨들에 추가하는 부분

		if (m_Contents.m_NextLevel > 0)
		{
			// A positive m_NextLevel shows the progress node, e.g. 3 gives "Lv.3"; zero or less
			// shows the complete node instead.
			ObjectFinder.Seek(gameObject, "Root", "view_nextlevel", "progress").SetActive(true);
			ObjectFinder.Seek(gameObject, "Root", "view_nextlevel", "complete").SetActive(false);
			ObjectFinder.Seek(gameObject, "Root", "view_nextlevel", "progress", "lbl_level_value").GetComponent<UILabel>().text = string.Format("Lv.{0}", m_Contents.m_NextLevel);
		}
		else
		{
			ObjectFinder.Seek(gameObject, "Root", "view_nextlevel", "progress").SetActive(false);
			ObjectFinder.Seek(gameObject, "Root", "view_nextlevel", "complete").SetActive(true);
		}

		// May be null; every use below checks it before reading treasure fields.
		MandrakeInfo l_MandInfo = MandrakeManager.GetMandrakeInfoByMandrakeId(m_SelectedHouse.MandrakeID);
		// 에코 포인트 정보 세팅
		if (!SetEcopointInfo())
		{
			// SetEcopointInfo returned false, so some enabled eco requirement is unmet: only the
			// eco info panel is shown, and the portrait is blacked out with its comment hidden.
			m_go_EcoInfo.SetActive(true);
			m_Request.SetPortraitColor(Color.black);
			m_Request.SetCommentActive(false);
			m_Treasuring.gameObject.SetActive(false);
			m_Quest.SetActive(false);
			m_go_WaitInfo.SetActive(false);
		}
		else
		{
			// 에코 포인트를 소비할 필요가 없으면 보물찾기는 i 조건 검사 후 표시여부를 결정한다.
			m_go_EcoInfo.SetActive(false);
			// Treasure hunting swaps the request window for the treasure view and also keeps the
			// wait and quest panels hidden and requirements untouched.
			bool l_if = l_MandInfo != null && l_MandInfo.m_TreasureHunting;

			//퀘스트 비활성 버튼과 보물찾기 버튼을 연동
			if (l_MandInfo != null)
				m_Treasuring.SetMandTreasure(l_MandInfo.m_TreasureInfo);
			m_Treasuring.gameObject.SetActive(l_if);
			m_Request.gameObject.SetActive(!l_if);


			m_Request.SetPortraitColor(Color.white);
			m_Request.SetCommentActive(true);
			// 대기 시간을 체크해 퀘스트 진행이 가능한지 아닌지를 검사한다.
			if (arg_House.m_Info.m_QuestReadyTime > DateTime.Now)
			{
				// The quest is still cooling down: show the countdown panel and current dialogue
				// instead of the quest.
				m_go_WaitInfo.SetActive(!l_if);
				m_Quest.SetActive(false);
				m_go_WaitInfo.GetComponent<view_QuestWaitInfo>().Show(arg_House);
				DisplayDialogue();
			}
			else
			{
				// 퀘스트를 진행할 수 있다면 퀘스트 UI 를 띄워준다.
				m_go_WaitInfo.SetActive(false);
				//  하우스의 정보에 설정된 퀘스트 플래그를 확인하여 이를 보여줄지 결정한다.
				if (m_SelectedHouse.m_RequirementMustRefresh)
				{
					// Stale requirements keep the quest panel hidden until
					// response_HouseQuestAcceptResponse shows it after the server replies.
					m_Quest.SetActive(false);
				}
				else if (m_Gift == false) //* 플래그에 따라서 선물 중일때는 b_if, 혹은 선물 끝날때 활성[선물창에서 플래그 변경 후 다시 true 시켜줘야한다.]
				{
					// In gift mode the quest panel is left as GiftOpen set it; Finish_GiftAni
					// restores it later.
					m_Quest.SetActive(!l_if);
				}

				// 퀘스트 요구사항을 갱신한다.
				if (!l_if)
					SetRequirement();
			}
		}

		// Title, stars and desirability gauge are filled whichever branch above ran.
		SetHouseLevelInfo();

		// Clearing the portrait first means a house with no Mandrakes row shows no portrait left
		// from another house.
		m_Request.SetPortraitTexture(null);
		// The subquery finds the mandrake assigned to the house; illustid is the path ReadIllust
		// loads into the portrait texture.
		SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid = (select mandrakeid from houses where uid = {0})", m_SelectedHouse.m_Info.HouseId), false, new string[] { "name", "illustid" });
		if (qr_HouseSet.Step())
		{
			string l_Path = qr_HouseSet.GetString("illustid");
			UITexture l_Profile = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request", "portrait").GetComponent<UITexture>();
			Undisposables.m_ResourcePool.ReadIllust(l_Path, l_Profile);
			m_Request.SetCharacterName(qr_HouseSet.GetString("name"));
		}
		qr_HouseSet.Release();

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MandrakeLevelReward", string.Format("uid = {0}", arg_House.m_Info.HouseId), false, new string[] { "illust_level" });
		query.Step();
		illustLevel = query.GetInteger("illust_level");
		Debug.Log(illustLevel);
		// With house level 4 and illust_level 5, illust is false and the illustration button
		// background is grayed.
		if (arg_House.m_Info.Level >= illustLevel)
			illust = true;
		else
			illust = false;

		ObjectFinder.Seek(m_BtnIllust, "img_bg").GetComponent<UISprite>().GrayScale(!illust);

		query.Release();
	}

	/// <summary>
	/// 새로고침 시 호출되는 함수
	/// </summary>
	public override void Refresh()
	{
		// UI가 표시하는 정보가 순수하게 로컬 DB만 참조하므로 이를 갱신하면 된다.
		LoadRequiredResources(m_SelectedHouse);
	}

	public void Reload()
	{
		// Nothing to refresh when no house is selected or the quest is still cooling down; only
		// the quest panel is hidden.
		if (m_SelectedHouse == null || m_SelectedHouse.m_Info.m_QuestReadyTime > DateTime.Now)
		{
			if (m_Quest != null)
			{
				m_Quest.SetActive(false);
			}
			return;
		}

		// The ready time has passed, so the countdown panel is closed before requirements refresh.
		if (m_go_WaitInfo != null)
		{
			m_go_WaitInfo.GetComponent<view_QuestWaitInfo>().Close();
		}

		if (m_Gift == false)
		{
			SetRequirement();
		}

		GiftCheck();
	}

	/// <summary>
	/// Shows the change button only if some inventory consumable has a non-null enable_mand_id and
	/// a reward_1 containing "HouseExp". The scan stops at the first match, and each query is
	/// released on both paths. With no match the button stays hidden, but m_GiftBtn is not cleared
	/// here.
	/// </summary>
	private void GiftCheck()
	{
		m_BtnChange.SetActive(false);
		for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
		{
			SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", InventoryManager.m_list_Consumable[i].Id));
			query.Step();
			if (query.IsNULL("enable_mand_id") == false)
			{
				if (query.GetString("reward_1").Contains("HouseExp"))
				{
					ObjectFinder.Seek(m_BtnChange, "img_icon").GetComponent<UISprite>().spriteName = "icon_gift";
					m_GiftBtn = true;
					m_BtnChange.SetActive(true);
					query.Release();
					break;
				}
			}

			query.Release();
		}
	}

	// 선물버튼을 눌렀을 때 호출
	#region 선물!
	public void OnClick_Balloon()
	{
		// With a gift on offer, records which of view_quest and view_ecoinfo were active before
		// opening the gift view; otherwise the button closes the gift view.
		if (m_GiftBtn)
		{
			GameObject go_Root = ObjectFinder.Seek(gameObject, "Root");
			m_Actve.Clear();
			m_Actve.Add(0, ObjectFinder.Seek(go_Root, "view_quest").activeSelf);
			m_Actve.Add(1, ObjectFinder.Seek(go_Root, "view_ecoinfo").activeSelf);
			GiftOpen();
		}
		else
		{
			GiftClose();
		}
	}

	/// <summary>
	/// Enters gift mode. It clears m_GiftBtn so the next balloon click closes, hides the recorded
	/// panel, fills the gift view with the house and consumable list, and switches the button icon
	/// to a heart.
	/// </summary>
	public void GiftOpen()
	{
		m_Gift = true;
		m_GiftBtn = false;
		GameObject go_Root = ObjectFinder.Seek(gameObject, "Root");
		string go_obj = "view_quest";
		// The loop only changes the result when key 1 is true, so an empty m_Actve falls back to
		// view_quest.
		for (int i = 0; i < m_Actve.Count; i++)
		{
			if (m_Actve[i] && i != 0)
			{
				go_obj = "view_ecoinfo";
			}
		}
		ObjectFinder.Seek(go_Root, go_obj).SetActive(false);
		m_viewGift.Active_Filter("filter_1");
		m_viewGift.SettingData(m_SelectedHouse, InventoryManager.m_list_Consumable);
		ObjectFinder.Seek(m_BtnChange, "img_icon").GetComponent<UISprite>().spriteName = "icon_heart";
		m_viewGift.Open();
		// View_Gift에서 플레그를 보고 True 조건 적용
	}

	public void GiftClose()
	{
		// Re-checks the gift button, then restores the hidden panel through Finish_GiftAni.
		GiftCheck();
		Finish_GiftAni();
	}

	// 선물 Ani가 끝나고 호출
	public void Finish_GiftAni()
	{
		// Picks the same panel GiftOpen hid from the same m_Actve entries; m_Gift is cleared
		// before Reload so that Reload refreshes quest requirements.
		GameObject go_Root = ObjectFinder.Seek(gameObject, "Root");
		string go_obj = "view_quest";
		for (int i = 0; i < m_Actve.Count; i++)
		{
			if (m_Actve[i] && i != 0)
			{
				go_obj = "view_ecoinfo";
			}
		}
		m_Gift = false;
		ObjectFinder.Seek(go_Root, go_obj).SetActive(true);
		m_viewGift.gameObject.SetActive(false);
		
		Reload();
	}
	#endregion 선물!

	/// <summary>
	/// UI 를 띄울 때 호출되는 함수
	/// </summary>
	/// <param name="arg_Params">넘기는 인자 군</param>
	public override void Show(params object[] arg_Params)
	{
		// Init runs only on the first Show; LoadRequiredResources is not called here and must
		// follow with a house.
		base.Show(arg_Params);
		if (m_Init == false)
		{
			m_Init = true;
			Init();
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 숨길 때 호출되는 함수
	/// </summary>
	public override void Hide()
	{
		Debug.Log("Hide");
		// Leaves gift mode first so the hidden panel is restored before the view closes.
		if (m_Gift)
		{
			GiftClose();
		}

		// Clears the thank-you state so the next opening shows ordinary dialogue.
		thank = false;

		// 바운더리 관련 조정.
		Vector3 pos = m_SelectedHouse.gameObject.transform.position;
		Collider2D col = ObjectFinder.Seek(m_SelectedHouse.gameObject, "LandCollider").GetComponent<BoxCollider2D>();
		GameObject ar = ObjectFinder.Seek(m_SelectedHouse.gameObject, "AniClip");
		// Depth order is the collider's y plus three quarters of its y offset, truncated, negated,
		// times 10, plus 4500. With y 100 and offset 20 that is 115, giving -1150 + 4500 = 3350,
		// so lower houses get higher orders.
		ar.GetComponent<Renderer>().sortingOrder = -(int)(col.transform.position.y + col.offset.y * 0.75f) * 10 + 4500;

		// 객체로 돌아온다.
		VirtualUI.SetUpgradeVUI(false);
		// 기다림 버튼 끄기
		if (m_go_WaitInfo.activeSelf)
		{
			m_go_WaitInfo.GetComponent<view_QuestWaitInfo>().Close();
		}

		// 퀘스트 버튼을 활성화
		MapManager.EnableQuestButton(true, true);

		m_Contents.Onclick_Close();

		MandrakeManager.SetActiveQuestIcon(true);

		// base.Hide runs last, after house and map state are restored.
		base.Hide();
	}

	// 퀘스트 요구사항을 갱신한다.
	public void SetRequirement()
	{
		MandrakeInfo l_MandInfo = MandrakeManager.GetMandrakeInfoByMandrakeId(m_SelectedHouse.MandrakeID);
		bool l_if = l_MandInfo != null && l_MandInfo.m_TreasureHunting;
		// Does nothing while the mandrake is treasure hunting.
		if (l_if) return;

		if (m_SelectedHouse.m_RequirementMustRefresh)
		{
			//단, 퀘스트가 없는 맨드레이크도 존재할 수 있으며, 최초 하우스 배정이 되었더라도 신규 하우스 이므로 미리 생성 
			//시간이 지난 하우스라면 해당 어심스턴트가 요구하는 퀘스트의 재료(중간 퀘스트이므로 조리하기 쉽다던가, 쉽게 구할 수 있다던가...등)를 인벤토리 오브젝트 형태로 서버로부터 획득한다.
			bool statechk;
			// Requirements are stale, so the server is asked for a new quest; the request carries
			// the current transaction serial, which only a successful response replaces.
			HouseQuestAcceptRequest l_Request = new HouseQuestAcceptRequest();
			l_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			l_Request.HouseId = m_SelectedHouse.m_Info.HouseId;
			l_Request.HouseMapStorageSlotKey = m_SelectedHouse.m_Info.m_MapStorageSlotKey;
			//정상적으로 요청했다면 서버로부터 요구 목록을 조회한다.
			statechk = Undisposables.m_NetworkManager.Send<HouseQuestAcceptRequest, HouseQuestAcceptResponse>(l_Request, response_HouseQuestAcceptResponse);
			// True means a reply is pending, so the scene is blocked; every branch of
			// response_HouseQuestAcceptResponse unblocks it.
			if (statechk)
			{
				// 이제 서버로부터 응답을 받는 상태. 메시지 차단
				LoadingIndicator.BlockScene();
			}
			else
			{
				// The send failed: the message is shown and the whole view is hidden.
				MessageBoxManager.ShowSimpleCheckBox("요청에 실패했습니다. 다시 시도해 주세요.");
				Hide();
			}
		}
		else
		{// 퀘스트에 대한 최대 보상 치와 완료하지 못 했을 때 손해를 보는 최대 치를 하우스에 맞게 갱신한다.
		 //결과적으로 요구사항 목록은 변하지 않았으므로 보상치 최대값 갱신
			CalculateReward();
			// Requirements are still valid, so only rewards and dialogue are recomputed from the
			// stored list.
			DisplayDialogue();
		}
	}
	/// <summary>
	/// 넘기는 데이터 처리 제어부
	/// </summary>
	public void response_HouseQuestAcceptResponse(BinaryPacket<HouseQuestAcceptResponse> packet)
	{
		// On result 0 the serial, refresh flag, conditions and tag are stored before
		// CalculateReward and DisplayDialogue, since both read them; DisplayDialogue picks
		// "active" dialogue only once the flag is false.
		if (packet.Data.ResultNumber == 0)
		{
			m_Quest.SetActive(true);
			//네트워크 응답이 성공적이었음을 확인했으므로 직렬화 번호 갱신 및 요구 목록 표시
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_SelectedHouse.m_RequirementMustRefresh = false;
			m_SelectedHouse.m_QuestRequirements = packet.Data.HouseQuestCondition;
			m_SelectedHouse.SetTag(packet.Data.QuestConditionTag);
			
			CalculateReward();
			DisplayDialogue();
			LoadingIndicator.UnblockScene();
		}
		else if (packet.Data.ResultNumber == 5953)
		{
			// This result code is handled like a send failure: message, then Hide. Other non-zero
			// codes only log the result name.
			LoadingIndicator.UnblockScene();
			MessageBoxManager.ShowSimpleCheckBox("요청에 실패했습니다. 다시 시도해 주세요.");
			Hide();
		}
		else
		{
			LoadingIndicator.UnblockScene();
			Debug.Log("HouseQuestAcceptResponse " + (HouseQuestAcceptResponse.Result)packet.Data.ResultNumber);
		}
	}

	// 보상치를 갱신한다.
	private void CalculateReward()
	{
		// Totals restart at zero each call; with no requirements they stay zero and the materials
		// count as enough.
		m_Desirability = 0;
		m_Coin = 0;
		m_Exp = 0;

		// 공식 해당 하우스 갱신 간격을 구한다.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_SelectedHouse.m_Info.HouseId), false, new string[] { "house_quest_interval", "desirability_reward_factor" });
		query.Step();

		// The house's quest interval text is converted to seconds and feeds every reward formula
		// below.
		int l_Second = TimeToString.StringToSec(query.GetString("house_quest_interval"));
		// InvariantCulture parses the factor with a dot separator regardless of device locale, so
		// "1.5" reads as 1.5.
		double l_Factor = double.Parse(query.GetString("desirability_reward_factor"), System.Globalization.CultureInfo.InvariantCulture);

		query.Release();

		// 인벤토리에 재료가 해당 퀘스트를 수행하기에 충분한지 여부를 검사한다.
		bool l_IfEnough = true;
		for (int i = 0; i < m_SelectedHouse.m_QuestRequirements.Count; i++)
		{
			// Slot keys are refreshed only up to the first short requirement because the loop
			// breaks there; Onclick_Apply refreshes all of them again before sending.
			m_SelectedHouse.m_QuestRequirements[i].StorageSlotKey = InventoryManager.GetStorageSlotKey(m_SelectedHouse.m_QuestRequirements[i].Id);
			// 재료가 부족한 경우
			if (InventoryManager.GetResourceAmount(m_SelectedHouse.m_QuestRequirements[i].Id) < m_SelectedHouse.m_QuestRequirements[i].Count)
			{
				// One short material marks the whole quest as not doable.
				l_IfEnough = false;
				break;
			}
		}

		// 퀘스트 수행에 필요한 목록에 대한 하우스 갱신 시간과 악센트(서버로부터 받은 요구 사항 배율)을 곱해 보상치를 획득
		for (int i = 0; i < m_SelectedHouse.m_QuestRequirements.Count; i++)
		{
			// Each requirement adds its share from its Resources row and count, combined with
			// interval and factor by GeneralLogic; house experience also uses the exp column, with
			// the desire rate.
			int l_id = m_SelectedHouse.m_QuestRequirements[i].Id;
			query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid={0}", l_id), false, new string[] { "coin", "exp" });
			query.Step();
			int l_Count = m_SelectedHouse.m_QuestRequirements[i].Count;
			m_Exp += GeneralLogic.CalculateHouseQuestResourceItemRewardCharacterExp(query.GetInteger("exp"), l_Count, l_Second, GameSettings.desirability_quest_exp_value_per_second, l_Factor);
			m_Coin += GeneralLogic.CalculateHouseQuestResourceItemRewardCoin(query.GetInteger("coin"), l_Count, l_Second, GameSettings.desirability_quest_coin_value_per_second, l_Factor);
			m_Desirability += GeneralLogic.CalculateHouseQuestResourceItemRewardHouseExp(query.GetInteger("exp"), l_Count, l_Second, GameSettings.desirability_quest_desire_value_per_second, l_Factor);
			query.Release();
		}

		// 퀘스트 상세 설보에 요구사항 목록과 재료 정보, 보상치 전달
		m_Detail.SetUserItem(m_SelectedHouse.m_QuestRequirements);
		m_Detail.SetResourcEnough(l_IfEnough);
		// "#,##0" groups thousands and drops decimals, e.g. 12345 shows as "12,345".
		if (m_SelectedHouse.m_Info.m_IsMaxLevel == false)
		{
			m_Detail.SetReward(m_Coin.ToString("#,##0"), m_Desirability.ToString("#,##0"), m_Exp.ToString("#,##0"));
		}
		m_Detail.SetReward(m_Coin.ToString("#,##0"), m_Desirability.ToString("#,##0"), m_Exp.ToString("#,##0"));
	}

	// 맨드레이크의 상태에 따라 준비되있는 대사 중 하나가 출력된다.
	public void DisplayDialogue()
	{
		//하우스 업그레이드 중 대사 12시간 마다 줘야하니 퀘스트 준비 중인지 일반 활성상태 대사인지 구분해야한다. - 직업군 여부는 하우스에서 대입할거임
		SQLiteQuery l_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DesirabilityDialogs", 
															string.Format("mandrakeid = (select mandrakeid from houses where uid = {0}) and type = '{1}' {2} ",
																			m_SelectedHouse.m_Info.HouseId,
																				(m_SelectedHouse.m_RequirementMustRefresh ? "wait" : "active"),
																					(m_SelectedHouse.m_RequirementMustRefresh ? (thank ?"and tag = 10" : string.Empty) : "and tag = " + m_SelectedHouse.m_SelectedTag)), false, new string[] { "text" });
		// Picks "wait" dialogue while requirements must refresh (narrowed to tag 10 when thank is
		// set), otherwise "active" dialogue for the house's selected tag. The first row is used
		// unless thank is set; then it advances m_SelectedDialogIndex more rows, so index 2 shows
		// the third row.
		l_Query.Step();
		if (thank)
		{
			for (int i = 0; i < m_SelectedHouse.m_SelectedDialogIndex; i++)
			{
				l_Query.Step();
			}
		}

		m_Request.SetComment(l_Query.GetString("text"));
		l_Query.Release();
	}

	/// <summary>
	/// 에코 포인트 정보 세팅 함수 
	/// </summary>
	/// <returns><c>true</c>, if ecopoint info was set, <c>false</c> otherwise.</returns>
	private bool SetEcopointInfo()
	{
		// Starts true and turns false when any enabled eco requirement is unmet; with none enabled
		// it stays true.
		bool l_Result = true;
		// 현 맨드레이크가 활성화에 필요한 에코 포인트의 종류와 량을 데이터베이스로부터 읽어온다.
		SQLiteQuery l_qr_HouseSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_SelectedHouse.m_Info.HouseId), false,
			new string[] { "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point" });
		// The delegate reads the Houses row through l_qr_HouseSet; column eco_n feeds slot
		// list_(n-1).
		QueryBuilder.ConvinientBlock(l_qr_HouseSet,
			delegate ()
			{
				{
					//에코 포인트 요구량이 0 ~ 2이며 1개 이상의 조건을 충족하지 못 하면 에코 포인트 UI 를 표시하게 되므로 이 정보를 기반으로 갱신한다.
					GameObject l_Top = ObjectFinder.Seek(gameObject, "Root", "view_ecoinfo", "[list]");
					int l_Count = 0;
					view_HouseEcoPoint l_view_EcoPoint;
					for (int j = 0; j < 4; j++)
					{
						l_view_EcoPoint = ObjectFinder.Seek(l_Top, "list_" + j).GetComponent<view_HouseEcoPoint>();
						int l_uid = l_qr_HouseSet.GetInteger(string.Format("eco_{0}_type", j + 1));
						int l_Point = l_qr_HouseSet.GetInteger(string.Format("eco_{0}_point", j + 1));
						// A slot is shown only if its type is non-zero and the Eco table has an
						// enabled row for it.
						SQLiteQuery l_qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", l_uid), false, new string[] { "name" });
						bool l_Active = false;
						if (l_qr.Step())
						{
							l_Active = true;
						}
						l_qr.Release();

						l_view_EcoPoint.gameObject.SetActive(l_uid != 0 && l_Active);
						if (l_uid != 0 && l_Active)
						{
							++l_Count;
							l_view_EcoPoint.SetUid(l_uid);
							// The label reads owned/required, e.g. "30/50"; 30 below 50 marks the
							// slot unmet and the method returns false.
							l_view_EcoPoint.SetText(string.Format("{0}/{1}", EcoPointManager.GetEcoPointByUid(l_uid).m_Amount, l_Point));
							bool l_if = EcoPointManager.GetEcoPointByUid(l_uid).m_Amount >= l_Point;
							l_view_EcoPoint.SetActive(l_if);
							if (l_if == false) l_Result = false;
						}
					}
					// Centers the visible slots: l_pos is -150 + 50*(4-count) and slot j sits at
					// l_pos + 100j. With two shown, l_pos is -50, so list_0 and list_1 land at -50
					// and 50. All four slots are positioned by index, shown or not.
					float l_pos = -150 + (50 * (4 - l_Count));
					for (int j = 0; j < 4; j++)
					{
						l_view_EcoPoint = ObjectFinder.Seek(l_Top, "list_" + j).GetComponent<view_HouseEcoPoint>();
						l_view_EcoPoint.transform.localPosition = new Vector3(l_pos + (100 * j), 0, 0);
					}
				}
			});

		return l_Result;
	}

	/// <summary>
	/// Fills the title with mandrake and house names, class icon, grade stars and the desirability
	/// gauge toward the next level; if the joined Houses/Mandrakes row is missing, only an error
	/// box is shown.
	/// </summary>
	private void SetHouseLevelInfo()
	{
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses a, Mandrakes b", string.Format("a.uid={0} and a.mandrakeid = b.uid", m_SelectedHouse.m_Info.HouseId), false, new string[] { "a.name housename, b.name mandrakename" });
		if (query.Step())
		{
			ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_Normal_Mandrake").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2909), query.GetString("mandrakename"));
			ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_Normal_House").GetComponent<UILabel>().text = string.Format("LV.{0} {1}", m_SelectedHouse.m_Info.Level, query.GetString("housename"));
			m_Detail.SetName(query.GetString("mandrakename"));

			GameObject l_go_Rank = ObjectFinder.Seek(gameObject, "Root", "view_Title", "[group_rank]");
			GameObject l_go_Class = ObjectFinder.Seek(gameObject, "Root", "view_Title", "[group_class]");

			SQLiteQuery l_QR_Info = dbwrapper_House.GetQR_HouseInfo(m_SelectedHouse.m_Info.HouseId, "mandrake_grade", "mandrake_class");
			l_QR_Info.Step();
			int l_Class = l_QR_Info.GetInteger("mandrake_class");
			// Class 1 gets the n icon and any other class the r icon; stars use one sprite for
			// class 2 and another for every other class.
			ObjectFinder.Seek(l_go_Class, "img_icon").GetComponent<UISprite>().spriteName = l_Class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
			int l_Star = l_QR_Info.GetInteger("mandrake_grade");
			l_QR_Info.Release();
			// Stars are centered in 14-unit steps from -28 + 7*(5-stars): three stars sit at -14,
			// 0, 14 and five span -28 to 28. Children past the grade are hidden.
			int l_pos = -28 + (7 * (5 - l_Star));
			for (int i = 0; i < 5; i++)
			{
				l_go_Rank.transform.GetChild(i).gameObject.SetActive(i < l_Star);
				l_go_Rank.transform.GetChild(i).localPosition = new Vector2(l_pos + (14 * i), 0);
				l_go_Rank.transform.GetChild(i).GetComponent<UISprite>().spriteName = l_Class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
			}
			// Looks up the desirability required for the next level in the house's level group.
			SQLiteQuery l_QR_LevelGroup = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables",
				string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level = {1}", m_SelectedHouse.m_Info.HouseId, m_SelectedHouse.m_Info.Level + 1), false, new string[] { "required_desirability" });
			float l_LevelRate = 0.0f;
			string l_Text = string.Empty;
			if (l_QR_LevelGroup.Step())
			{
				// The gauge is current over required: 300 of 1200 gives 0.25. The NGUI color
				// markup grays the "/ required" part of the text.
				l_LevelRate = (float)m_SelectedHouse.m_Info.m_Desirability / (float)l_QR_LevelGroup.GetInteger("required_desirability");
				l_Text = string.Format("{0} [7b7b7b]/ {1}[-]", m_SelectedHouse.m_Info.m_Desirability, l_QR_LevelGroup.GetInteger("required_desirability"));
				l_QR_LevelGroup.Release();
			}
			else
			{
				// No next-level row means the house is at its top level: the gauge is full and the
				// text shows the current level's requirement.
				l_QR_LevelGroup.Release();
				l_QR_LevelGroup = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables",
					string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level = {1}", m_SelectedHouse.m_Info.HouseId, m_SelectedHouse.m_Info.Level), false, new string[] { "required_desirability" });
				l_QR_LevelGroup.Step();
				l_LevelRate = 1.0f;
				l_Text = string.Format("{0} [7b7b7b]/ {1}[-]", m_SelectedHouse.m_Info.m_Desirability, l_QR_LevelGroup.GetInteger("required_desirability"));
				l_QR_LevelGroup.Release();
			}
			ObjectFinder.Seek(gameObject, "Root", "view_Title", "gauge_Fill").GetComponent<UIProgressBar>().value = l_LevelRate;
			ObjectFinder.Seek(gameObject, "Root", "view_Title", "[group_love_value]", "lbl_value").GetComponent<UILabel>().text = l_Text;

			query.Release();
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox("맨드레이크 정보를 찾을 수 없습니다. UID : " + m_SelectedHouse.m_Info.HouseId);
		}
	}
    #region 진행
    /// <summary>
    /// Opens the illustration only once the house level has reached illustLevel; otherwise a
    /// message formatted with illustLevel is shown.
    /// </summary>
    public void OnClick_Illust()
    {
		//일러스트 리스트 표시
		if (illust)
		{
			GameObject go_WindowControl = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/view_CutinDetail"));
			// The window is parented under the "rootview_Upgrade(Clone)" instance below the UI
			// object. Root and the user info view are then hidden, and CloseIllust, passed as the
			// close callback, shows them again.
			go_WindowControl.transform.parent = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Upgrade(Clone)").transform;
			ObjectFinder.Seek(gameObject, "Root").SetActive(false);
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").SetActive(false);
			go_WindowControl.GetComponent<view_IllustDetail>().OpenIllust(m_Illustdata, CloseIllust);
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox(string.Format(TextConvertor.Load(1812), illustLevel));
		}
	}
	private void CloseIllust()
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").SetActive(true);
		ObjectFinder.Seek(gameObject, "Root").SetActive(true);
	}

	#endregion 진행

	/// <summary>
	/// Confirms before cancelling the quest: the first delegate sends the cancel with the current
	/// serial, and the second is empty.
	/// </summary>
	public void OnClick_ResetRequest()
	{
		List<mbox_Window_Confirm.OnEndDelegate> l_Delegate = new List<mbox_Window_Confirm.OnEndDelegate>();
		l_Delegate.Add(delegate ()
		{
			HouseQuestCancelRequest l_Request = new HouseQuestCancelRequest();
			l_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			l_Request.HouseId = m_SelectedHouse.m_Info.HouseId;
			l_Request.HouseMapStorageSlotKey = m_SelectedHouse.m_Info.m_MapStorageSlotKey;
			Undisposables.m_NetworkManager.Send<HouseQuestCancelRequest, HouseQuestCancelResponse>(l_Request, response_HouseQuestCancelResponse);
		});
		l_Delegate.Add(delegate ()
		{
		});

		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(2115), l_Delegate);
	}

	public void response_HouseQuestCancelResponse(BinaryPacket<HouseQuestCancelResponse> packet)
	{
		// On success the serial advances, the ready time becomes now plus the server's wait, and
		// the house is marked for a fresh quest before Refresh redraws; with a positive wait the
		// redraw shows the countdown panel. Failures only log.
		if (packet.Data.ResultNumber == 0)
		{
			//네트워크 작업이 성공적일 때만 트랜젝션 번호 갱신
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// 퀘스트 대기 시간을 네트워크로 부터 받은 대기시간만큼 설정해준다.
			m_SelectedHouse.m_Info.m_QuestReadyTime = DateTime.Now.Add(packet.Data.NextQuestAcquireLeftTime);
			m_SelectedHouse.m_RequirementMustRefresh = true;
			m_SelectedHouse.ResetQuest();
			Refresh();
		}
		else
		{
			Debug.Log("HouseQuestCancelResponse " + (HouseQuestCancelResponse.Result)packet.Data.ResultNumber);
		}
	}

	public void OnClick_ImmediateRequest()
	{
		// Hands off to the wait panel; nothing here changes this view's state.
		m_go_WaitInfo.GetComponent<view_QuestWaitInfo>().ImmediateQuest();
	}

	public void Onclick_Apply()
	{
		// Slot keys are refreshed for every requirement, then the last computed totals are sent as
		// amounts to acquire, with the requirement list as the items consumed.
		RefreshQuestRequirements();
		HouseQuestCompleteRequest l_Request = new HouseQuestCompleteRequest();

		l_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		l_Request.HouseId = m_SelectedHouse.m_Info.HouseId;
		l_Request.HouseMapStorageSlotKey = m_SelectedHouse.m_Info.m_MapStorageSlotKey;
		l_Request.AcquireCharacterExp = m_Exp;
		l_Request.AcquireCoin = m_Coin;
		l_Request.AcquireHouseExp = m_Desirability;
		l_Request.UseConditionResourceItems = m_SelectedHouse.m_QuestRequirements;

		Undisposables.m_NetworkManager.Send<HouseQuestCompleteRequest, HouseQuestCompleteResponse>(l_Request, response_HouseQuestCompleteResponse);
	}

	public void response_HouseQuestCompleteResponse(BinaryPacket<HouseQuestCompleteResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// thank makes later wait dialogue come from the thank-you rows; the new serial is
			// stored before other state changes.
			thank = true;
			//네트워크 작업이 완료 되었으므로 직렬화 번호를 갱신해준다.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// 1=> 성공적인 퀘스트 수행. 사운드를 재생.
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("9_FXS_ui_coin");

			// 보상치를 갱신해준다.
			InventoryManager.AddItem(packet.Data.UserCharcaterIncreaseExp);
			// Character experience and this house's experience are applied through the inventory
			// manager.
			InventoryManager.AddItem(packet.Data.UserHouseIncreaseExp, m_SelectedHouse);

			// 통화형 아이템을 검사하여 어떤 통화인지 검사한 후 이를 분류한다.
			if (packet.Data.AcquiredCurrency.CostType == CostTypes.CASH)
			{
				// The acquired currency is added to cash or coin by cost type; other types are not
				// added here.
				UserInfoManager.prop_Cash += packet.Data.AcquiredCurrency.Cost;
			}

			if (packet.Data.AcquiredCurrency.CostType == CostTypes.COIN)
			{
				UserInfoManager.prop_Coin += packet.Data.AcquiredCurrency.Cost;
			}

			// 하우스 서버가 부여한 갱신 시간을 받는다.
			m_SelectedHouse.m_Info.m_QuestReadyTime = DateTime.Now.Add(packet.Data.NextQuestAcquireLeftTime);
			// The house enters its wait period and is marked so the next quest must be fetched
			// from the server.
			m_SelectedHouse.m_RequirementMustRefresh = true;
			m_SelectedHouse.WaitForQuest();

			// 소비한 재료에 대한 갱신을 맞추어준다.
			foreach (UserItem l_temp in packet.Data.UsedConditionResourceItems)
			{
				// Each consumed material is removed by id and count, refreshing user info after
				// each item.
				InventoryManager.UseResource(l_temp.Id, l_temp.Count);
				Debug.Log("HouseQuestCompleteResponse :: " + l_temp.Id + " >> " + l_temp.Count);
				UserInfoManager.Refresh();
			}

			// A house level-up takes precedence and runs the reward box chain, starting with the
			// item box when a reward type is set. The chain ends in House.LevelUp plus the user
			// level-up if that also changed; the character-only branch below runs only when the
			// house did not level.
			if (packet.Data.UserHouseIncreaseExp.IsChangedLevel == true)
			{
				GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("8_FXS_ui_levelup");
				model_NormalQuest.RefreshQuest(true);
				MandTalkManager.Refresh();
				if (packet.Data.UserHouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot.RewardType != 0)
				{
					ShowRewardItem(packet);
				}
				else
				{
					ShowRewardCurrency(packet);
				}
			}
			else if (packet.Data.UserCharcaterIncreaseExp.IsChangedLevel == true)
			{
				UserInfoManager.LevelUp();
				model_NormalQuest.RefreshQuest(true);
				MandTalkManager.Refresh();
			}
			else
			{
				// Neither leveled, so only here is the view redrawn directly.
				Refresh();
			}
			UserInfoManager.Refresh();
			// Coin and exp effects start 50 units above the house.
			VFXManager.PlayCollectCoin(m_SelectedHouse.transform.position + new Vector3(0, 50));
			VFXManager.PlayCollectExp(m_SelectedHouse.transform.position + new Vector3(0, 50));

			VFXManager.PlayFXUI(VFXType.DESIRE_COMPLETE, Vector2.zero);
		}
		else
		{
			Debug.Log("HouseQuestCompleteResponse " + (HouseQuestCompleteResponse.Result)packet.Data.ResultNumber);
		}
	}

	#region Item Touch
	public void Onpress_Item(GameObject arg_Obj)
	{
		// The requirement index follows the first underscore in the object name: "item_2" opens
		// details for m_QuestRequirements[2]. A name without an underscore or with no number there
		// throws.
		int l_Index = int.Parse(arg_Obj.name.Split('_')[1]);
		// innerpopup_ResourceDetail 를 열어준다.
		ObjectFinder.Seek(gameObject, "Root", "innerpopup_ResourceDetail").GetComponent<innerpopup_ResourceDetail>().Initialize(m_SelectedHouse.m_QuestRequirements[l_Index].Id);
	}

	public void Onrelease_Item(GameObject arg_Obj)
	{
		// innerpopup_ResourceDetail 내릴 때는 원점을 찍어줘서 화면 밖으로 내보낸다.
		ObjectFinder.Seek(gameObject, "Root", "innerpopup_ResourceDetail").GetComponent<innerpopup_ResourceDetail>().Hide();
	}
	#endregion
	/// <summary>
	/// 호감도 팝업 레벨 관련 버튼 눌렀을 때
	/// </summary>
    public void Onclick_Level()
    {
        ObjectFinder.Seek(gameObject,"Root", "innerpopup_MandrakeLevelContents").GetComponent<innerpopup_MandrakeLevelContents>().Show();
    }
	/// <summary>
	/// 변하는 퀘스트 필요량에 따른 InventoryManager.GetStorageSlotKey(인벤토리에 있는 물건 슬롯 ID) 와 m_SelectedHouse.m_QuestRequirements[i].StorageSlotKey
	/// (이 하우스에 배당된 물건  슬롯?) 가 다를 때 Refresh 하여 인벤토리 상황에 맞게 갱신
	/// </summary>
	private void RefreshQuestRequirements()
	{
		// Gives every item the slot key the inventory currently holds for its id, ahead of the
		// complete request.
		foreach (UserItem l_Item in m_SelectedHouse.m_QuestRequirements)
		{
			l_Item.StorageSlotKey = InventoryManager.GetStorageSlotKey(l_Item.Id);
		}
	}

	/// <summary>
	/// Shows the house level-up item reward; closing the box continues with ShowRewardCurrency for
	/// the same packet.
	/// </summary>
	public void ShowRewardItem(BinaryPacket<HouseQuestCompleteResponse> packet)
	{
		ESCWindowCloser.Clear();

		UserRewardSlot l_Reward = packet.Data.UserHouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot;
		Debug.Log(string.Format("{0} {1} {2}", l_Reward.RewardType, l_Reward.ItemId, l_Reward.ItemCount));
		mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
		l_Box.SetReward(l_Reward.RewardType, l_Reward.ItemId, l_Reward.ItemCount);
		l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
		l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));
		l_Box.SetDelegate(
			delegate ()
			{
				ShowRewardCurrency(packet);
			});
	}

	/// <summary>
	/// Same box sequence for a consumable house-exp response, read from HouseIncreaseExp.
	/// </summary>
	public void ShowRewardItem(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
	{
		ESCWindowCloser.Clear();
		UserRewardSlot l_Reward = packet.Data.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot;
		Debug.Log(string.Format("{0} {1} {2}", l_Reward.RewardType, l_Reward.ItemId, l_Reward.ItemCount));
		mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
		l_Box.SetReward(l_Reward.RewardType, l_Reward.ItemId, l_Reward.ItemCount);
		l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
		l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));

		l_Box.SetDelegate(
			delegate ()
			{
				ShowRewardCurrency(packet);
			});
	}


	/// <summary>
	/// A coin box appears if coin was earned, and closing it leads to the cash box or, without
	/// cash, levels the house. With neither coin nor cash the house levels at once. The user
	/// level-up is applied wherever the chain ends.
	/// </summary>
	public void ShowRewardCurrency(BinaryPacket<HouseQuestCompleteResponse> packet)
	{
		if (packet.Data.UserHouseIncreaseExp.AcquireCoin > 0)
		{
			ESCWindowCloser.Clear();
			mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
			// Currency item 1 carries the coin amount; ShowRewardCash uses 2 for the cash amount.
			l_Box.SetReward(RewardTypes.CURRENCY, 1, packet.Data.UserHouseIncreaseExp.AcquireCoin);
			l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
			l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));
			l_Box.SetDelegate(
				delegate ()
				{
					if (packet.Data.UserHouseIncreaseExp.AcquireCash > 0)
					{
						ShowRewardCash(packet);
					}
					else
					{
						m_SelectedHouse.LevelUp();

						if (packet.Data.UserCharcaterIncreaseExp.IsChangedLevel == true)
						{
							UserInfoManager.LevelUp();
						}
					}

				});
		}
		else if (packet.Data.UserHouseIncreaseExp.AcquireCash > 0)
		{
			ESCWindowCloser.Clear();
			ShowRewardCash(packet);
		}
		else
		{
			// 보상이 없어도 레벨 업은 한다
			m_SelectedHouse.LevelUp();

			if (packet.Data.UserCharcaterIncreaseExp.IsChangedLevel == true)
			{
				UserInfoManager.LevelUp();
			}
		}
	}

	/// <summary>
	/// Same chain for the consumable response, but it never applies a user level-up.
	/// </summary>
	public void ShowRewardCurrency(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
	{
		if (packet.Data.HouseIncreaseExp.AcquireCoin > 0)
		{
			ESCWindowCloser.Clear();
			mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
			l_Box.SetReward(RewardTypes.CURRENCY, 1, packet.Data.HouseIncreaseExp.AcquireCoin);
			l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
			l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));
			l_Box.SetDelegate(
				delegate ()
				{
					if (packet.Data.HouseIncreaseExp.AcquireCash > 0)
					{
						ShowRewardCash(packet);
					}
					else
					{
						m_SelectedHouse.LevelUp();
					}
				});
		}
		else if (packet.Data.HouseIncreaseExp.AcquireCash > 0)
		{
			ESCWindowCloser.Clear();
			ShowRewardCash(packet);
		}
		else
		{
			// 보상이 없어도 레벨 업은 한다
			m_SelectedHouse.LevelUp();
		}
	}

	/// <summary>
	/// Last step: closing the cash box levels the house and, if the character also leveled, the
	/// user.
	/// </summary>
	private void ShowRewardCash(BinaryPacket<HouseQuestCompleteResponse> packet)
	{
		mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
		l_Box.SetReward(RewardTypes.CURRENCY, 2, packet.Data.UserHouseIncreaseExp.AcquireCash);
		l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
		l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));
		l_Box.SetDelegate(
			delegate ()
			{
				m_SelectedHouse.LevelUp();
				if (packet.Data.UserCharcaterIncreaseExp.IsChangedLevel == true)
				{
					UserInfoManager.LevelUp();
				}
			});
	}

	/// <summary>
	/// Cash step for the consumable response; closing it only levels the house.
	/// </summary>
	private void ShowRewardCash(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
	{
		mbox_Reward l_Box = MessageBoxManager.ShowRewardBox();
		l_Box.SetReward(RewardTypes.CURRENCY, 2, packet.Data.HouseIncreaseExp.AcquireCash);
		l_Box.SetTitle(string.Format(TextConvertor.Load(26), m_SelectedHouse.m_Info.Level), dbwrapper_House.GetHouseName(m_SelectedHouse.m_Info.HouseId), true);
		l_Box.SetContents(TextConvertor.Load(2105), TextConvertor.Load(27));
		l_Box.SetDelegate(
			delegate ()
			{
				m_SelectedHouse.LevelUp();
			});
	}
}
