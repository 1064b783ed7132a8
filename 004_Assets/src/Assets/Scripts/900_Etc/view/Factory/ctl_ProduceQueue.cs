/*
 * Drives the factory production-queue panel, which has three groups. Completed items sit on the
 * left, the item in production is in the center with its timer, progress bar and instant-finish
 * price, and waiting or locked slots are on the right. Initialize must run first, because every
 * later method uses the widgets it looks up. Show then stores the Factory, and Display lays out
 * all three groups from factory.uidList (entry 0 is the one producing) and
 * factory.unCollectedItems. AddQueueItem, CompleteItem, CollectItem and ExpandSlot patch the view
 * after the factory changes. Buying a slot or finishing early goes through a confirm box and a
 * server request, and the response updates currency and factory state.
 */
using ShareLogic.GameLogic;

using System;
using System.Collections;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using SyleRen.Network;
using SyleRen.Network.Packet.Headers;
using UnityEngine;

public class ctl_ProduceQueue : MonoBehaviour 
{
	private AssetResourcePool pool;
	
	public view_FactoryQueueUnit ProducingSlot;
	/// <summary>
	/// The list order is the display order. SetRightSide rebuilds it from the children of
	/// [list_group], and ArrangeRightSide moves the first entry to the end.
	/// </summary>
	public List<view_FactoryQueueUnit> ReadySlots;
	/// <summary>
	/// Entry i shows factory.unCollectedItems[i], or is cleared when there is no such item.
	/// </summary>
	public view_FactoryCompleteUnit[] CompletedSlots;
	
	private UIScrollView m_LeftScrollView;
	private UIScrollView m_RightScrollView;

	private GameObject view_Progress;
	private UILabel m_UnCompletedCount;
    private UILabel m_CompletedCount;
	private GameObject btn_Complete;
	private GameObject btn_Expand;

	private Factory factory;
	/// <summary>
	/// SetCenterSide fills this field, timePerCash and m_ProduceTime from the FactoryResources row
	/// of the producing item, and Update reads them every frame.
	/// </summary>
	private DateTime produceCompleteTime;
	private TimeSpan timePerCash;
	private long m_ProduceTime;
	/// <summary>
	/// Update recomputes this every frame, and Onclick_ProduceNow charges whatever value it holds
	/// when the confirm delegate runs.
	/// </summary>
	private int m_ProduceNowCost;

	private UILabel m_TimeLabel;
	private UILabel m_CostLebel;
	private UISprite m_ProgressSpr;

	/// <summary>
	/// Each frame while anything is queued, this refreshes the countdown, the progress fill and the
	/// cash price of the producing item.
	/// </summary>
	void Update()
	{
		if(factory.uidList.Count > 0)
		{
			// The countdown label only changes while the completion time is still ahead, so after
			// that the last text stays.
			if(factory.uidList[0].m_CompleteTime > DateTime.Now)
			{
				string TimeString = TimeToString.DateTimeToString(factory.uidList[0].m_CompleteTime);
				SetTime(TimeString);
			}

			// Progress is 1 minus remaining over total. With 600 s total and 150 s left, that is 1
			// - 0.25 = 0.75. Once the completion time passes, the remainder goes negative and the
			// value exceeds 1.
			double SecOfRest = (produceCompleteTime - DateTime.Now).TotalSeconds;
			float fSecOfRest = (float)(SecOfRest / m_ProduceTime);
			float Progress = 1.0f - fSecOfRest;
			SetProgress(Progress);
			
			// GeneralLogic turns the remaining seconds and the time-per-cash interval into the
			// price that is shown.
			m_ProduceNowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(SecOfRest, timePerCash);
			SetPrice(m_ProduceNowCost);
		}
	}

