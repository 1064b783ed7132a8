/*
 * Drives one cash shop slot: it caches the slot's widgets, asks for confirmation when the slot is
 * tapped, and starts the purchase. A slot named Limited buys record product 1 through an in-app
 * request. Otherwise the slot name gives the product uid, and the purchase icon tells a star
 * product, bought in-app, from a coin product, bought with cash through a server request. The
 * server reply to a coin purchase updates the balances, the inventory and the user info display.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

public class view_CashShopSection : MonoBehaviour
{
	private rootview_Cashshop m_Cashshop;
	private UILabel      m_RewardAmount;
	private UISprite     m_ItemImg;
	private UISprite     m_State1;
	private UISprite     m_State2;
	private UILabel      m_CostAmount;
	private UILabel      m_Time;
	private GameObject   m_Icon;
	private TimeSpan     cTime = TimeSpan.Zero;
	private DateTime     aTime = new DateTime();
	public UserCashShopEventProduct m_Event;
	private bool isTime = false;
   
	private void Awake()
	{
		//이벤트 안에서 쓰기때문에 나뉜다.
		m_Cashshop   = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Cashshop").GetComponent<rootview_Cashshop>();
		m_RewardAmount   = ObjectFinder.Seek(gameObject,"lbl_RewardAmount").GetComponent<UILabel>();
		m_ItemImg        = ObjectFinder.Seek(gameObject,"img_Item").GetComponent<UISprite>();
		m_State1         = ObjectFinder.Seek(gameObject,"img_State1").GetComponent<UISprite>();
		m_State2         = ObjectFinder.Seek(gameObject,"img_State2").GetComponent<UISprite>();
		m_CostAmount     = ObjectFinder.Seek(gameObject,"btn_Purchase","lbl_Price").GetComponent<UILabel>();
		m_Time           = ObjectFinder.Seek(gameObject,"lbl_Time").GetComponent<UILabel>();
		m_Icon           = ObjectFinder.Seek(gameObject,"btn_Purchase","img_icon");

		// Status images and the timer start hidden; view_CashShop hides them again each time it
		// fills the slot.
		m_State1.gameObject.SetActive(false);
		m_State2.gameObject.SetActive(false);
		m_Time.gameObject.SetActive(false);
	}

	public void OnClick_Item(GameObject obj)
	{
		List<mbox_Window_Confirm.OnEndDelegate> response = new List<mbox_Window_Confirm.OnEndDelegate>();

		if (obj.name.Contains("Limited"))
		{
			int RewardAmount = 0;
			int CostAmount = 0;

			// The record row is read now and its values are captured by the confirm delegate,
			// because the query is released before the box shows.
			SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_RecordType",string.Format("tab_type = '{0}' and uid='{1}'","cash",1),false,"*");
			query.Step();
			RewardAmount = query.GetInteger("reward_currency_amount");
			CostAmount = query.GetInteger("cost_amount");
			string rewardCurrencyType = query.GetString("reward_currency_type");
			string rewardItem = query.GetString("reward_item");
			string currencytype = query.GetString("cost_type");

			query.Release();

			response.Add(delegate() {
				//리워드 입니다.
				string CurrencyType = null;
				CurrencyType = "CashShop_InAppProducts_Google";

				SQLiteQuery query1 = LocalDBManager.GetQueryResult(
					QueryBuilder.Style.SELECT,
					CurrencyType,
					string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'RECORD'", 1),
					false,
					"*");

				query1.Step();

				CashShopItem item = new CashShopItem();
				// Cost type strings map to enums; any other value becomes NONE.
				item.m_CurrencyType  = currencytype.Equals("cash") ? CostTypes.CASH : currencytype.Equals("realmoney") ? CostTypes.REALMONEY : CostTypes.NONE;
				item.m_RewardType    = rewardCurrencyType.Equals("cash") ? CostTypes.CASH : rewardCurrencyType.Equals("coin") ? CostTypes.COIN : CostTypes.NONE;
				item.m_RewardList    = InventoryManager.GetUserStorageSlotList(rewardItem);
				item.m_RewardAmount = RewardAmount;
				item.m_TableType    = CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
				item.m_Uid          = 1;
				item.m_Sku          = query1.GetString("iap_id");
				
				query1.Release();

				// Marks the pending in-app request as the record purchase before it is sent.
				m_Cashshop.m_Record = true;
				m_Cashshop.request_CashShopBuyCashInAppProductRequest(item);
			});

			response.Add(delegate() {
				return;
				//return로 딜리게이트를 탈출해도 창을 닫을 수 있는 건 MessageBoxManager에서 그 역할을 하는 것입니다.
			});

			UserStorageSlot RewardStorage = InventoryManager.GetUserStorageSlotList(rewardItem)[0];

			// Reward item id 1 is labelled with text 14, any other id with text 15.
			string LimitedRewardString = string.Format("{0} {1}", RewardStorage.Count, RewardStorage.Id == 1 ? TextConvertor.Load(14) : TextConvertor.Load(15));

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1310), LimitedRewardString), response);

			return;
		}

		// true for a star product, whose purchase icon view_CashShop hides; false for a coin
		// product.
		bool type = !ObjectFinder.Seek(obj,"btn_Purchase","img_icon").activeSelf;

		// The slot name must be the numeric uid set by view_CashShop.CreateProduct, or int.Parse
		// throws.
		int _Uid = int.Parse(obj.name);

		SQLiteQuery cQuery;

		if (!type)
		{
			cQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType",string.Format("tab_type = '{0}' and uid='{1}'","coin",_Uid),false,"*");
		}
		else
		{
			cQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType",string.Format("tab_type = '{0}' and uid='{1}'","cash",_Uid),false,"*");
		}

		cQuery.Step();

		Debug.Log(LocalDBManager.m_LastCalledQueryString);

		// Runs only after the player confirms, when cQuery has been released, so the row is
		// queried again here.
		response.Add(delegate() {
			//팝업창으로 아이템의 기본정보를 묻습니다.
			SQLiteQuery query;

			if(!type)
			{
				query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType",string.Format("tab_type = '{0}' and uid='{1}'","coin",_Uid),false,"*");
			}
			else
			{
				query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"CashShop_NormalType",string.Format("tab_type = '{0}' and uid='{1}'","cash",_Uid),false,"*");
			}
			
			query.Step();

			string CostType = query.GetString("cost_type");

			if (!type)
			{
				CashShopBuyProductRequest buyCoinRequest = new CashShopBuyProductRequest();
				// Sends the current serial and balances; on success the reply's serial replaces
				// the stored one.
				buyCoinRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				buyCoinRequest.CurrentCash = UserInfoManager.prop_Cash;
				buyCoinRequest.CurrentCoin = UserInfoManager.prop_Coin;
				buyCoinRequest.CashShopProductId = _Uid;
				buyCoinRequest.CashShopProductTableType = CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
				// A coin product is paid in cash: reward_currency_amount is the coins gained and
				// cost_amount the cash spent.
				buyCoinRequest.AcquireCurrency.CostType = CostTypes.COIN;
				buyCoinRequest.UseCurrency.CostType = CostTypes.CASH;
				buyCoinRequest.AcquireRewardStorageSlotList = new List<UserStorageSlot>();

				buyCoinRequest.AcquireCurrency.Cost = query.GetInteger("reward_currency_amount");
				buyCoinRequest.UseCurrency.Cost = query.GetInteger("cost_amount");
				buyCoinRequest.EventCashShopProductKey = 0;

				Undisposables.m_NetworkManager.Send<CashShopBuyProductRequest, CashShopBuyProductResponse>(
					buyCoinRequest,
					new PacketParserObjectEx<BinaryPacket<CashShopBuyProductResponse>, PacketBinaryHeader, CashShopBuyProductResponse>.PacketHandler(
						this.response_CashShopBuyProductResponse));
			}
			else
			{
				string CurrencyType = null;
				CurrencyType = "CashShop_InAppProducts_Google";

				SQLiteQuery cquery = LocalDBManager.GetQueryResult(
					QueryBuilder.Style.SELECT,
					CurrencyType,
					string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'NORMAL'", _Uid),
					false,
					"*");

				cquery.Step();
				
				CashShopItem item = new CashShopItem();
				item.m_CurrencyType  = CostType.Equals("cash") ? CostTypes.CASH : CostType.Equals("realmoney") ? CostTypes.REALMONEY : CostTypes.NONE;
				item.m_RewardType    = query.GetString("reward_currency_type").Equals("cash") ? CostTypes.CASH : query.GetString("reward_currency_type").Equals("coin") ? CostTypes.COIN : CostTypes.NONE;                  
				item.m_RewardList    = InventoryManager.GetUserStorageSlotList(query.GetString("reward_item"));
				item.m_RewardAmount = query.GetInteger("reward_currency_amount");
				item.m_TableType    = CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
				item.m_Uid          = _Uid;
				// The SKU comes from the Google in-app table row linked to this NORMAL uid.
				item.m_Sku          = cquery.GetString("iap_id");
				
				cquery.Release();

				m_Cashshop.request_CashShopBuyCashInAppProductRequest(item);
			}
			return;
		});

		response.Add(delegate() {
			return;
			//return로 딜리게이트를 탈출해도 창을 닫을 수 있는 건 MessageBoxManager에서 그 역할을 하는 것입니다.
		});

		string RewardString;

		if (!type)
		{
			RewardString = string.Format("{0} {1}", cQuery.GetInteger("reward_currency_amount"), TextConvertor.Load(14));
		}
		else
		{
			RewardString = string.Format("{0} {1}", cQuery.GetInteger("reward_currency_amount"), TextConvertor.Load(15));
		}

		// Text 1310 is formatted with the reward amount and currency name, e.g. the amount
		// followed by text 14 for coins.
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1310), RewardString), response);

		cQuery.Release();
	}

	void response_CashShopBuyProductResponse(BinaryPacket<CashShopBuyProductResponse> packet)
	{
		// On success, the new transaction serial, balances and rewards are applied before the
		// display refresh.
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			for(int i=0; i< packet.Data.ChangedResultCurrencyList.Count; i++)
			{
				switch (packet.Data.ChangedResultCurrencyList[i].CostType)
				{
					case CostTypes.CASH:
						// Balances are set to the returned Cost values, not added to.
						UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
						break;
					
					case CostTypes.COIN:
						UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
						// The toast shows the amount from ChangeCurrencyList at the same index.
						MessageBoxManager.ShowToastMessageBox(string.Format(TextConvertor.Load(1514), packet.Data.ChangeCurrencyList[i].Cost));
						break;

					case CostTypes.REALMONEY:
						break;

					case CostTypes.NONE:
						break;
				}
			}

			foreach(RewardNormalTypeResultUnit unit in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(unit);
			}

			UserInfoManager.Refresh();
		}
		else
		{
			// A failure logs the result's enum name; only 5100 also shows a message, text 45.
			Debug.Log((CashShopBuyProductResponse.Result)packet.Data.ResultNumber);

			if(packet.Data.ResultNumber == 5100)
			   MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(45));
		}
	}
}
