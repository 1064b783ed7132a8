/*
 * Drives the tavern building that hosts treasure expeditions. Initialize keeps an Executor and
 * chains two server requests: the treasure event list, then the running-treasure list. The second
 * handler rebuilds TreasureManager from every uid in the local Treasures table, adding event state
 * and running data, and only then calls m_Executor.ExecuteNext, so either failed request stops the
 * chain at an error box. A tap claims a finished upgrade, or pans the camera to the building and
 * opens the treasure rootview. Setting prop_UpgradeEndTime schedules the completion button on the
 * shared Timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;

// 선술집 (보물 탐험 건물). Viewport/Objects/Buildings/Tavern
public class Tavern : MonoBehaviour
{
	public TreasureInfo m_SelectAfterShow;		// 창을 열고 바로 보여줄 보물섬
	/// <summary>
	/// Counts treasures that appeared in the server's running list during the last rebuild.
	/// </summary>
	public int m_Complete_TreasureCount;		// 파견 중이거나 보상을 받지 않은 사제단 수

	private Executor m_Executor;
	private int m_Level;
	private bool m_Upgrading;
	private DateTime m_UpgradeEndTime;
	/// <summary>
	/// Filled by the first response and read by the second handler; a null list is replaced by an
	/// empty one so Find works.
	/// </summary>
	private List<UserTreasureEventState> m_EventStateList;

	public int prop_Level
	{
		get { return m_Level; }
		set
		{
			m_Level = value;
			// Level 0 plays the "building" animation; any other level plays "normal".
			ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = m_Level == 0 ? "building" : "normal";
		}
	}

	public bool prop_Upgrading
	{
		get { return m_Upgrading; }
		set { m_Upgrading = value; }
	}

	public DateTime prop_UpgradeEndTime
	{
		get { return m_UpgradeEndTime; }
		set
		{
			m_UpgradeEndTime = value;

			// The setter reads m_Upgrading, so set prop_Upgrading first. A future end time
			// schedules the button, for example 90.4 s ahead rounds to a 90 s wait under the
			// "OnComplete_Upgrade_Treasure" key. Otherwise the button simply mirrors the upgrading
			// flag, which covers an upgrade that is already due.
			if (value > DateTime.Now && m_Upgrading)
			{
				int second = Mathf.RoundToInt((float)(m_UpgradeEndTime - DateTime.Now).TotalSeconds);
				ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("OnComplete_Upgrade_Treasure", second, () => {
					ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
				});
			}
			else
			{
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(m_Upgrading);
			}
		}
	}

	//! 보물 이벤트와 탐험 중인 보물섬을 받아 TreasureManager 를 채운다.
	public void Initialize(Executor arg_Executor)
	{
		m_Executor = arg_Executor;

		TreasureEventListRequest request = new TreasureEventListRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<TreasureEventListRequest, TreasureEventListResponse>(request, response_TreasureEventListResponse);
	}

	public void response_TreasureEventListResponse(BinaryPacket<TreasureEventListResponse> packet)
	{
		Debug.Log("* TreasureEventListResponse : " + packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == 0)
		{
			m_EventStateList = packet.Data.TreasureEventStateList ?? new List<UserTreasureEventState>();

			UserGameDataTreasureRunningListRequest request = new UserGameDataTreasureRunningListRequest();
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			Undisposables.m_NetworkManager.Send<UserGameDataTreasureRunningListRequest, UserGameDataTreasureRunningListResponse>(request, response_UserGameDataTreasureRunningListResponse);
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (16)");
		}
	}

	public void response_UserGameDataTreasureRunningListResponse(BinaryPacket<UserGameDataTreasureRunningListResponse> packet)
	{
		Debug.Log("* UserGameDataTreasureRunningListResponse : " + packet.Data.ResultNumber);

		if (packet.Data.ResultNumber != 0)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (16)");
			return;
		}

		// A null running list becomes empty, so every treasure is added as not running.
		List<UserRunningTreasure> runningList = packet.Data.RunningTreasureList ?? new List<UserRunningTreasure>();

		// The manager is re-initialized and the running count reset before any treasure is added.
		TreasureManager.Initialize();
		m_Complete_TreasureCount = 0;

		List<int> uidList = new List<int>();
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Empty, false, "uid");
		while (qr.Step())
			uidList.Add(qr.GetInteger("uid"));
		qr.Release();
		// Sorted so TreasureManager receives treasures in ascending uid order whatever the table's
		// row order.
		uidList.Sort();

		foreach (int uid in uidList)
		{
			TreasureInfo info = new TreasureInfo();
			info.SetBaseInfo(uid);

			UserTreasureEventState eventState = m_EventStateList.Find(x => x.TreasureUid == uid);
			if (eventState != null)
				info.SetEventState(eventState);
			// Re-evaluated after the event state is applied, because SetBaseInfo already ran
			// Refresh with unlimited repeats.
			info.Refresh();

			UserRunningTreasure running = runningList.Find(x => x.TreasureUid == uid);
			if (running != null)
			{
				// Running treasures switch to EXPLORING here; Refresh leaves that state alone from
				// then on.
				SetRunning(info, running);
				m_Complete_TreasureCount++;
			}

			TreasureManager.Add(info);
		}

		// Advances the executor only after every treasure is in TreasureManager.
		m_Executor.ExecuteNext();
	}

	// 서버의 탐험 중 정보로 보물섬을 탐험 상태로 만든다.
	private void SetRunning(TreasureInfo arg_Info, UserRunningTreasure arg_Running)
	{
		// Rebuilds the party from house ids. A house whose mandrake is not in MandrakeManager gets
		// a new MandrakeInfo made from the id.
		arg_Info.m_MandArray.Clear();
		foreach (int houseId in arg_Running.TreasureHouseIdList)
		{
			int mandId = MandrakeManager.GetMandrakeIdByHouseId(houseId);
			MandrakeInfo mand = MandrakeManager.GetMandrakeInfoByMandrakeId(mandId);
			arg_Info.m_MandArray.Add(mand != null ? mand : new MandrakeInfo(mandId));
		}

		// The server sends remaining time, so the end time is set relative to the local clock.
		arg_Info.m_ExploreEndTime = DateTime.Now.Add(arg_Running.CompleteLeftTime);

		List<TreasureEventInfo> list_Event = new List<TreasureEventInfo>();
		for (int i = 0; i < arg_Running.TreasureCheckPointList.Count; ++i)
		{
			UserRunningTreasure.UserTreasureCheckPoint item = arg_Running.TreasureCheckPointList[i];

			TreasureEventInfo event_Item = new TreasureEventInfo();
			// The first checkpoint is START, the last is COMPLETE and the rest are EVENT. With 3
			// checkpoints this gives START, EVENT, COMPLETE; a single checkpoint is START because
			// index 0 is tested first.
			event_Item.m_Type = i == 0 ? TreasureEventInfo.PointType.START : i == arg_Running.TreasureCheckPointList.Count - 1 ? TreasureEventInfo.PointType.COMPLETE : TreasureEventInfo.PointType.EVENT;
			event_Item.m_EventId = arg_Running.TreasureCheckPointGroupId;
			event_Item.m_EventSubId = item.TreasureCheckPointSubId;
			event_Item.m_ItemType = item.TreasureRewardSlot.RewardType;
			event_Item.m_ItemCount = item.TreasureRewardSlot.ItemCount;
			event_Item.m_ItemUid = item.TreasureRewardSlot.ItemId;
			event_Item.m_SlotKey = item.TreasureRewardSlot.StorageSlotKey;
			list_Event.Add(event_Item);
		}
		arg_Info.m_list_EventResult = list_Event;

		// SetDialogue needs the party and checkpoints filled first. StartExplore sets EXPLORING,
		// which becomes COMPLETED below when no time remains.
		arg_Info.SetDialogue();
		arg_Info.StartExplore();

		if (arg_Running.CompleteLeftTime <= TimeSpan.Zero)
			arg_Info.SetState(TreasureState.COMPLETED);
	}

	public void Onclick_MainCollider()
	{
		// Taps are ignored in a friend's town.
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
			return;

		if (m_Upgrading && m_UpgradeEndTime <= DateTime.Now)
		{
			Onclick_UpgradeComplete();
			return;
		}

		GameObject Cam = GameObject.Find("cam_Main");
		// Pan duration is distance × 0.001 s; for example, 500 units takes 0.5 s. The camera stops
		// 90 units above the building.
		float dist = Vector2.Distance(Cam.transform.position, gameObject.transform.position) * 0.001f;
		iTween.MoveTo(Cam, iTween.Hash("x", transform.position.x, "y", transform.position.y + 90f, "time", dist, "oncompletetarget", gameObject, "oncomplete", "OnComplete_CamFocus"));
		// Turned on for the pan and turned off in OnComplete_CamFocus before the window opens.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
	}

	public void OnComplete_CamFocus()
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		Onclick_Immediate();
	}

	// 카메라 이동 없이 보물 창을 연다.
	public void Onclick_Immediate()
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Rootviews/rootview_Treasure"));
		obj.transform.SetParent(ObjectFinder.Seek(GameObject.Find("UI")).transform);
		obj.GetComponent<rootview_Treasure>().Show();
	}

	public void Onclick_UpgradeComplete()
	{
		TreasureHallUpgradeCompleteRequest request = new TreasureHallUpgradeCompleteRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<TreasureHallUpgradeCompleteRequest, TreasureHallUpgradeCompleteResponse>(request, response_TreasureHallUpgradeCompleteResponse);
		Debug.Log("* TreasureHallUpgradeCompleteRequest sent *");
	}

	public void response_TreasureHallUpgradeCompleteResponse(BinaryPacket<TreasureHallUpgradeCompleteResponse> packet)
	{
		Debug.Log("* TreasureHallUpgradeCompleteResponse : " + packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == 0)
		{
			// Stores the serial from the response for later requests.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			m_Upgrading = false;
			// Goes through the property so the animation switches with the new level.
			prop_Level = packet.Data.TreasureHall.Level;
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);

			model_NormalQuest.RefreshQuest(true);
			MandTalkManager.Refresh();
		}
		else
		{
			Debug.Log("TreasureHallUpgradeCompleteResponse " + packet.Data.ResultNumber);
		}
	}
}