	/// <summary>
	/// Caches every widget by its path in the hierarchy. Show, Display, Update and the click
	/// handlers all dereference these, so this must be called first.
	/// </summary>
	public void Initialize()
	{
		pool = Undisposables.m_ResourcePool;

		m_LeftScrollView = ObjectFinder.Seek(gameObject, new string[]{"[group_left]", "[list]"}).GetComponent<UIScrollView>();
		m_RightScrollView = ObjectFinder.Seek(gameObject, new string[]{"[group_right]" ,"[list]"}).GetComponent<UIScrollView>();

		view_Progress = ObjectFinder.Seek(gameObject, new string[]{"[group_center]", "[product_progress]"});

		m_CompletedCount = ObjectFinder.Seek(gameObject, new [] {"[group_center]", "[complete]","lbl_complete_value"}).GetComponent<UILabel>();
		m_UnCompletedCount = ObjectFinder.Seek(gameObject, new [] {"[group_center]", "[ready]" ,"lbl_ready_value"}).GetComponent<UILabel>();
		// This path is relative to view_Progress, so that lookup must come first.
		btn_Complete = ObjectFinder.Seek(view_Progress, new string[]{"[btn_complete]"});

		btn_Expand = ObjectFinder.Seek(gameObject, new string[]{"[group_right]" ,"[btn_extend]"});
		
		m_TimeLabel = ObjectFinder.Seek(view_Progress, new [] {"lbl_lefttime_value"}).GetComponent<UILabel>();
		m_CostLebel = ObjectFinder.Seek(view_Progress, new [] {"[btn_complete]","lbl_value"}).GetComponent<UILabel>();
		m_ProgressSpr = ObjectFinder.Seek(view_Progress, new string[]{"img_pb_bar"}).GetComponent<UISprite>();
	}
	
	public void Show(Factory factory)
	{
		this.factory = factory;
		
		Display();
	}

	/// <summary>
	/// Ready slots are first placed 130 units apart starting at -260, so slot 0 sits at -260 and
	/// slot 3 at 130. SetRightSide then rebuilds ReadySlots and reassigns positions and contents.
	/// </summary>
	public void Display()
	{
		for(int i = 0; i < ReadySlots.Count; ++i)
		{
			ReadySlots[i].gameObject.SetActive(true);
			ReadySlots[i].transform.localPosition = new Vector3(-260 + 130 * i, 0);

			if(i < factory.uidList.Count)
			{
				ReadySlots[i].SetUid(factory.uidList[i].m_Uid);
			}
			else
			{
				ReadySlots[i].Clear();
				// An empty slot is shown as unlocked only when its index is below the factory
				// queue size.
				ReadySlots[i].Expanded(i < factory.m_Info.m_QueueSize);
			}
		}

		SetLeftSide();
		SetCenterSide();
		SetRightSide();

		m_LeftScrollView.ResetPosition();
	}

	/// <summary>
	/// Unlocks only the first locked slot in list order, then recomputes the waiting/capacity
	/// counter.
	/// </summary>
	public void ExpandSlot()
	{
		foreach(view_FactoryQueueUnit unit in ReadySlots)
		{
			if(!unit.ExpandedSlot())
			{
				unit.Expand();
				break;
			}
		}

		// Capacity is the queue size minus uncollected items, minus one more while something is
		// producing. With size 5, 1 uncollected and 3 queued, y = 5-1-1 = 3, and the waiting count
		// is clamp(3-1,0,9) = 2, so the label reads "2/3".
		int y = factory.m_Info.m_QueueSize - factory.unCollectedItems.Count;
		if(factory.uidList.Count > 0)
		{
			y = y - 1;
		} 
		
		m_UnCompletedCount.text = string.Format("{0}/{1}" ,Mathf.Clamp(factory.uidList.Count - 1, 0, 9), y);
	}

	public void AddQueueItem(int arg_Uid)
	{
		// The new uid goes into the first slot that holds no product.
		foreach(view_FactoryQueueUnit unit in ReadySlots)
		{
			if(!unit.ProductOnSlot())
			{
				unit.Add(arg_Uid);
				break;
			}
		}

		// A count of 1 means the added item is the one that starts producing. Every slot slides,
		// and slot 0's callback refreshes the center, sets slot 0 as not expanded and rotates it
		// to the end of the list.
		if(factory.uidList.Count == 1)
		{
			for(int i = 0; i < ReadySlots.Count; ++i)
			{
				view_FactoryQueueUnit unit = ReadySlots[i];

				if(i == 0)
				{
					// Moves slot 0 to sibling position 9 before it starts to move.
					ReadySlots[0].transform.SetSiblingIndex(9);

					unit.Move(
						()=>
						{
							SetCenterSide();

							unit.Expanded(false);
							ArrangeRightSide();
						});
				}
				else
				{
					unit.Move(
						()=>
						{
						});
				}
			}
		}
		else
		{
			// Otherwise the item only waits, so refreshing the counters and center is enough.
			SetCenterSide();
		}
	}

