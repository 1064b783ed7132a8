/*
 * A factory building placed on the town map. It keeps the factory's data and child objects, and
 * hands per-frame updates and input to the behaviour object of its current state. Initialize sets
 * up a newly placed factory in SEARCHING_GROUND, while Load applies server data and moves to
 * GROWING_UP or NORMAL. Build-now, production and collection each send a request, and the local
 * state changes only in the success branch of the matching response. Update moves finished queue
 * items into the uncollected list, each as a Product object shown on the building.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using ShareLogic.GameLogic;

// 맵 위의 공장 (Prefabs/Seed_Factory). 상태별 동작은 bh_Factory 계열이 맡는다.
public class Factory : MonoBehaviour
{
	/// <summary>
	/// Awake creates an empty one, and Load replaces it with the server's object.
	/// </summary>
	[HideInInspector] public FactoryInfo m_Info;
	[HideInInspector] public DateTime m_BuildCompleteTime;
	/// <summary>
	/// GrowUp sets it to 0; Load of a finished factory and a successful build-now set it to 3.
	/// </summary>
	[HideInInspector] public int m_GrowingStep;

	[HideInInspector] public GameObject m_go_Handler;
	[HideInInspector] public GameObject m_go_RegionChecker;
	[HideInInspector] public GameObject m_go_MainCollider;
	[HideInInspector] public GameObject m_go_MainCollider_colorized;
	[HideInInspector] public GameObject m_go_PathCollider;
	[HideInInspector] public GameObject m_go_LandCollider;
	[HideInInspector] public GameObject m_go_AniClip;
	[HideInInspector] public GameObject m_btn_Quest;
	[HideInInspector] public GameObject view_BuildInfo;
	[HideInInspector] public GameObject mBox_BuildNow;

	[HideInInspector] public Side m_Side;
	[HideInInspector] public Side m_SideBeforeChanged;
	[HideInInspector] public Vector2 m_OriginPos;

	/// <summary>
	/// ChangeState sets this and m_CurrentState together, so the two stay in step.
	/// </summary>
	public bh_Factory m_CurrentBehavior;
	public HouseState m_CurrentState;

	// 생산 대기열 (0번이 생산 중), 생산이 끝나고 아직 수거하지 않은 자원 (Product)
	public List<FactoryItemInfo> uidList = new List<FactoryItemInfo>();
	/// <summary>
	/// Kept in completion order. Its count plus uidList's count is held to m_Info.m_QueueSize by
	/// AddQueueItem.
	/// </summary>
	public List<GameObject> unCollectedItems = new List<GameObject>();

	// 대기열 확장 비용 (ctl_ProduceQueue 가 채움)
	public int expansionCost;
	public CostType expansionCostType;

	public rootview_Factory m_Rootview_Factory;

	private Dictionary<HouseState, bh_Factory> m_dic_States;
	private int m_SizeX;
	private int m_SizeY;
	private int m_BuildNowCost;
	/// <summary>
	/// Filled by GetBuildTime and used by SetRemainTimeText to price build-now.
	/// </summary>
	private TimeSpan m_TimePerCash;
	private ctl_Tag m_TagTime;
	/// <summary>
	/// Parent of the Product objects made by OnComplete_Produce.
	/// </summary>
	private GameObject m_Products;

	/// <summary>
	/// Each child is found by name, breadth first, among all descendants. view_BuildInfo must
	/// contain tag_Time, because GetComponent is called on the result without a check.
	/// </summary>
	private void Awake()
	{
		m_Info = new FactoryInfo();

		m_go_Handler = ObjectFinder.Seek(this.gameObject, "Handler");
		m_go_RegionChecker = ObjectFinder.Seek(this.gameObject, "RegionChecker");
		m_go_LandCollider = ObjectFinder.Seek(this.gameObject, "LandCollider");
		m_go_AniClip = ObjectFinder.Seek(this.gameObject, "AniClip");
		// MainCollider is searched under AniClip only, while the other objects are searched under
		// the whole building.
		m_go_MainCollider = ObjectFinder.Seek(m_go_AniClip, "MainCollider");
		m_go_MainCollider_colorized = ObjectFinder.Seek(this.gameObject, "MainCollider_colorized");
		m_go_PathCollider = ObjectFinder.Seek(this.gameObject, "PathCollider");
		m_btn_Quest = ObjectFinder.Seek(this.gameObject, "btn_Quest");
		view_BuildInfo = ObjectFinder.Seek(this.gameObject, "view_BuildInfo");
		m_TagTime = ObjectFinder.Seek(view_BuildInfo, "tag_Time").GetComponent<ctl_Tag>();
		m_Products = ObjectFinder.Seek(this.gameObject, "Products");

		if (m_btn_Quest != null)
			m_btn_Quest.SetActive(false);

		// Only these three states exist. ChangeState with any other HouseState throws
		// KeyNotFoundException from the dictionary indexer.
		m_dic_States = new Dictionary<HouseState, bh_Factory>();
		m_dic_States.Add(HouseState.SEARCHING_GROUND, new bh_factory_SearchingGround(this.gameObject));
		m_dic_States.Add(HouseState.GROWING_UP, new bh_factory_GrowingUp(this.gameObject));
		m_dic_States.Add(HouseState.NORMAL, new bh_factory_Normal(this.gameObject));
	}

	private void Update()
	{
		// Only the head of the queue is tested here; ProduceComplete then moves every due item
		// from the front.
		if (m_CurrentBehavior != null)
			m_CurrentBehavior.Update();

		// 생산 중인 자원의 완료
		if (uidList.Count > 0 && uidList[0].m_CompleteTime <= DateTime.Now)
			ProduceComplete();
	}

	// 설치할 공장 : 상점 / 인벤토리 / 서버의 건설 중 공장
	public void Initialize(int arg_UID, bool isUpgrade = false)
	{
		// The state is set before the uid, so the search behaviour is active from the first frame.
		ChangeState(HouseState.SEARCHING_GROUND);

		m_Info.m_UID = arg_UID;

		// The build end is now plus buildtime; it is 0 seconds when the Factories row is missing.
		m_BuildCompleteTime = DateTime.Now.AddSeconds(GetBuildTime());
		SetSize();
		// Snaps the new building onto the tile under its current position.
		Reposition();
	}

	// 서버의 공장 정보로 설치된 공장을 맞춘다.
	public void Load(FactoryInfo arg_Info, bool arg_IsBuildState)
	{
		m_Info = arg_Info;
		// The return value is dropped; the call fills m_TimePerCash for the build-now price.
		GetBuildTime();

		m_go_Handler.SetActive(false);
		m_go_RegionChecker.SetActive(false);
		// Load does not set m_BuildCompleteTime, so the panel shows only when an earlier
		// Initialize left a future time. The default DateTime lies in the past.
		view_BuildInfo.SetActive(m_BuildCompleteTime > DateTime.Now);

		SortBuilding();

		if (arg_IsBuildState)
		{
			// A building under construction restarts growing from step 0.
			GrowUp();
		}
		else
		{
			m_GrowingStep = 3;
			ChangeState(HouseState.NORMAL);
		}
	}

	public int GetBuildTime()
	{
		// Reads both time columns in one query and gives 0 when no row matches.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", m_Info.m_UID), false, new string[] { "buildtime", "build_now_time_per_cash" });
		int time = 0;

		if (qr.Step())
		{
			// Example: buildtime "01:30:00" gives 5400 seconds.
			time = TimeToString.StringToSec(qr.GetString("buildtime"));
			m_TimePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(qr.GetString("build_now_time_per_cash")));
		}
		qr.Release();

		return time;
	}

	public void ChangeState(HouseState arg_State)
	{
		m_CurrentBehavior = m_dic_States[arg_State];
		m_CurrentState = arg_State;
	}

	public void GrowUp()
	{
		m_GrowingStep = 0;
		// The build panel stays hidden while the map editor is open.
		view_BuildInfo.SetActive(!SystemStatus.IsEditMode());
		ChangeState(HouseState.GROWING_UP);
	}

	// 공장 애니메이션을 완성된 모습으로 바꾼다.
	public void ChangeHouse()
	{
		SkeletonAnimation sa = m_go_AniClip.GetComponent<SkeletonAnimation>();
		// Loads the skeleton data fac_<uid>_SkeletonData from factories.unity3d. The delegate then
		// loops the "normal" animation and shows AniClip.
		Undisposables.m_ResourcePool.SetDataAsset(sa, "factories.unity3d", string.Format("fac_{0}_SkeletonData", m_Info.m_UID),
			delegate()
			{
				sa.loop = true;
				sa.AnimationName = "normal";
				m_go_AniClip.SetActive(true);
			}
		);
	}

	public void SetRemainTimeText()
	{
		// A time already passed shows 00:00:00, because SecToString clamps negatives to 0.
		m_TagTime.SetText(TimeToString.SecToString((int)(m_BuildCompleteTime - DateTime.Now).TotalSeconds));

		double diffSecond = (m_BuildCompleteTime - DateTime.Now).TotalSeconds;
		// The price is stored so that OnClick_BuildNow charges the amount the label shows.
		m_BuildNowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(diffSecond, m_TimePerCash);
		ObjectFinder.Seek(view_BuildInfo, "tbtn_BuildNow", "lbl_Text").GetComponent<UILabel>().text = m_BuildNowCost.ToString();
	}

	// 건설 즉시 완료 (캐쉬)
	public void OnClick_BuildNow()
	{
		if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_BuildNowCost))
			return;

		List<mbox_Window_Confirm.OnEndDelegate> list_OnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();
		// The first callback sends the request with the current cash, coin and price; the second
		// does nothing.
		list_OnEnd.Add(delegate
		{
			FactoryBuildCompleteWithCashRequest request = new FactoryBuildCompleteWithCashRequest();
			// Every request carries the serial stored from the last successful response.
			request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.CurrentCash = UserInfoManager.prop_Cash;
			request.CurrentCoin = UserInfoManager.prop_Coin;
			request.FactoryId = m_Info.m_UID;
			request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
			request.UseCost = new UserCost(CostTypes.CASH, m_BuildNowCost);
			Undisposables.m_NetworkManager.Send<FactoryBuildCompleteWithCashRequest, FactoryBuildCompleteWithCashResponse>(request, response_FactoryBuildCompleteWithCashResponse);
			Debug.Log("* FactoryBuildCompleteWithCashRequest sent *");
		});
		list_OnEnd.Add(delegate { });
		mBox_BuildNow = MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), m_BuildNowCost, list_OnEnd);
	}

	public void response_FactoryBuildCompleteWithCashResponse(BinaryPacket<FactoryBuildCompleteWithCashResponse> packet)
	{
		Debug.Log("* FactoryBuildCompleteWithCashResponse : " + packet.Data.ResultNumber);

		// ResultNumber 0 is the only success case; anything else is logged and changes nothing.
		if (packet.Data.ResultNumber == 0)
		{
			// Stores the serial the server returned so that the next request carries it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Only the currency whose type the server returned is updated.
			if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			UserInfoManager.Refresh();

			// Ends construction locally: completion becomes now, the step becomes 3, the panels
			// are hidden, the finished art is shown and the state becomes NORMAL.
			m_BuildCompleteTime = DateTime.Now;
			m_GrowingStep = 3;
			m_btn_Quest.SetActive(false);
			view_BuildInfo.SetActive(false);

			ChangeHouse();
			ChangeState(HouseState.NORMAL);

			LevelupContentsManager.FactoryBuildComplete(packet.Data.FactoryId);
			model_NormalQuest.RefreshQuest(true);
			MandTalkManager.Refresh();
		}
		else
		{
			Debug.Log("FactoryBuildCompleteWithCashResponse " + packet.Data.ResultNumber);
		}
	}

	#region 생산

	// 서버에 등록되어 있던 생산 대기열 항목
	public void AddProducingQueueItem(UserFactoryMakeItem arg_Item)
	{
		// A server item completes at now plus the time left that the server reports.
		uidList.Add(new FactoryItemInfo(arg_Item.MakeResourceItemId, DateTime.Now.Add(arg_Item.CompleteLeftTime)));
	}

	// 생산 등록 : 대기열이 가득 차면 확장을 권한다.
	public void AddQueueItem(int arg_Uid)
	{
		// -1 is ignored and sends nothing.
		if (arg_Uid == -1)
			return;

		// Producing and uncollected items share the slots. With m_QueueSize 4, three queued items
		// and one uncollected, nothing is sent; the open factory window offers an expansion
		// instead.
		if (uidList.Count + unCollectedItems.Count >= m_Info.m_QueueSize)
		{
			if (m_Rootview_Factory != null)
				ObjectFinder.Seek(m_Rootview_Factory.gameObject, "Root", "view_product_queue").GetComponent<ctl_ProduceQueue>().Onclick_ExpandSlot(false);
			return;
		}

		List<UserItem> useList = new List<UserItem>();
		// The resources consumed by the product are read from its FactoryResources row.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid={0}", arg_Uid), false, "*");
		if (qr.Step())
		{
			int rescount = qr.GetInteger("rescount");
			for (int i = 0; i < rescount; i++)
			{
				// The columns are numbered from 1: rescount 2 reads resource_1_uid/amount and
				// resource_2_uid/amount.
				int resUid = qr.GetInteger(string.Format("resource_{0}_uid", i + 1));
				int resAmount = qr.GetInteger(string.Format("resource_{0}_amount", i + 1));
				useList.Add(new UserItem(InventoryManager.GetStorageSlotKey(resUid), resUid, resAmount));
			}
		}
		qr.Release();

		FactoryMakeItemRegistRequest request = new FactoryMakeItemRegistRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryId = m_Info.m_UID;
		request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
		request.MakeResourceItemId = arg_Uid;
		request.UseResourceItemList = useList;
		// uidList is left unchanged until the response confirms the registration.
		Undisposables.m_NetworkManager.Send<FactoryMakeItemRegistRequest, FactoryMakeItemRegistResponse>(request, response_FactoryMakeItemRegistResponse);
		Debug.Log("* FactoryMakeItemRegistRequest sent *");
	}

	public void response_FactoryMakeItemRegistResponse(BinaryPacket<FactoryMakeItemRegistResponse> packet)
	{
		Debug.Log("* FactoryMakeItemRegistResponse : " + packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			if (packet.Data.ChangedResourceItemList != null)
			{
				// The inventory takes the counts the server returned for the consumed resources.
				foreach (UserItem item in packet.Data.ChangedResourceItemList)
					InventoryManager.SetResource(item.Id, item.Count, item.StorageSlotKey);
			}

			// 앞 항목이 끝난 뒤부터 생산 시간 (FactoryResources.producetime)
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid={0}", packet.Data.MakeResourceItemId), false, "producetime");
			qr.Step();
			// producetime is a time string turned into seconds.
			int produceTime = TimeToString.StringToSec(qr.GetString("producetime"));
			qr.Release();

			// A new item starts when the last queued one ends. If the last ends in 120 s and
			// producetime is "0:03:00", the new one ends in 300 s; an empty queue starts now.
			DateTime startTime = uidList.Count > 0 ? uidList[uidList.Count - 1].m_CompleteTime : DateTime.Now;
			uidList.Add(new FactoryItemInfo(packet.Data.MakeResourceItemId, startTime.AddSeconds(produceTime)));

			// The open factory window mirrors the new queue entry.
			if (m_Rootview_Factory != null)
				m_Rootview_Factory.AddQueueItem(packet.Data.MakeResourceItemId);
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox(string.Format("[ERROR]\n {0}", "FactoryMakeItemRegistResponse\n " + packet.Data.ResultNumber));
		}
	}

	// 시간이 다 된 항목을 수거 대기로 옮긴다.
	public void ProduceComplete()
	{
		// Several items can be due at once; each one becomes a Product and is then removed from
		// the head.
		while (uidList.Count > 0 && uidList[0].m_CompleteTime <= DateTime.Now)
		{
			OnComplete_Produce(uidList[0].m_Uid);
			uidList.RemoveAt(0);
		}

		// The window is told only when it is open and something is waiting for collection.
		if (m_Rootview_Factory != null && m_Rootview_Factory.gameObject.activeSelf && unCollectedItems.Count > 0)
			m_Rootview_Factory.CompleteItem();
	}

	// 생산된 자원을 공장 위에 올린다 (Prefabs/Product).
	public void OnComplete_Produce(int arg_Uid)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Product"));
		go.transform.SetParent(m_Products.transform);
		go.transform.localScale = Vector3.one;
		// Each product sits 40 units right of the previous one; the third uncollected item goes to
		// x = 80.
		go.transform.localPosition = new Vector3(40f * unCollectedItems.Count, 0f);
		go.name = arg_Uid.ToString();

		Product product = go.GetComponent<Product>();
		// The product holds a reference back to this factory.
		product.MotherFactory = this;
		product.SetUid(arg_Uid);

		unCollectedItems.Add(go);
	}

	// 생산된 자원 하나를 창고로 가져온다.
	public void CollectProduct()
	{
		// With nothing waiting, no request is sent.
		if (unCollectedItems.Count == 0)
			return;

		// Collection takes the front item, the one the response removes.
		int uid = unCollectedItems[0].GetComponent<Product>().m_Uid;

		FactoryMakeItemAcquireRequest request = new FactoryMakeItemAcquireRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.FactoryId = m_Info.m_UID;
		request.FactoryMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
		// One unit is collected, using the inventory's storage slot key for that uid.
		request.AcquireResourceItem = new UserItem(InventoryManager.GetStorageSlotKey(uid), uid, 1);
		Undisposables.m_NetworkManager.Send<FactoryMakeItemAcquireRequest, FactoryMakeItemAcquireResponse>(request, response_FactoryMakeItemAcquireResponse);
		Debug.Log("* FactoryMakeItemAcquireRequest sent *");
	}

	public void response_FactoryMakeItemAcquireResponse(BinaryPacket<FactoryMakeItemAcquireResponse> packet)
	{
		Debug.Log("* FactoryMakeItemAcquireResponse : " + packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			UserItem changed = packet.Data.ChangedResourceItem;
			// The inventory count is set to the server's value, not incremented.
			InventoryManager.SetResource(changed.Id, changed.Count, changed.StorageSlotKey);

			if (unCollectedItems.Count > 0)
			{
				// Removes and collects the front product, then lays out the rest again from x = 0;
				// items at 40 and 80 move to 0 and 40.
				GameObject go = unCollectedItems[0];
				unCollectedItems.RemoveAt(0);
				go.GetComponent<Product>().Collect();

				for (int i = 0; i < unCollectedItems.Count; i++)
					unCollectedItems[i].transform.localPosition = new Vector3(40f * i, 0f);
			}

			// The open window is updated to match the list.
			if (m_Rootview_Factory != null && m_Rootview_Factory.gameObject.activeSelf)
				m_Rootview_Factory.CollectItem();

			model_NormalQuest.RefreshQuest(true);
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox(string.Format("[ERROR]\n {0}", "FactoryMakeItemAcquireResponse\n " + packet.Data.ResultNumber));
		}
	}

	#endregion

	#region 맵

	/// <summary>
	/// Lower buildings draw in front. With y = -120.4 and a collider offset.y of 50, the value is
	/// (int)(-82.9) = -82, negated and times 10 gives 820, so sortingOrder is 5320.
	/// </summary>
	public void SortBuilding()
	{
		Collider2D land_collider = m_go_LandCollider.GetComponent<BoxCollider2D>();
		int order = -(int)((land_collider.transform.position.y + land_collider.offset.y * 0.75f)) * 10;

		m_go_AniClip.GetComponent<Renderer>().sortingOrder = order + 4500;

		// The colliders' z is set to -order, so their depth follows the same ordering as the
		// drawing.
		m_go_MainCollider.transform.localPosition = new Vector3(0, 0, -order);
		m_go_MainCollider_colorized.transform.localPosition = new Vector3(0, 0, -order);
		// The panel depth comes from the building's y; y = -300 gives depth 300.
		view_BuildInfo.GetComponent<UIPanel>().depth = (int)-this.transform.position.y;
	}

	public void Rotate()
	{
		// Flipping mirrors only AniClip. m_Side records the flip so that GetPosition can account
		// for it.
		if (m_Side == Side.ORIGINAL)
		{
			m_go_AniClip.transform.localScale = new Vector3(-1, 1, 1);
			m_Side = Side.FLIPPED;
		}
		else
		{
			m_go_AniClip.transform.localScale = new Vector3(1, 1, 1);
			m_Side = Side.ORIGINAL;
		}
	}

	public void TintBuilding(bool arg_Tint)
	{
		// 0.5 on R, G and B darkens the skeleton; 1.0 restores it.
		float color = arg_Tint ? 0.5f : 1.0f;
		SkeletonAnimation sa = m_go_AniClip.GetComponent<SkeletonAnimation>();
		sa.skeleton.R = color;
		sa.skeleton.G = color;
		sa.skeleton.B = color;
	}

	public Vector2 GetPosition(int arg_TileIndex)
	{
		// Uses the size read by SetSize, so SetSize must run first, as Initialize does.
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetBuildingPosition(arg_TileIndex, m_SizeX, m_SizeY, m_Side == Side.FLIPPED);
	}

	public int GetTileIndex()
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_SizeX, m_SizeY);
	}

	public int GetMapIndex()
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_SizeX, m_SizeY);
	}

	public void RefreshMainCollider()
	{
		// Enables the collider of every bounding-box attachment that the follower lists.
		BoundingBoxFollower follower = m_go_MainCollider.GetComponent<BoundingBoxFollower>();
		foreach (KeyValuePair<Spine.BoundingBoxAttachment, string> pair in follower.attachmentNameTable)
		{
			follower.colliderTable[pair.Key].enabled = true;
		}
	}

	/// <summary>
	/// Undoes the map projection to get tile coordinates X and Y, truncating, then places the
	/// building at that tile. Each X step moves (38, -19), each Y step (-38, -19), plus -19 in y; X
	/// = 2, Y = 1 gives (38, -76).
	/// </summary>
	public void Reposition()
	{
		float MapX = this.transform.localPosition.x;
		float MapY = this.transform.localPosition.y;
		float XYY = -MapY / Mathf.Tan(0.47123888f);

		float XxY;
		float YxY;
		if (MapX < 0)
		{
			XxY = (XYY - -MapX) / 2f;
			YxY = (XYY + -MapX) / 2f;
		}
		else
		{
			XxY = (XYY + MapX) / 2f;
			YxY = (XYY - MapX) / 2f;
		}
		int X = (int)(XxY / Mathf.Cos(0.47123888f) / 42.5f);
		int Y = (int)(YxY / Mathf.Cos(0.47123888f) / 42.5f);

		this.transform.localPosition = new Vector3(X * 38 - Y * 38, -(X * 19) - Y * 19 - 19, this.transform.localPosition.z);
	}

	/// <summary>
	/// Reads the size from Factories and gives it to the RegionChecker and to the three box
	/// colliders.
	/// </summary>
	private void SetSize()
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid = {0}", m_Info.m_UID), false, new string[] { "size" });
		qr.Step();
		string sizeStr = qr.GetString("size");
		qr.Release();

		// A size such as "2x3" gives sizeX 2 and sizeY 3.
		int sizeX = int.Parse(sizeStr.Split('x')[0]);
		int sizeY = int.Parse(sizeStr.Split('x')[1]);

		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(sizeX, sizeY);
		m_SizeX = sizeX;
		m_SizeY = sizeY;

		foreach (GameObject go in new GameObject[] { m_go_PathCollider, m_go_LandCollider, m_go_MainCollider_colorized })
		{
			BoxCollider2D col = go.GetComponent<BoxCollider2D>();
			col.size = new Vector2(sizeX * 50, sizeY * 50);
			// Example: a 2x3 size gives a collider of 100 by 150 with offset (25, 50), so the box
			// starts at the first tile.
			col.offset = new Vector2((col.size.x - 50) / 2, (col.size.y - 50) / 2);
		}
	}

	#endregion

	#region 입력 (Handler / 터치)

	public void OnClick_MainCollider()
	{
		// Taps are ignored while the friend-invite flag is set.
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
			return;

		// Resets the town zoom factor to 1 before the behaviour handles the tap.
		GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1;

		m_CurrentBehavior.OnClick_MainCollider();
	}

	// 생산 창 (rootview_Factory) 을 연다.
	public void OnClick_Quest()
	{
		// Each call makes a new window instance named rootview_Factory.
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Factory"));
		// Seek with no path returns the root itself, here the UI object.
		go.transform.SetParent(ObjectFinder.Seek(GameObject.Find("UI")).transform);
		go.name = "rootview_Factory";

		m_Rootview_Factory = go.GetComponent<rootview_Factory>();
		m_Rootview_Factory.Initialize();
		// The window receives this factory, and m_Rootview_Factory keeps it for the queue and
		// collection updates.
		m_Rootview_Factory.Show(this);
	}

	public void OnClick_Handler(string arg_SenderName)
	{
		// The handler buttons come with bracketed names; unknown names are ignored.
		switch (arg_SenderName)
		{
			case "[btn_confirm]":
				m_CurrentBehavior.OnClick_OK();
				break;
			case "[btn_cancel]":
				m_CurrentBehavior.OnClick_Cancel();
				break;
			case "[btn_rotate]":
				m_CurrentBehavior.OnClick_Rotate();
				break;
			case "btn_Inventory":
				// Moving the building to the inventory happens only after the player confirms text
				// 1600.
				List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
				callbacks.Add(delegate { m_CurrentBehavior.OnClick_Inventory(); });
				callbacks.Add(delegate { });
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1600), callbacks);
				break;
			case "btn_Sell":
				m_CurrentBehavior.OnClick_Sell();
				break;
		}
	}

	public void OnPress_Move(bool arg_IsDown)
	{
		// On release, the building snaps to the tile under it.
		if (!arg_IsDown)
			Reposition();
	}

	public void OnDrag_Move(Vector2 arg_Delta)
	{
		Vector3 t_LocalPos = this.transform.localPosition;
		// Dragging moves the building freely; snapping waits for the release.
		this.transform.localPosition = new Vector3(t_LocalPos.x + arg_Delta.x, t_LocalPos.y + arg_Delta.y, t_LocalPos.z);
	}

	#endregion
}
