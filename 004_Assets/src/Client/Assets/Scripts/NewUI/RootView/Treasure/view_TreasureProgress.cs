/*
 * A popup that shows one treasure point's exploration setup and starts an exploration. Show stores
 * the TreasureInfo and fills in the area details, the item and currency cost, the total time and
 * the mandrake slots. Onclick_StartExplore checks the requirements and asks for confirmation, then
 * sends a TreasureStartRequest. response_TreasureStartResponse applies the server's currency, item
 * and checkpoint results to the same TreasureInfo, starts its exploration, closes the popup and
 * refreshes the treasure map and the info panel. The TreasureInfo stored by Show is read by every
 * setter and by the request, so Show must run before any other public method.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network.Packet;

public class view_TreasureProgress : MonoBehaviour {
	/// <summary>
	/// Set by Initialize so that the child lookups run only once, on the first Show.
	/// </summary>
	private bool		m_Initialized;	
	/// <summary>
	/// The treasure point on display. The success handler changes this same object (end time, event
	/// list, exploration start) before passing it on to the map and the info panel.
	/// </summary>
	private TreasureInfo	m_Point;

	/// <summary>
	/// Found under the Treasure root view, not under this popup, so it can be refreshed after an
	/// exploration starts.
	/// </summary>
	private view_TreasureMap	m_Map;

	private AssetResourcePool	m_ResourcePool;
	
	private GameObject	m_Info;
	private GameObject	m_Member;
	private UILabel		m_Time;

	/// <summary>
	/// Caches the children that several methods use. The time label sits inside m_Member, so
	/// m_Member must be found first.
	/// </summary>
	public void		Initialize()
	{
		m_Initialized = true;
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_Map = ObjectFinder.Seek(RootviewDictionary.Treasure.gameObject, new string[]{"Root", "view_Map"}).GetComponent<view_TreasureMap>();
		m_Info = ObjectFinder.Seek(gameObject, new string[]{"[group_map_desc]"});
		m_Member = ObjectFinder.Seek(gameObject, new string[]{"[group_set_member]"});
		m_Time = ObjectFinder.Seek(m_Member, new string[]{"[group_time]", "lbl_time_value"}).GetComponent<UILabel>();
	}

	/// <summary>
	/// Redraws only the mandrake slots. The title, cost and time stay as Show left them, and
	/// m_Point and m_Member must already be set.
	/// </summary>
	public void		Refresh()
	{
		SetMand();
	}
		
	public void		Show(TreasureInfo arg_Info)
	{
		// Registers the ESC close before the early-return initialization check, so every Show
		// registers it. Onclick_Hide removes it again.
		ESCWindowCloser.Register(gameObject, Onclick_Hide, false);
		if (!m_Initialized)
			Initialize();
		// Assigned before the setters because each of them reads m_Point.
		m_Point = arg_Info;
		SetTreasureInfo();
		SetItemInfo();
		// m_TotalExploreTime is cast to int and given to the formatter as seconds.
		SetTime(TimeToString.SecToString((int)m_Point.m_TotalExploreTime));
		SetMand();
		gameObject.SetActive(true);
	}
	

	/// <summary>
	/// Runs on ESC, on the close button and after a successful start. It drops the ESC registration
	/// that Show added.
	/// </summary>
	public void		Onclick_Hide()
	{
		ESCWindowCloser.Remove(Onclick_Hide);
		gameObject.SetActive(false);
	}
	
	public void		Onclick_MandSelector()
	{
		// The selector popup is looked up on every click and receives the current treasure point.
		ObjectFinder.Seek(gameObject, new string[]{"[group_add_member]"}).GetComponent<innerpopup_MandSelector>().Show(m_Point);
	}
	
	private void	SetTime(string arg_Time)
	{
		m_Time.text = arg_Time;
	}

	private void	SetTreasureInfo()
	{
		ObjectFinder.Seek(m_Info, new string[]{"[group_desc]", "lbl_name"}).GetComponent<UILabel>().text	= m_Point.m_Title;

		//--지역 이미지
		UISprite	item_Img =	ObjectFinder.Seek(m_Info, new string[]{"img_area"}).GetComponent<UISprite>();
		m_ResourcePool.SetSprite(item_Img, AssetResourcePool.AtlasType.TREASURE_IMG, m_Point.m_Uid);

		//--지형 아이콘
		ObjectFinder.Seek(m_Info, new string[]{"[group_desc]", "[enable]"}).SetActive(m_Point.m_State == TreasureState.AVAILABLE);
		ObjectFinder.Seek(m_Info, new string[]{"[group_desc]", "[disable]"}).SetActive(m_Point.m_State == TreasureState.LOCKED);
		ObjectFinder.Seek(m_Info, new string[]{"[group_desc]", "[level]", "lbl_level"}).GetComponent<UILabel>().text = string.Format("Lv {0}", m_Point.m_ConditionLevel);
		ObjectFinder.Seek(m_Info, new string[]{"lbl_desc"}).GetComponent<UILabel>().text	= m_Point.m_Desc;
	}
		
	private void	SetMand()
	{
		// Both layouts sit under a "[group_set_member]" child inside m_Member, which is a
		// different object from m_Member itself.
		GameObject	type_0_Parent = ObjectFinder.Seek(m_Member, new string[]{"[group_set_member]", "[type_0]"});
		GameObject	type_1_Parent = ObjectFinder.Seek(m_Member, new string[]{"[group_set_member]", "[type_1]"});
		// A need count under 5 uses the four-slot layout. Exactly 5 uses the five-slot layout,
		// which has fixed positions.
		type_0_Parent.SetActive(m_Point.m_MandNeedCount < 5);
		type_1_Parent.SetActive(m_Point.m_MandNeedCount == 5);	

		if (m_Point.m_MandNeedCount < 5)
		{
			// Centers the visible slots around x = 0 with 115 units between them. For 4 needed,
			// the start is -172.5 and the slots sit at -172.5, -57.5, 57.5 and 172.5. For 2
			// needed, the start is -57.5 and the slots sit at -57.5 and 57.5.
			float	initPos = -172.5f + 57.5f * (4 - m_Point.m_MandNeedCount);
			for (int i = 0; i < 4; ++i)
			{
				GameObject	child = type_0_Parent.transform.GetChild(i).gameObject;
				child.transform.localPosition = new Vector2(initPos + 115f * i, 0);
				child.SetActive(i < m_Point.m_MandNeedCount);

				UISprite	item_Img = child.transform.Find("icon_mand").GetComponent<UISprite>();
				// A slot with an assigned mandrake shows its face, stars and class icon. A needed
				// slot with no mandrake shows only its empty frame.
				if (i < m_Point.m_MandArray.Count)
				{
					item_Img.gameObject.SetActive(true);
					ObjectFinder.Seek(child, new string[]{"[group_rank]"}).SetActive(true);
					ObjectFinder.Seek(child, new string[]{"[group_class]"}).SetActive(true);
					m_ResourcePool.SetSprite(item_Img, AssetResourcePool.AtlasType.MAND_FACE, m_Point.m_MandArray[i].m_Uid);

					GameObject	rank	= ObjectFinder.Seek(child, new string[]{"[group_rank]"});
					GameObject	edition	= ObjectFinder.Seek(child, new string[]{"[group_class]"});

					// Maps the mandrake UID to its house UID and reads that house row's grade and
					// class. The query is released once both values are read.
					SQLiteQuery	queryInfo	= dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Point.m_MandArray[i].m_Uid), new string[]{"mandrake_grade", "mandrake_class"});
					queryInfo.Step();

					int	tClass	= queryInfo.GetInteger("mandrake_class");

					// Class 1 gets one class icon and every other class gets the other.
					ObjectFinder.Seek(edition, new string[]{"img_icon"}).GetComponent<UISprite>().spriteName = tClass == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

					int	grade = queryInfo.GetInteger("mandrake_grade");
					queryInfo.Release();
					// Centers the grade stars with 14 units between them. Grade 5 starts at -28
					// (stars at -28, -14, 0, 14, 28). Grade 3 starts at -14 (stars at -14, 0, 14).
					// Stars with an index at or above the grade are hidden.
					int	initStarPos	= -28 + 7 * (5 - grade);

					for (int j = 0 ; j < 5; ++j)
					{
						rank.transform.GetChild(j).gameObject.SetActive(j < grade);
						rank.transform.GetChild(j).localPosition = new Vector2(initStarPos + 14 * j, 0);
						// Only class 2 uses the first star sprite. Every other class uses the
						// second.
						rank.transform.GetChild(j).GetComponent<UISprite>().spriteName = tClass == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
					}
				}
				else
				{
					item_Img.gameObject.SetActive(false);
					ObjectFinder.Seek(child, new string[]{"[group_rank]"}).SetActive(false);
					ObjectFinder.Seek(child, new string[]{"[group_class]"}).SetActive(false);
				}
			}
		}
		else 
		{
			for (int i = 0; i < 5; ++i)
			{
				// Same per-slot drawing as the four-slot branch, but the slot positions come from
				// the prefab.
				GameObject	child = type_1_Parent.transform.GetChild(i).gameObject;
				child.SetActive(i < m_Point.m_MandNeedCount);

				UISprite	item_Img = child.transform.Find("icon_mand").GetComponent<UISprite>();
				if (i < m_Point.m_MandArray.Count)
				{
					item_Img.gameObject.SetActive(true);
					ObjectFinder.Seek(child, new string[]{"[group_rank]"}).SetActive(true);
					ObjectFinder.Seek(child, new string[]{"[group_class]"}).SetActive(true);
					m_ResourcePool.SetSprite(item_Img, AssetResourcePool.AtlasType.MAND_FACE, m_Point.m_MandArray[i].m_Uid);

					GameObject	rank	= ObjectFinder.Seek(child, new string[]{"[group_rank]"});
					GameObject	edition	= ObjectFinder.Seek(child, new string[]{"[group_class]"});
					SQLiteQuery	queryInfo	= dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Point.m_MandArray[i].m_Uid), new string[]{"mandrake_grade", "mandrake_class"});
					queryInfo.Step();

					int	tClass	= queryInfo.GetInteger("mandrake_class");

					ObjectFinder.Seek(edition, new string[]{"img_icon"}).GetComponent<UISprite>().spriteName = tClass == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

					int	grade = queryInfo.GetInteger("mandrake_grade");
					queryInfo.Release();
					int	initStarPos	= -28 + 7 * (5 - grade);

					for (int j = 0 ; j < 5; ++j)
					{
						rank.transform.GetChild(j).gameObject.SetActive(j < grade);
						rank.transform.GetChild(j).localPosition = new Vector2(initStarPos + 14 * j, 0);
						rank.transform.GetChild(j).GetComponent<UISprite>().spriteName = tClass == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";

					}
				}
				else
				{
					item_Img.gameObject.SetActive(false);
					ObjectFinder.Seek(child, new string[]{"[group_rank]"}).SetActive(false);
					ObjectFinder.Seek(child, new string[]{"[group_class]"}).SetActive(false);
				}
			}
		}
	}
	
	private void	SetItemInfo()
	{
		GameObject	item_Parent = ObjectFinder.Seek(m_Member, new string[]{"[group_item]"});
		GameObject	cost_Parent = ObjectFinder.Seek(m_Member, new string[]{"[group_currency]"});

		//--아이템 정보
		if (m_Point.m_PayItemUid > 0)
		{
			UISprite	item_Img =	ObjectFinder.Seek(item_Parent, new string[]{"img_item"}).GetComponent<UISprite>();
			m_ResourcePool.SetSprite(item_Img, AssetResourcePool.AtlasType.RESOURCE, m_Point.m_PayItemUid);

			string	itemName	= string.Format("{0} x {1}", DBWrapper.GetResourceName(m_Point.m_PayItemUid), m_Point.m_PayItemCount);
			ObjectFinder.Seek(item_Parent, new string[]{"lbl_item"}).GetComponent<UILabel>().text = itemName;	
		}
		else
		{
			UISprite	item_Img =	ObjectFinder.Seek(item_Parent, new string[]{"img_item"}).GetComponent<UISprite>();
			// With no item required, the icon's atlas is cleared and a text loaded by id is shown
			// in place of the item name.
			item_Img.atlas = null;

			ObjectFinder.Seek(item_Parent, new string[]{"lbl_item"}).GetComponent<UILabel>().text = TextConvertor.Load(2418);
		}

		//--재화 정보
		if (m_Point.m_Cost > 0)
		{
			cost_Parent.SetActive(true);
			UISprite	cost_Img	=	ObjectFinder.Seek(cost_Parent, new string[]{"img_currency"}).GetComponent<UISprite>();
			// "coin" is matched without regard to case and picks currency sprite 1. Any other cost
			// type picks 2.
			m_ResourcePool.SetSprite(cost_Img, AssetResourcePool.AtlasType.CURRENCY, m_Point.m_CostType.ToLower().Equals("coin") ? 1 : 2);	// 1 : coin, 2 : cash
		
			// Shown with thousands separators, so 12345 becomes "12,345".
			ObjectFinder.Seek(cost_Parent, new string[]{"lbl_currency"}).GetComponent<UILabel>().text = m_Point.m_Cost.ToString("#,##0");
		}
		else
		{
			cost_Parent.SetActive(false);
		}
		
		//--체크박스
		bool	enough	= InventoryManager.GetResourceAmount(m_Point.m_PayItemUid) >= m_Point.m_PayItemCount;
		ObjectFinder.Seek(item_Parent, new string[]{"icon_check"}).SetActive(enough);
	}
	
	public void		Onclick_StartExplore()
	{
		if (!CheckExplore())
			return;

		// Once three explorations are already in the working list, only a notice is shown and no
		// request is built.
		if (TreasureManager.GetWorkingList().Count >= 3)
		{
			List<mbox_Window_Confirm.OnEndDelegate>	list_Func	= new List<mbox_Window_Confirm.OnEndDelegate>();
			list_Func.Add(() => {});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(2421), list_Func);	//-- 더이상 사제단을 파견할 수 없습니다 (사제단은 3개까지 파견 가능)
			return;
		}

		List<mbox_Window_Confirm.OnEndDelegate>	yes_YesList	= new List<mbox_Window_Confirm.OnEndDelegate>();
		// The first callback of the confirm box builds and sends the request. The second callback
		// does nothing.
		yes_YesList.Add(() => 
		{
			TreasureStartRequest	request = new TreasureStartRequest();
			// Sends the current transaction serial. A successful response replaces it with the
			// serial from the server.
			request.TransactionSerial	= Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.CurrentCash			= UserInfoManager.prop_Cash;
			request.CurrentCoin			= UserInfoManager.prop_Coin;

			//--1. 재화 연산
			request.UseResourceItem		= new UserItem(InventoryManager.GetStorageSlotKey(m_Point.m_PayItemUid), m_Point.m_PayItemUid, m_Point.m_PayItemCount);
			
			Debug.Log(request.UseResourceItem.StorageSlotKey);
			Debug.Log(InventoryManager.GetStorageSlotKey(m_Point.m_PayItemUid));
			Debug.Log(m_Point.m_PayItemUid);
			Debug.Log(m_Point.m_PayItemCount);

			//-- 2. 탐색에 필요한 정보
			request.TreasureId			= m_Point.m_Uid;
			request.EventTreasureKey	= m_Point.m_EventTreasureKey;

			Debug.Log(string.Format("event {0}, treasure key {1}", request.TreasureId, request.EventTreasureKey));

			//-- 3. 탐색 시작 시 지불하는 재화 : 재화 종류 (1. 코인 2. 캐쉬)
			CostTypes	costType	= m_Point.m_CostType.Equals("coin") ? CostTypes.COIN : m_Point.m_CostType.Equals("cash") ? CostTypes.CASH : CostTypes.NONE;

			request.UseCurrency			=	new UserCost(costType, m_Point.m_Cost);

			//-- 4. 탐색 시 사용되는 만드라고라 리스트
			List<int>	listMandStorageKey	= new List<int>();

			foreach(MandrakeInfo info in m_Point.m_MandArray)
			{
				listMandStorageKey.Add(MandrakeManager.GetHouseMapStorageKey(info.m_Uid));
			}
			request.TreasureHouseMapStroageKeyList	= listMandStorageKey;

			Undisposables.m_NetworkManager.Send<TreasureStartRequest, TreasureStartResponse>(request, response_TreasureStartResponse);
			Debug.Log("* TreasureStartRequest sent *");
		});

		yes_YesList.Add(() => {});

		// Any cost type other than "cash" is shown in the confirm box as coin.
		CostType	costType	= m_Point.m_CostType.Equals("cash") ? CostType.CASH : CostType.COIN;
		MessageBoxManager.ShowResourceConfirmBox(costType, TextConvertor.Load(2420), m_Point.m_Cost, yes_YesList);	//-- 탐색을 시작하시겠습니까?
	}

	public void	response_TreasureStartResponse(BinaryPacket<TreasureStartResponse> packet)
	{
		Debug.Log("* TreasureStartResponse : " + (TreasureStartResponse.Result)packet.Data.ResultNumber + " *");

		// Any result other than SUCCESS is only logged. The popup stays open and no state changes.
		if (packet.Data.ResultNumber == (int)TreasureStartResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			//-- 1. 결과 재화 처리 
			bool	isCash	= packet.Data.ChangedResultCurrency.CostType == CostTypes.CASH ? true : false;
			bool	isCoin	= packet.Data.ChangedResultCurrency.CostType == CostTypes.COIN ? true : false;
			
			if (isCash)
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrency.Cost;
			}
			if (isCoin)
			{
				UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrency.Cost;
			}

			//--소모된 재화가 있을 때
			if (!packet.Data.ChangedResourceItem.IsEmpty())
			{
				InventoryManager.SetResource(packet.Data.ChangedResourceItem.Id, packet.Data.ChangedResourceItem.Count, packet.Data.ChangedResourceItem.StorageSlotKey);
			}
			UserInfoManager.Refresh();
			
			//-- 2. 탐색 완료 예상 시간 
			m_Point.m_ExploreEndTime	= DateTime.Now.Add(packet.Data.UserRunningTreasure.CompleteLeftTime);

			List<TreasureEventInfo>	list_Event	= new List<TreasureEventInfo>();

			//-- 3. 사제단이 탐색하며 실행할 이벤트
			for( int i = 0; i < packet.Data.UserRunningTreasure.TreasureCheckPointList.Count; ++ i )
			{
				UserRunningTreasure.UserTreasureCheckPoint item	= packet.Data.UserRunningTreasure.TreasureCheckPointList[i];
		
				TreasureEventInfo	event_Item	= new TreasureEventInfo();
				// The first checkpoint is START, the last is COMPLETE and those in between are
				// EVENT. Four checkpoints give START, EVENT, EVENT, COMPLETE. A single checkpoint
				// is START, because the first test wins.
				event_Item.m_Type		= i == 0 ? TreasureEventInfo.PointType.START : i == packet.Data.UserRunningTreasure.TreasureCheckPointList.Count - 1 ? TreasureEventInfo.PointType.COMPLETE : TreasureEventInfo.PointType.EVENT;
				// Every event gets the same checkpoint group id. They differ only by sub id and
				// reward.
				event_Item.m_EventId	= packet.Data.UserRunningTreasure.TreasureCheckPointGroupId;
				event_Item.m_EventSubId	= item.TreasureCheckPointSubId;
				event_Item.m_ItemType	= item.TreasureRewardSlot.RewardType;
				event_Item.m_ItemCount	= item.TreasureRewardSlot.ItemCount;
				event_Item.m_ItemUid	= item.TreasureRewardSlot.ItemId;
				event_Item.m_SlotKey	= item.TreasureRewardSlot.StorageSlotKey;
				list_Event.Add(event_Item);

				Debug.Log(string.Format("event group id : {0}, type : {1}, event sub id : {2}, item type : {3}, item count : {4}", packet.Data.UserRunningTreasure.TreasureCheckPointGroupId,
																																	event_Item.m_Type,
																																	item.TreasureCheckPointSubId,
																																	item.TreasureRewardSlot.RewardType,
																																	item.TreasureRewardSlot.ItemCount)
				);
			}			
			
			// The event list and dialogue are set before StartExplore, so the point holds them
			// when the exploration begins.
			m_Point.m_list_EventResult	= list_Event;
			m_Point.SetDialogue();
			m_Point.StartExplore();
			Onclick_Hide();

			//-- 4. 사제단 최신화
			m_Map.Refresh();
			// Called with the updated point, so the info panel shows the started exploration.
			RootviewDictionary.Treasure.Onclick_SelectInfo(m_Point);
			
			//--술집 사제단용 : 사제단 완료 최신화
			Tavern	tavern = ObjectFinder.Seek(GameObject.Find("Buildings"), new string[]{"Tavern"}).GetComponent<Tavern>();
			tavern.m_Complete_TreasureCount ++;
		}
		else
		{
			Debug.Log("TreasureStartResponse " + (TreasureStartResponse.Result)packet.Data.ResultNumber);
		}
	}
	
	/// <summary>
	/// Checks the requirements in order (mandrakes, item, currency) and stops at the first failure.
	/// The first two failures show their own message. A currency failure returns without any
	/// message from this method.
	/// </summary>
	private bool	CheckExplore()
	{
		bool	mandEnough	= m_Point.m_MandArray.Count >= m_Point.m_MandNeedCount;

		if (!mandEnough)
		{
			List<mbox_Window_Confirm.OnEndDelegate>	list_Func	= new List<mbox_Window_Confirm.OnEndDelegate>();
			list_Func.Add(() => {});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(2422), list_Func);	//-- 하우스에 만드라고라가 존재하지 않습니다
			return false;
		}

		bool	itemEnough	=	InventoryManager.GetResourceAmount(m_Point.m_PayItemUid) >= m_Point.m_PayItemCount;
		// A pay item UID of 0 means no item is required, so the item check always passes.
		if (m_Point.m_PayItemUid == 0)
			itemEnough = true;
		if (!itemEnough)
		{
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2423));	//-- 아이템이 부족합니다
			return false;
		}
		
		// Any cost type other than "coin" is checked as cash.
		bool	costEnough	= UserInfoManager.CheckCurrencyEnough(m_Point.m_CostType.Equals("coin") ? CostType.COIN : CostType.CASH, m_Point.m_Cost);
		if (!costEnough)
			return false;

		return true;
	}
}