	/// <summary>
	/// Requires unCollectedItems to be non-empty. The newest uncollected item, at the last index,
	/// fills the CompletedSlots entry with the same index and plays the completion move.
	/// </summary>
	public void CompleteItem()
	{
		view_FactoryCompleteUnit unit = CompletedSlots[factory.unCollectedItems.Count - 1];
		Product item = factory.unCollectedItems[factory.unCollectedItems.Count - 1].GetComponent<Product>();
		unit.SetUid(item.m_Uid);
		unit.MoveProduceComplete();

		// If nothing is left queued, only the center needs hiding. Otherwise the same
		// slide-and-rotate as AddQueueItem brings the next item into the center.
		if(factory.uidList.Count == 0)
		{
			SetCenterSide();
		}
		else
		{
			for(int i = 0; i < ReadySlots.Count; ++i)
			{
				view_FactoryQueueUnit _unit = ReadySlots[i];
				
				if(i == 0)
				{
					ReadySlots[0].transform.SetSiblingIndex(9);
					
					_unit.Move(
						()=>
						{
							SetCenterSide();
							
							_unit.Expanded(false);
							ArrangeRightSide();
						});
				}
				else
				{
					_unit.Move(
						()=>
						{
						});
				}
			}
		}
	}

	/// <summary>
	/// Every completed slot plays the collect move. After the move, each slot shows the uncollected
	/// item at its index or clears itself.
	/// </summary>
	public void CollectItem()
	{
		for(int i = 0; i < CompletedSlots.Length; ++i)
		{
			view_FactoryCompleteUnit unit = CompletedSlots[i];

			if(i == 0)
				unit.GetComponent<UISprite>().atlas=null;
				

			if(i < factory.unCollectedItems.Count)
			{
				Product item = factory.unCollectedItems[i].GetComponent<Product>();
				// The uid is copied into a local inside the loop, so each deferred callback sets
				// the value from its own iteration.
				int _uid = item.m_Uid;
				unit.MoveCollect(()=>{ unit.SetUid(_uid); });
			}
			else
			{
				unit.MoveCollect(()=>{ unit.Clear(); });
			}
		}

		// After collecting, the first locked ready slot is unlocked.
		foreach(view_FactoryQueueUnit unit in ReadySlots)
		{
			if(!unit.ExpandedSlot())
			{
				unit.Expand();
				break;
			}
		}

		SetCenterSide();
	}

	/// <summary>
	/// Rotates the first slot to the end. Its x shifts by 9 slot widths (1170), for example from
	/// -260 to 910. Its list entry moves to the end, and every label is renumbered 1..n by its new
	/// index.
	/// </summary>
	private void ArrangeRightSide()
	{
        ReadySlots[0].transform.localPosition += new Vector3(130f * 9f ,0f);
		ReadySlots.Add(ReadySlots[0]);
		ReadySlots.RemoveAt(0);

		foreach(view_FactoryQueueUnit item in ReadySlots)
		{
			item.SetText((ReadySlots.IndexOf(item) + 1).ToString());
		}

	}

	/// <summary>
	/// Completed slots run right to left, 60 apart from 170, so slot 0 is at 170 and slot 2 at 50.
	/// </summary>
	private void SetLeftSide()
	{
		for(int i = 0; i < CompletedSlots.Length; ++i)
		{
			view_FactoryCompleteUnit unit = CompletedSlots[i];
			unit.transform.localPosition = new Vector3(170 - 60 * i, 0);

			if(i < factory.unCollectedItems.Count)
			{
				Product item = factory.unCollectedItems[i].GetComponent<Product>();
				unit.SetUid(item.m_Uid);
			}
			else
			{
				unit.Clear();
			}
		}

	}

