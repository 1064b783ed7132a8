/*
 * A Unity shop panel for one event product, keyed by this GameObject's name parsed as an int.
 * Setting lazily runs Init and records the event's deadline, and Update then counts down on the
 * label until the event expires. OnClickPurchase looks up the event in the scene scheduler and
 * branches on its cost type. Cash and coin go through a confirm box that sends
 * CashShopBuyProductRequest; real money goes through the store purchaser and then sends the
 * receipt in CashShopBuyCashInAppProductRequestV2. The response handlers mark the event bought,
 * apply rewards and currencies, and close the cash shop.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using IgaworksUnityAOS;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_CashEventSection : MonoBehaviour
{

    /// <summary>
    /// Scene objects resolved once by Init; OnClickPurchase and the response handlers rely on them,
    /// so Setting must have run before any purchase.
    /// </summary>
    rootview_Cashshop m_Cashshop;
    UILabel m_Time;
    List<UserStorageSlot> m_SlotList = new List<UserStorageSlot>();
    List<UserCashShopEventProduct> m_EventList;
    SyleRen.BitList m_CashBuyRecord;
    string m_BuyRecord = string.Empty;
    /// <summary>
    /// Product uid of the last clicked panel, read later inside the confirm callback to pick the
    /// product table type.
    /// </summary>
    private int EventID=-1;
    /// <summary>
    /// Event row chosen in OnClickPurchase and read again by the response handlers, so it must
    /// still describe the clicked event when the server answers.
    /// </summary>
    sschd_City.Data m_EventData = null;
    sschd_City m_Sschd_City;

    /// <summary>
    /// aTime is the absolute expiry moment, cTime the time remaining, and isTime whether a
    /// countdown is running.
    /// </summary>
    TimeSpan cTime;
    DateTime aTime;
    bool isTime=false;

    private bool m_Init = false;
    /// <summary>
    /// Finds the scheduler, the cash shop root and this panel's time label by path, and hides the
    /// label.
    /// </summary>
    private void Init()
    {
        m_Sschd_City = ObjectFinder.Seek(GameObject.Find("System"), new[] {"Tools", "SceneScheduler" }).GetComponent<sschd_City>();
        m_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_Cashshop" }).GetComponent<rootview_Cashshop>();
        m_Time = ObjectFinder.Seek(gameObject, new[] { "lbl_Time" }).GetComponent<UILabel>
        ();
        m_Time.gameObject.SetActive(false);
    }

    
    
    /// <summary>
    /// Called from outside with the current event products and purchase bit list; Update stays idle
    /// until the first call sets m_Init.
    /// </summary>
    public void Setting(List<UserCashShopEventProduct> eventList, SyleRen.BitList bitList, bool limit = false)
    {
        if(!m_Init)
        {
            m_Init = true;
            Init();
        }

        m_EventList = eventList;
        m_CashBuyRecord = bitList;
        
        // The object name must be a plain integer such as "3", or int.Parse throws; that number is
        // matched against CashShopProductUid.
        int sku = int.Parse(gameObject.name);
        for(int i = 0; i<m_EventList.Count; i++)
        {
            if (m_EventList[i].CashShopProductUid == sku)
            {
                // Turns the relative time left into an absolute deadline, e.g. EventLeftTime of 2h
                // gives now+2h, so cTime is about 2h and the countdown starts. If no entry
                // matches, isTime keeps its previous value.
                aTime = DateTime.Now.Add(m_EventList[i].EventLeftTime);
                cTime = aTime - System.DateTime.Now;
                if (cTime.TotalSeconds > 0)
                {
                    isTime = true;
                }
                else
                {
                    isTime = false;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Recomputes the remaining time each frame from the fixed deadline rather than decrementing,
    /// so frame timing does not drift the display.
    /// </summary>
    void Update()
    {
        if (m_Init)
        {
            if (isTime)
            {
                cTime = aTime - System.DateTime.Now;

                if (cTime.TotalSeconds <= 0)
                {
                    // Marks bit name-1 in the scheduler's purchase record (object "3" sets bit 2),
                    // rebuilds the event list, and hides the shop and the label.
                    m_Sschd_City.m_CashBuyRecord.SetEnable(int.Parse(gameObject.name) - 1);
                    m_Sschd_City.SetEventList();

                    m_Cashshop.gameObject.SetActive(false);
                    m_Time.gameObject.SetActive(false);
                }
                else if (cTime.Days != 0)
                {
                    m_Time.text = string.Format(TextConvertor.Load(1315), cTime.TotalDays);
                }
                else
                {
                    // Under a day, Days is 0 so the first argument is just Hours; 5h 3m 20s left
                    // formats as 5, 3, 20.
                    m_Time.text = string.Format(TextConvertor.Load(1314), cTime.Days * 24 + cTime.Hours, cTime.Minutes, cTime.Seconds);
                }
            }
        }
    }

    /// <summary>
    /// obj is the clicked button; its name becomes CashShopProductId, while this panel's name
    /// selects the scheduler event.
    /// </summary>
    public void OnClickPurchase(GameObject obj)
    {
        List<UserStorageSlot> slotList;
        int sku = int.Parse(gameObject.name);
        EventID = sku;
        // If no scheduler event has this uid, m_EventData keeps whatever it held from an earlier
        // call.
        for (int i = 0; i < m_Sschd_City.m_Event.Count; i++)
        {
            if (m_Sschd_City.m_Event[i].uid == sku)
            {
                m_EventData = m_Sschd_City.m_Event[i];
                break;
            }
        }

        Debug.Log("m_EventData.uid = " + m_EventData.uid);

        // Reward slots are built from the event's reward_item; if the inventory check fails, the
        // purchase stops here.
        slotList = InventoryManager.GetUserStorageSlotList(m_EventData.reward_item);
        if (InventoryManager.CheckRewardInventoryAvailable(slotList) == false)
        {
            return;
        }

        // The confirm box receives two callbacks: the first builds and sends the request, the
        // second is empty.
        List<mbox_Window_Confirm.OnEndDelegate> onEndDelegateList = new List<mbox_Window_Confirm.OnEndDelegate>();
        if (m_EventData.cost_type == "cash")
        {
            // Stops before any dialog if the player's cash is below cost_amount.
            if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_EventData.cost_amount))
            {
                return;
            }

            onEndDelegateList.Add(() =>
            {
                CashShopBuyProductRequest request = default(CashShopBuyProductRequest);
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                request.CurrentCash = UserInfoManager.prop_Cash;
                request.CurrentCoin = UserInfoManager.prop_Coin;
                request.CashShopProductId = int.Parse(obj.name);
                // Each non-matching entry writes RECORD as a default; the matching entry
                // overwrites it and breaks. A match at index 2 leaves RECORD from indices 0 and 1,
                // then sets its own type. With an empty list the field stays at its default.
                for (int i = 0; i < m_EventList.Count; i++)
                {
                    if (m_EventList[i].CashShopProductUid == EventID)
                    {
                        request.CashShopProductTableType = m_EventList[i].CashShopProductTableType;
                        break;
                    }
                    request.CashShopProductTableType = CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
                }
                // The currency spent is cash at the event's cost; reward_currency_amount is sent
                // as the acquired amount with type NONE.
                request.AcquireCurrency.CostType = CostTypes.NONE;
                request.UseCurrency.CostType = CostTypes.CASH;
                request.UseCurrency.Cost = m_EventData.cost_amount;
                request.AcquireCurrency.Cost = m_EventData.reward_currency_amount;
                request.EventCashShopProductKey = 0;
                request.AcquireRewardStorageSlotList = slotList;
                // The reply is handled by response_CashShopBuyProductResponse.
                Undisposables.m_NetworkManager.Send<CashShopBuyProductRequest, CashShopBuyProductResponse>(request, response_CashShopBuyProductResponse);
            });

            onEndDelegateList.Add(() =>
            {

            });

            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1310), m_EventData.cost_format), onEndDelegateList);
        }
        else if (m_EventData.cost_type == "coin")
        {
            // Same flow as the cash branch, but it checks and spends coin and uses confirm text
            // 1309.
            if (!UserInfoManager.CheckCurrencyEnough(CostType.COIN, m_EventData.cost_amount))
            {
                return;
            }

            onEndDelegateList.Add(() =>
            {
                CashShopBuyProductRequest request = default(CashShopBuyProductRequest);
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                request.CurrentCash = UserInfoManager.prop_Cash;
                request.CurrentCoin = UserInfoManager.prop_Coin;
                request.CashShopProductId = int.Parse(obj.name);
                for (int i = 0; i < m_EventList.Count; i++)
                {
                    if (m_EventList[i].CashShopProductUid == EventID)
                    {
                        request.CashShopProductTableType = m_EventList[i].CashShopProductTableType;
                        break;
                    }
                    request.CashShopProductTableType = CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
                }
                request.AcquireCurrency.CostType = CostTypes.NONE;
                request.UseCurrency.CostType = CostTypes.COIN;
                request.UseCurrency.Cost = m_EventData.cost_amount;
                request.AcquireCurrency.Cost = m_EventData.reward_currency_amount;
                request.EventCashShopProductKey = 0;
                request.AcquireRewardStorageSlotList = slotList;

                Undisposables.m_NetworkManager.Send<CashShopBuyProductRequest, CashShopBuyProductResponse>(request, response_CashShopBuyProductResponse);
            });

            onEndDelegateList.Add(() =>
            {

            });

            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(1309), m_EventData.cost_format), onEndDelegateList);
        }
        else if (m_EventData.cost_type == "realmoney" )
        {
            string sheetName = null;
            sheetName = "CashShop_InAppProducts_Google";
            // Reads the event's record row by uid and its Google in-app row; each Step moves to
            // the first result row before the Get calls.
            SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType", string.Format("uid = {0}", m_EventData.uid));
            queryResult.Step();

            SQLiteQuery queryResult2;
            queryResult2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, sheetName, string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'RECORD'", m_EventData.uid));
            queryResult2.Step();


            var item = new CashShopItem();

            // Maps the text cost type to the enum: "cash" to CASH, "realmoney" to REALMONEY,
            // anything else to NONE.
            item.m_CurrencyType = queryResult.GetString("cost_type").Equals("cash") ? CostTypes.CASH :
                                  queryResult.GetString("cost_type").Equals("realmoney") ? CostTypes.REALMONEY :
                                  CostTypes.NONE;

            // Maps the reward currency: "cash" to CASH, "coin" to COIN, anything else to NONE.
            item.m_RewardType = queryResult.GetString("reward_currency_type").Equals("cash") ? CostTypes.CASH :
                                queryResult.GetString("reward_currency_type").Equals("coin") ? CostTypes.COIN :
                                CostTypes.NONE;
    
            item.m_RewardList = InventoryManager.GetUserStorageSlotList(m_EventData.reward_item);
            item.m_RewardAmount = queryResult.GetInteger("reward_currency_amount");
            item.m_TableType = CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
            
            item.m_Uid = m_EventData.uid;
            // iap_id is the store SKU that the purchaser buys.
            item.m_Sku = queryResult2.GetString("iap_id");
            queryResult2.Release();
            queryResult.Release();
            Debug.Log("item.m_Uid = " + item.m_Uid + " / item.m_Sku = " + item.m_Sku);
            request_CashShopBuyCashInAppProductRequest(item);
        }
    }
    /// <summary>
    /// Blocks the scene while the store purchase runs. Failures unblock it here, while on success
    /// it stays blocked until the server response handler unblocks it.
    /// </summary>
    public void request_CashShopBuyCashInAppProductRequest(CashShopItem arg_Item)
    {
        Debug.Log("&& 111111111111");
        LoadingIndicator.BlockScene();
        
        m_Cashshop.m_Purchaser.Purchase(arg_Item, (type, result, purchasedItem, token, orderId) =>
        {
            Debug.Log("Purchase ended " + result);
            if (result == Purchaser.Result.SUCCESS)
            {
                
                // Builds the receipt request: nothing is spent in game (UseCurrency NONE, 0), and
                // the server is given the store type, the receipt token and the order id.
                CashShopBuyCashInAppProductRequestV2 request = default(CashShopBuyCashInAppProductRequestV2);
                request.UserKey = UserInfoManager.m_UserKey;
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                request.MaketType = type;
                request.CashShopProductTableType = purchasedItem.m_TableType;
                request.CashShopProductId = purchasedItem.m_Uid;
                request.AcquireCurrency = new UserCost();
                request.AcquireCurrency.CostType = purchasedItem.m_RewardType;
                request.AcquireCurrency.Cost = purchasedItem.m_RewardAmount;
                request.UseCurrency = new UserCost(CostTypes.NONE, 0);
                request.ReceiptToken = token;
                request.OrderId = orderId;
                request.CurrentCash = UserInfoManager.prop_Cash;
                request.CurrentCoin = UserInfoManager.prop_Coin;

                Debug.Log("&& 55555555555555");

                Debug.Log("purchasedItem.m_Uid = " + purchasedItem.m_Uid + "/ orderId = " + orderId);

                // Sent as a user system packet; response_CashShopBuyCashInAppProductResponse
                // handles the reply.
                Undisposables.m_NetworkManager.SendUserSystemPacket<CashShopBuyCashInAppProductRequestV2, CashShopBuyCashInAppProductResponseV2>(request, response_CashShopBuyCashInAppProductResponse);

                // Reports the purchase to Adbrix with the product name and adbrix_price from the
                // local record table, quantity 1, in KRW; double.Parse throws if adbrix_price is
                // not numeric.
                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType", string.Format("uid = '{0}'", purchasedItem.m_Uid));
                query.Step();
                IgaworksUnityPluginAOS.Adbrix.purchase(orderId, purchasedItem.m_Uid.ToString(), query.GetString("name"), double.Parse(query.GetString("adbrix_price")), 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, string.Format("{0}.", purchasedItem.m_RewardType));
                query.Release();
            }
            else
            {
                // Fail
                if (result == Purchaser.Result.USER_CANCELED)
                {
                    // A user cancel shows text 1306; any other failure shows 1307.
                    Debug.Log("&& 33333333333");
                    LoadingIndicator.UnblockScene();
                    MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1306));
                }
                else
                {
                    Debug.Log("&& 4444444444");
                    LoadingIndicator.UnblockScene();
                    MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1307));
                }
            }
        });

        // Clears only the local parameter; Purchase already holds the item and passes it back as
        // purchasedItem.
        arg_Item = null;
    }

    /// <summary>
    /// Result 0 means success; the scene is unblocked first in every case.
    /// </summary>
    private void response_CashShopBuyCashInAppProductResponse(BinaryPacket<CashShopBuyCashInAppProductResponseV2> packet)
    {
        Debug.Log("CashShopBuyCashInAppProductResponse : " + (CashShopBuyCashInAppProductResponseV2.Result)packet.Data.ResultNumber);
        LoadingIndicator.UnblockScene();

        if (packet.Data.ResultNumber == 0)
        {
            Debug.Log("&& 66666666666666");
            // Stores the server's new transaction serial so the next request carries it.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Bit uid-1 is the event's purchased flag. When the passed-in list does not show it
            // yet, the handler sets it in the scheduler record, removes only the first server
            // event with the returned product id, and refreshes the event list and right-side
            // event view.
            if (!m_CashBuyRecord.IsEnable(m_EventData.uid - 1))
            {
                m_Sschd_City.m_CashBuyRecord.SetEnable(m_EventData.uid - 1);
                for (int i = 0; i < m_Sschd_City.m_ServerEventList.Count; i++)
                {
                    if(m_Sschd_City.m_ServerEventList[i].CashShopProductUid == packet.Data.CashShopProductId)
                    {
                        m_Sschd_City.m_ServerEventList.Remove(m_Sschd_City.m_ServerEventList[i]);
                        break;
                    }
                }
                m_Sschd_City.SetEventList();
                ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_Event_RightSide" }).GetComponent<rootview_Event_RightSide>().Setting();

            }

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1312));
            // Adds each reward to the inventory, then sets cash and coin from the changed currency
            // list; other cost types in that list are ignored.
            foreach (var v in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(v);
            }
            for (int i = 0; i < packet.Data.ChangedResultCurrencyList.Count; i++)
            {
                switch (packet.Data.ChangedResultCurrencyList[i].CostType)
                {
                    case CostTypes.CASH:
                        UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                    case CostTypes.COIN:
                        UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                }
            }
            UserInfoManager.Refresh();

            // Closes the cash shop only on success; on failure it stays open and shows text 1307
            // with the result name.
            m_Cashshop.OnClick_Close();
        }
        else
        {
            Debug.Log("&& 7777777777777");
            MessageBoxManager.ShowSimpleCheckBox(string.Format(TextConvertor.Load(1307) + "\n {0}", "CashShopBuyCashInAppProductResponse\n " + (CashShopBuyCashInAppProductResponseV2.Result)packet.Data.ResultNumber));
        }
    }

    /// <summary>
    /// Handles the reply to a cash or coin purchase with the same success steps as the in-app
    /// handler.
    /// </summary>
    private void response_CashShopBuyProductResponse(BinaryPacket<CashShopBuyProductResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // 이벤트 refresh 후 이벤트페이지 refresh
            if (!m_CashBuyRecord.IsEnable(m_EventData.uid - 1))
            {
                m_Sschd_City.m_CashBuyRecord.SetEnable(m_EventData.uid - 1);
                for (int i = 0; i < m_Sschd_City.m_ServerEventList.Count; i++)
                {
                    if (m_Sschd_City.m_ServerEventList[i].CashShopProductUid == packet.Data.CashShopProductId)
                    {
                        m_Sschd_City.m_ServerEventList.Remove(m_Sschd_City.m_ServerEventList[i]);
                    }
                }
                m_Sschd_City.SetEventList();
                ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_Event_RightSide" }).GetComponent<rootview_Event_RightSide>().Setting();
            }
            

            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1312));
            foreach (var v in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(v);
            }
            for (int i = 0; i < packet.Data.ChangedResultCurrencyList.Count; i++)
            {
                switch (packet.Data.ChangedResultCurrencyList[i].CostType)
                {
                    case CostTypes.CASH:
                        UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                    case CostTypes.COIN:
                        UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
                        break;
                }
            }
            UserInfoManager.Refresh();

            m_Cashshop.OnClick_Close();
        }
        else
        {
            // On failure this path only logs the result; no dialog is shown.
            Debug.Log((CashShopBuyProductResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// On success, stores the new transaction serial, the bag level and its capacity, shows text
    /// 1518 and refreshes the user info view.
    /// </summary>
    private void response_InventoryUpgradeResponse(BinaryPacket<ResourceInventoryUpgradeResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1518));

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            InventoryManager.m_bagExpansionCurrLevel = packet.Data.ResourceInventoryLevel;
            InventoryManager.m_Bag_MaxItemCount = packet.Data.MaxResourceItemCountCapacity;

            // A COIN change updates coin; any other cost type is written to cash.
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            }
            else
            {
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            }
            ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_UserInfo" }).GetComponent<rootview_UserInfo>().Refresh();
        }
        else
        {
            Debug.Log((ResourceInventoryUpgradeResponse.Result)packet.Data.ResultNumber);
        }
    }
    
}