	private void SetCenterSide()
	{
      
		view_Progress.SetActive(factory.uidList.Count > 0);

		if(factory.uidList.Count > 0)
        {

			ProducingSlot.SetUid(factory.uidList[0].m_Uid);
        }

		m_CompletedCount.text = factory.unCollectedItems.Count.ToString();
		// Same capacity formula as in ExpandSlot: queue size minus uncollected items, minus one
		// while producing.
		int y = factory.m_Info.m_QueueSize - factory.unCollectedItems.Count;

		if(factory.uidList.Count > 0)
		{
			y = y - 1;
		} 

		m_UnCompletedCount.text = string.Format("{0}/{1}" ,Mathf.Clamp(factory.uidList.Count - 1, 0, 9), y);

		if(factory.uidList.Count > 0)
		{
			// Looks up the producing item's uid. The Step result isn't checked, so a row for that
			// uid is expected. The query is released after both values are read.
			SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources" ,string.Format("uid={0}", factory.uidList[0].m_Uid), false ,new[]{ "produce_time_per_cash","producetime"});
			query.Step();
			m_ProduceTime = TimeToString.StringToSec(query.GetString("producetime"));
			produceCompleteTime = factory.uidList[0].m_CompleteTime;
			timePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(query.GetString("produce_time_per_cash")));	
			query.Release();
		}
	}

	/// <summary>
	/// Rebuilds ReadySlots from the children of [list_group] in hierarchy order, so the list order
	/// follows sibling order.
	/// </summary>
	private void SetRightSide()
	{
		ReadySlots.Clear();

		int i = 0;
		foreach(Transform item in m_RightScrollView.transform.Find("[list_group]"))
		{
			ReadySlots.Add(item.GetComponent<view_FactoryQueueUnit>());
			item.transform.localPosition = new Vector2(-260 + 130 * i, 0);
			i++;
		}

		// Looks up the cost of the next expansion level, queue size + 1. expansionCost is only
		// updated when a row exists.
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryExpansionCost", 
		                                                  string.Format("level={0}", factory.m_Info.m_QueueSize + 1), false , new[] { "cost" }); 

		if(query.Step())
		{
			factory.expansionCost = query.GetInteger("cost");			
			query.Release();
		}
	

		// The expand button disappears once the queue size reaches 10, the same limit
		// Onclick_ExpandSlot enforces.
		btn_Expand.gameObject.SetActive(factory.m_Info.m_QueueSize < 10);

		
		for(int j = 0; j < ReadySlots.Count; ++j)
		{
			ReadySlots[j].gameObject.SetActive(true);

			// Right slots show only waiting items, offset by one because entry 0 is in the center.
			// With 3 items, slots 0 and 1 show uidList[1] and uidList[2].
			if(j < factory.uidList.Count - 1)
			{
				if (factory.uidList.Count > 0)
                {
					ReadySlots[j].SetUid(factory.uidList[j + 1].m_Uid);
                }
                else
                {
					ReadySlots[j].SetUid(factory.uidList[j].m_Uid);
                }
					
			}
			else
			{
				ReadySlots[j].Clear();
				// While something is producing, one unit of capacity belongs to the center, so
				// only slots below size - 1 are unlocked. With size 4 and an item producing, slots
				// 0 to 2 are unlocked.
				bool isExpanded = j < factory.m_Info.m_QueueSize;
				if (factory.uidList.Count > 0)
				{
					isExpanded = j < factory.m_Info.m_QueueSize - 1;
				}
                ReadySlots[j].Expanded(isExpanded);
			}
			

		}

		m_RightScrollView.ResetPosition();
	}

	/// <summary>
	/// yield return null resumes on the next frame, then both scroll views are reset.
	/// </summary>
	private IEnumerator co_ResetScrollView()
	{
		yield return null;

		m_LeftScrollView.ResetPosition();
		m_RightScrollView.ResetPosition();
	}

	private void SetTime(string arg_Text)
	{
		m_TimeLabel.text = arg_Text;
	}
	
	private void SetProgress(float arg_Progress)
	{
		m_ProgressSpr.fillAmount = arg_Progress;
	}
	
	private void SetPrice(int arg_Cost)
	{
		m_CostLebel.text = arg_Cost.ToString();
	}

	/// <summary>
	/// Refuses at queue size 10 or more. Otherwise it reads the cost type and amount for level size
	/// + 1 and opens a confirm box, whose text depends on arg_FromProducing. The first delegate
	/// sends the purchase, and the second does nothing.
	/// </summary>
	public void Onclick_ExpandSlot(bool arg_FromProducing)
	{
		if(factory.m_Info.m_QueueSize >= 10)
		{
			return;
		}

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryExpansionCost", string.Format("level='{0}'" ,factory.m_Info.m_QueueSize + 1), false ,new[]{"costtype", "cost"});
		query.Step ();

		// Any cost type other than "cash", compared case-insensitively, is treated as coin.
		factory.expansionCostType = query.GetString("costtype").ToLower().Equals("cash".ToLower())? CostType.CASH : CostType.COIN;
		factory.expansionCost = query.GetInteger("cost");
		
		query.Release ();
		
		List<mbox_Window_Confirm.OnEndDelegate> _delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
		_delegates.Add(()=>
		               {

							// Currency is checked again when the delegate runs, and the request is
							// only sent if the balance is enough.
							if(!UserInfoManager.CheckCurrencyEnough(factory.expansionCostType ,factory.expansionCost))
							{
								return;
							}

							FactoryMakeItemStorageBuyRequest packet = new FactoryMakeItemStorageBuyRequest();
                            // The request carries the current transaction serial and the
                            // client-side balances, and the response handler stores the new
                            // serial.
                            packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
							packet.CurrentCash = UserInfoManager.prop_Cash;
							packet.CurrentCoin = UserInfoManager.prop_Coin;
							packet.FactoryId = factory.m_Info.m_UID;
							packet.FactoryMapStorageSlotKey = factory.m_Info.m_MapStorageSlotKey;
							packet.CurrentMaxMakeQueueCount = factory.m_Info.m_QueueSize;
							Undisposables.m_NetworkManager.Send<FactoryMakeItemStorageBuyRequest ,VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse>(packet ,new PacketParserObjectEx<BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse>,PacketBinaryHeader,VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse>.PacketHandler(response_FactoryMakeItemStorageBuyResponse));
							
							DebugHelper.Log("* FactoryMakeItemStorageBuyRequest sent *");
		               });
		_delegates.Add(()=>
		               {
		               });
		
		MessageBoxManager.ShowResourceConfirmBox(factory.expansionCostType, (arg_FromProducing? TextConvertor.Load(2313) : TextConvertor.Load(2314)) ,factory.expansionCost ,_delegates); 
	}

    public void response_FactoryMakeItemStorageBuyResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse> packet)
	{
        // Result 0 is success; anything else only shows an error box with the result enum name.
        if (packet.Data.ResultNumber == 0 )
        {
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			bool isTakeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
			bool isTakeCoin = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;
			
			if(isTakeCash)
            {
				// The returned Cost is stored directly as the new balance of the matching
				// currency.
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}
			if(isTakeCoin) 
            {
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}
			UserInfoManager.Refresh();
			// Takes the queue size from the server, recomputes the counter and expand button, then
			// calls ExpandSlot on factory.m_Rootview_Factory.
			factory.m_Info.m_QueueSize = packet.Data.ChangedMakeItemQueueCount;
			int y = factory.m_Info.m_QueueSize - factory.unCollectedItems.Count;
			if (factory.uidList.Count > 0)
			{
				y = y - 1;
			} 

			m_UnCompletedCount.text = string.Format("{0}/{1}" ,Mathf.Clamp(factory.uidList.Count - 1, 0, 9), y);
			btn_Expand.gameObject.SetActive(factory.m_Info.m_QueueSize < 10);
			factory.m_Rootview_Factory.ExpandSlot();
		}
        else
        {
            MessageBoxManager.ShowSimpleCheckBox(string.Format("[ERROR]\n {0}" ,"FactoryMakeItemStorageBuyResponse\n " + (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemStorageBuyResponse.Result)packet.Data.ResultNumber));
		}
	}

	public void Onclick_Collect()
	{
		factory.CollectProduct();
	}

	/// <summary>
	/// Requires a producing item at uidList[0]. The head uid and the list count are snapshotted so
	/// the confirm callback can tell whether the queue changed while the dialog was open.
	/// </summary>
	public void Onclick_ProduceNow()
	{
		int produceNowUid = factory.uidList[0].m_Uid;
		int factoryUidListCount = factory.uidList.Count;

		if(UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_ProduceNowCost))
		{
			List<mbox_Window_Confirm.OnEndDelegate> _delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			_delegates.Add(()=>
			               {
							// If the queue emptied, its head changed or its count differs, a toast
							// is shown and no request is sent.
							if(factory.uidList.Count == 0 || produceNowUid != factory.uidList[0].m_Uid || factoryUidListCount != factory.uidList.Count)
							{
								MessageBoxManager.ShowToastMessageBox("이미 생산이 완료된 재료입니다.");
								return;
							}
							
							FactoryMakeItemCompleteWithCashRequest packet = new FactoryMakeItemCompleteWithCashRequest();
							packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
							packet.CurrentCash = UserInfoManager.prop_Cash;
							packet.CurrentCoin = UserInfoManager.prop_Coin;
							packet.FactoryId = factory.m_Info.m_UID;
							packet.FactoryMapStorageSlotKey = factory.m_Info.m_MapStorageSlotKey;
							packet.MakeResourceItemId = produceNowUid;
							// Uses m_ProduceNowCost as it stands when the delegate runs, since
							// Update keeps recomputing it.
							packet.UseCost = new UserCost(CostTypes.CASH ,m_ProduceNowCost);
							Undisposables.m_NetworkManager.Send<FactoryMakeItemCompleteWithCashRequest,FactoryMakeItemCompleteWithCashResponse>(packet ,new PacketParserObjectEx<BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse>,PacketBinaryHeader,VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse>.PacketHandler(response_FactoryMakeItemCompleteWithCashResponse));
							
							Debug.Log("* FactoryMakeItemCompleteWithCashRequest sent *");
		               });
			_delegates.Add(()=>
			               {

			               });

			MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18) ,m_ProduceNowCost ,_delegates); 
		}
	}

	public void response_FactoryMakeItemCompleteWithCashResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse> packet)
	{
		Debug.Log("* FactoryMakeItemCompleteWithCashResponse : " + (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse.Result)packet.Data.ResultNumber);

        // Result 0 is success; the currency update mirrors
        // response_FactoryMakeItemStorageBuyResponse.
        if (packet.Data.ResultNumber == 0)
        {
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			bool isTakeCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
			bool isTakeCoin = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;
			
			if(isTakeCash)
            {
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}
			if(isTakeCoin) 
            {
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}
			UserInfoManager.Refresh();
			
			// The factory is told about the finished item. The head is removed only if it matches
			// the returned id, then every remaining completion time moves earlier by
			// DecreasedMakeTime before ProduceComplete runs.
			factory.OnComplete_Produce(packet.Data.MakeResourceItemId);

			Debug.Log("packet.Data.DecreasedMakeTime : " + packet.Data.DecreasedMakeTime);
			
			if(factory.uidList[0].m_Uid == packet.Data.MakeResourceItemId)
			{
				factory.uidList.RemoveAt(0);
			}
			
			foreach(FactoryItemInfo item in factory.uidList)
			{
				item.m_CompleteTime = item.m_CompleteTime.Subtract(packet.Data.DecreasedMakeTime);
			}
			
			factory.ProduceComplete();

			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2318));
		}
        else
        {
			MessageBoxManager.ShowSimpleCheckBox(string.Format("[ERROR]\n {0}" ,"FactoryMakeItemCompleteWithCashResponse\n " + (VELROVIK.ClientServerPacket.ToClient.FactoryMakeItemCompleteWithCashResponse.Result)packet.Data.ResultNumber));
		}		
	}
}
