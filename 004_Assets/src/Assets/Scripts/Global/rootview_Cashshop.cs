/*
 * Drives the cash shop screen: it switches between four tabs that share two content views, shows
 * the player's star and coin balances, and runs in-app purchases through to the server. Scene
 * objects are looked up lazily by Init the first time RefreshStarCoin or ChangeTab runs, guarded
 * by m_Init, so any path that reaches the fields must go through one of those two first. A
 * purchase passes from request_CashShopBuyCashInAppProductRequest to the Purchaser callback, which
 * sends a V2 packet. The server's reply arrives in response_CashShopBuyCashInAppProductResponse,
 * which applies rewards and balances. The scene stays blocked from the purchase start until the
 * purchase fails or that reply comes back.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using IgaworksUnityAOS;
using SyleRen;
using System;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Cashshop : View
{
    public class Data
    {
        public int uid;

        public string is_enable;

        public string is_event;

        public string is_unlimited_buy;

        public string cost_type;

        public int cost_amount;

        public string reward_currency_type;

        public int reward_currency_amount;

        public string reward_item;

        public string sprite_name;
    }

    /// <summary>
    /// Category last passed to ChangeTab; OpenTab reads it to decide which tab and view to light
    /// up.
    /// </summary>
    private CashCategory m_Category;

    private GameObject m_Empty;

    private GameObject m_EventScroll;

    private GameObject m_HelpText;

    /// <summary>
    /// Scene scheduler holding the event list and the cash-buy record flags read during tab changes
    /// and purchase replies.
    /// </summary>
    private sschd_City m_Sschd_City;

    private UILabel m_StarText;

    private UILabel m_CoinText;

    /// <summary>
    /// Event uid chosen by ChangeTab and handed to view_Event.Open when the EVENT tab opens; stays
    /// 0 if no uid was given and no events exist.
    /// </summary>
    private int m_Uid;

    /// <summary>
    /// Set before Init runs so the lookups happen once, whichever of RefreshStarCoin or ChangeTab
    /// is called first.
    /// </summary>
    private bool m_Init;

    [HideInInspector]
    public Purchaser m_Purchaser;

    /// <summary>
    /// Cleared on every purchase outcome; only a successful server reply while it is true enables
    /// record slot 0.
    /// </summary>
    [HideInInspector]
    public bool m_Record;

    /// <summary>
    /// m_Tabs and m_Button are filled in the same order, so index i in each refers to the same
    /// tab_i.
    /// </summary>
    private List<GameObject> m_Tabs = new List<GameObject>();

    private List<UIButton> m_Button = new List<UIButton>();

    /// <summary>
    /// Index 0 is the cash shop view (STAR and COIN), index 1 the event view (COUPON and EVENT).
    /// </summary>
    private List<GameObject> m_View = new List<GameObject>();

    public int prop_SelectedEventUID
    {
        get
        {
            return m_Uid;
        }
    }

    /// <summary>
    /// Resolves every scene object by its path under System or this view's Root. It fails on the
    /// first missing child, so the hierarchy names here must match the prefab.
    /// </summary>
    private void Init()
    {
        m_Sschd_City = ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "SceneScheduler"
        }).GetComponent<sschd_City>();
        m_Purchaser = ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "Purchaser"
        }).GetComponent<Purchaser>();
        m_HelpText = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "lbl_DescBlack"
        });
        GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_Tabs"
        });
        // Each tab contributes its UIButton and its img_Foreground child, which OpenTab uses as
        // the selected-state highlight.
        GameObject gameObject2 = ObjectFinder.Seek(gameObject, "tab_0");
        m_Button.Add(gameObject2.GetComponent<UIButton>());
        gameObject2 = ObjectFinder.Seek(gameObject2, "img_Foreground");
        m_Tabs.Add(gameObject2);
        gameObject2 = ObjectFinder.Seek(gameObject, "tab_1");
        m_Button.Add(gameObject2.GetComponent<UIButton>());
        gameObject2 = ObjectFinder.Seek(gameObject2, "img_Foreground");
        m_Tabs.Add(gameObject2);
        gameObject2 = ObjectFinder.Seek(gameObject, "tab_2");
        m_Button.Add(gameObject2.GetComponent<UIButton>());
        gameObject2 = ObjectFinder.Seek(gameObject2, "img_Foreground");
        m_Tabs.Add(gameObject2);
        
        gameObject2 = ObjectFinder.Seek(gameObject, "tab_3");
        m_Button.Add(gameObject2.GetComponent<UIButton>());
        gameObject2 = ObjectFinder.Seek(gameObject2, "img_Foreground");
        m_Tabs.Add(gameObject2);
        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_CashShop"
        });
        m_View.Add(gameObject2);
        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_Event"
        });
        // The empty placeholder and slot container live under view_Event; ChangeTab toggles them
        // by whether the scheduler has any events.
        m_Empty = ObjectFinder.Seek(gameObject2, new string[1]
        {
            "view_empty"
        });
        m_EventScroll = ObjectFinder.Seek(gameObject2, new string[1]
        {
            "view_SlotContainer"
        });
        m_View.Add(gameObject2);
        // True when at least one of the two star buttons is turned off. Example: free_star true
        // and point_star false gives true, so the remaining visible button is moved to the group's
        // local origin.
        bool flag = !GameSettings.free_star || !GameSettings.point_star;
        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "[btn_group]"
        });
        ObjectFinder.Seek(gameObject2, "Btn_StarFree").SetActive(GameSettings.free_star);
        if (flag)
        {
            // Both buttons are recentred when flag is set, including the one just deactivated,
            // which has no visible effect.
            ObjectFinder.Seek(base.gameObject, new string[3]
            {
                "Root",
                "[btn_group]",
                "Btn_StarFree"
            }).transform.localPosition = Vector2.zero;
        }
        ObjectFinder.Seek(gameObject2, "Btn_PointStar").SetActive(GameSettings.point_star);
        if (flag)
        {
            ObjectFinder.Seek(base.gameObject, new string[3]
            {
                "Root",
                "[btn_group]",
                "Btn_PointStar"
            }).transform.localPosition = Vector2.zero;
        }
        gameObject2 = ObjectFinder.Seek(base.gameObject, new string[1]
        {
            "Money"
        });
        m_StarText = ObjectFinder.Seek(gameObject2, new string[2]
        {
            "[group_star]",
            "lbl_value"
        }).GetComponent<UILabel>();
        m_CoinText = ObjectFinder.Seek(gameObject2, new string[2]
        {
            "[group_coin]",
            "lbl_value"
        }).GetComponent<UILabel>();
    }

    /// <summary>
    /// Activates the object before RefreshStarCoin so the first call can run Init on live children,
    /// then lets the base View finish showing.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        base.gameObject.SetActive(true);
        RefreshStarCoin();
        base.Show(arg_Params);
    }

    public override void Hide()
    {
        // Releasing the event view's loaded texture on hide keeps it from staying in memory while
        // the shop is closed.
        view_Event component = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_Event"
        }).GetComponent<view_Event>();
        if (component.m_RefTexture != null)
        {
            component.m_RefTexture.mainTexture = null;
            UnityEngine.Object.DestroyImmediate(component.m_RefTexture.mainTexture, true);
            // UnloadUnusedAssets frees assets no longer referenced once the widget's main texture
            // has been cleared.
            Resources.UnloadUnusedAssets();
            component.m_RefTexture = null;
        }
        base.Hide();
    }

    /// <summary>
    /// Also the usual entry point for lazy initialisation, since Show calls it.
    /// </summary>
    public void RefreshStarCoin()
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }
        // "#,##0" groups thousands and keeps at least one digit: 1234567 becomes "1,234,567" under
        // a comma-grouping culture, and 0 becomes "0".
        m_StarText.text = UserInfoManager.m_Cash.ToString("#,##0");
        m_CoinText.text = UserInfoManager.m_Coin.ToString("#,##0");
    }

    /// <summary>
    /// A uid of 0 means "no specific event": the first scheduled event is picked when one exists.
    /// Otherwise the given uid is kept, even if it is 0.
    /// </summary>
    public void ChangeTab(CashCategory arg_Category, int uid = 0)
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }
        if (uid == 0 && m_Sschd_City.m_Event.Count != 0)
        {
            m_Uid = m_Sschd_City.m_Event[0].uid;
        }
        else
        {
            m_Uid = uid;
        }
        // The placeholder shows when the scheduler's event list is empty, and the slot scroll
        // shows otherwise. This holds for every category, not only EVENT.
        if (ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "SceneScheduler"
        }).GetComponent<sschd_City>().m_Event.Count == 0)
        {
            m_Empty.SetActive(true);
            m_EventScroll.SetActive(false);
        }
        else
        {
            m_Empty.SetActive(false);
            m_EventScroll.SetActive(true);
        }
        m_Category = arg_Category;
        OpenTab();
    }

    /// <summary>
    /// First resets all four tabs to unselected (foreground hidden, button clickable, title and
    /// background grey) and hides both views. Then it selects the one matching m_Category.
    /// </summary>
    private void OpenTab()
    {
        for (int i = 0; i < m_Tabs.Count; i++)
        {
            m_Tabs[i].SetActive(false);
            m_Button[i].enabled = true;
            ObjectFinder.Seek(m_Tabs[i].transform.parent.gameObject, new string[1]
            {
                "lbl_Title"
            }).GetComponent<UILabel>().color = Color.gray;
            ObjectFinder.Seek(m_Tabs[i].transform.parent.gameObject, new string[1]
            {
                "img_Background"
            }).GetComponent<UISprite>().color = Color.gray;
            // Guards the view index, because there are four tabs but only two views.
            if (i < m_View.Count)
            {
                m_View[i].SetActive(false);
            }
        }
        // Disabling the selected tab's button stops it being clicked again. A category outside
        // these four leaves every tab unselected and both views hidden.
        switch (m_Category)
        {
            case CashCategory.STAR: 
                m_View[0].SetActive(true);
                m_Tabs[0].SetActive(true);
                m_Button[0].enabled = false;
                ObjectFinder.Seek(m_Tabs[0].transform.parent.gameObject, new string[1]
                {
                    "lbl_Title"
                }).GetComponent<UILabel>().color = Color.white;
                ObjectFinder.Seek(m_Tabs[0].transform.parent.gameObject, new string[1]
                {
                    "img_Background"
                }).GetComponent<UISprite>().color = Color.white;
                m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.STAR);
                // The help label shows for STAR and EVENT and hides for COIN. COUPON leaves it as
                // the previous tab set it.
                m_HelpText.SetActive(true);
                break;
            case CashCategory.COIN: 
                m_View[0].SetActive(true);
                m_Tabs[1].SetActive(true);
                m_Button[1].enabled = false;
                ObjectFinder.Seek(m_Tabs[1].transform.parent.gameObject, new string[1]
                {
                    "lbl_Title"
                }).GetComponent<UILabel>().color = Color.white;
                ObjectFinder.Seek(m_Tabs[1].transform.parent.gameObject, new string[1]
                {
                    "img_Background"
                }).GetComponent<UISprite>().color = Color.white;
                m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.COIN);
                m_HelpText.SetActive(false);
                break;
            // COUPON activates the event view without calling Open on it, so the view keeps
            // whatever content it last had.
            case CashCategory.COUPON: 
                m_View[1].SetActive(true);
                m_Tabs[2].SetActive(true);
                m_Button[2].enabled = false;
                ObjectFinder.Seek(m_Tabs[2].transform.parent.gameObject, new string[1]
                {
                    "lbl_Title"
                }).GetComponent<UILabel>().color = Color.white;
                ObjectFinder.Seek(m_Tabs[2].transform.parent.gameObject, new string[1]
                {
                    "img_Background"
                }).GetComponent<UISprite>().color = Color.white;
                break;
            case CashCategory.EVENT: 
                m_View[1].SetActive(true);
                m_Tabs[3].SetActive(true);
                m_Button[3].enabled = false;
                ObjectFinder.Seek(m_Tabs[3].transform.parent.gameObject, new string[1]
                {
                    "lbl_Title"
                }).GetComponent<UILabel>().color = Color.white;
                ObjectFinder.Seek(m_Tabs[3].transform.parent.gameObject, new string[1]
                {
                    "img_Background"
                }).GetComponent<UISprite>().color = Color.white;
                m_View[1].gameObject.GetComponent<view_Event>().Open(m_Uid);
                m_HelpText.SetActive(true);
                break;
        }
    }

    public void OnClick_Close()
    {
        Hide();
        // When the treasure root view exists, the user-info inventory group is re-enabled after
        // the shop closes.
        if (RootviewDictionary.Treasure != null)
        {
            ObjectFinder.Seek(GameObject.Find("UI"), new string[2]
            {
                "rootview_UserInfo",
                "[group_inven]"
            }).SetActive(true);
        }
    }

    public void OnClick_FreeStar()
    {
        GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_freestar"
        });
        // Registers the close handler with the ESC closer so the back key hides this panel.
        // OnClick_CloseFreeStar removes the same delegate, so the two must stay paired.
        ESCWindowCloser.Register(gameObject, OnClick_CloseFreeStar, false);
        gameObject.SetActive(true);
    }

    public void OnClick_CloseFreeStar()
    {
        GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Root",
            "view_freestar"
        });
        ESCWindowCloser.Remove(OnClick_CloseFreeStar);
        gameObject.SetActive(false);
    }

    public void OnClick_IGA()
    {
        Debug.Log("OnClick_Tapjoy");
        // Opens the offerwall through the handler under System/Tools. It then forces a mail
        // refresh so rewards delivered by mail can show up.
        ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "TapjoyUnity"
        }).GetComponent<TapJoyHandler>().ShowOfferwall();
        ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "MailRefreshLooper"
        }).GetComponent<MailRefreshLooper>().ForceRefresh();
    }

    public void OnClick_Appang()
    {
        Debug.Log("OnClick_Appang");
        ObjectFinder.Seek(GameObject.Find("System"), new string[2]
        {
            "Tools",
            "MailRefreshLooper"
        }).GetComponent<MailRefreshLooper>().ForceRefresh();
    }

    /// <summary>
    /// Takes the number after the first four characters of the tab's name: "tab_2" gives "2", which
    /// is parsed and cast to CashCategory. Tab objects must keep that naming.
    /// </summary>
    public void OnClick_Tab(GameObject arg_tab)
    {
        ChangeTab((CashCategory)int.Parse(arg_tab.name.Substring(4)));
    }

    /// <summary>
    /// Blocks the scene for the whole purchase. Failure and cancel unblock it in the callback;
    /// success unblocks it only when the server reply arrives.
    /// </summary>
    public void request_CashShopBuyCashInAppProductRequest(CashShopItem arg_Item)
    {
        LoadingIndicator.BlockScene();
        
        m_Purchaser.Purchase(arg_Item, delegate (MarketTypes type, Purchaser.Result result, CashShopItem purchasedItem, string token, string orderId)
        {
            Debug.Log("Purchase ended " + result);
            if (result == Purchaser.Result.SUCCESS)
            {
                // Only real-money products are reported to the analytics plugin. Any successful
                // result still goes on to send the server request below.
                if (purchasedItem.m_CurrencyType == CostTypes.REALMONEY)
                {

                    int product_uid = 0;
                    // The in-app row maps the item uid to a cash_shop_product_uid. That id is then
                    // looked up in the normal or record product table, picked by the item's table
                    // type, for the name and price to report.
                    SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_InAppProducts", $"uid = '{purchasedItem.m_Uid}'", false, "*");
                    queryResult.Step();
                    product_uid = queryResult.GetInteger("cash_shop_product_uid");
                    queryResult.Release();

                    string table_String = purchasedItem.m_TableType == CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE ? "CashShop_NormalType" : "CashShop_RecordType";
                    SQLiteQuery queryResult2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, table_String, $"uid = '{product_uid}'", false, "*");
                    queryResult2.Step();

                    IgaworksUnityPluginAOS.Adbrix.purchase(orderId, purchasedItem.m_Uid.ToString(), queryResult2.GetString("name"),
                        double.Parse(queryResult2.GetString("adbrix_price")), 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW,
                        $"{purchasedItem.m_RewardType}.");

                    queryResult2.Release();
                }
                // The request sends the reward currency and amount the client expects, a zero
                // real-money cost, the store receipt token and order id, and the current cash and
                // coin balances. It also carries the network manager's current transaction serial.
                VELROVIK.ClientServerPacket.ToServer.CashShopBuyCashInAppProductRequestV2 cashShopBuyCashInAppProductRequestV = default(VELROVIK.ClientServerPacket.ToServer.CashShopBuyCashInAppProductRequestV2);
                cashShopBuyCashInAppProductRequestV.UserKey = UserInfoManager.m_UserKey;
                cashShopBuyCashInAppProductRequestV.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                cashShopBuyCashInAppProductRequestV.MaketType = type;
                cashShopBuyCashInAppProductRequestV.CashShopProductTableType = purchasedItem.m_TableType;
                cashShopBuyCashInAppProductRequestV.CashShopProductId = purchasedItem.m_Uid;
                cashShopBuyCashInAppProductRequestV.AcquireCurrency = default(UserCost);
                cashShopBuyCashInAppProductRequestV.AcquireCurrency.CostType = purchasedItem.m_RewardType;
                cashShopBuyCashInAppProductRequestV.AcquireCurrency.Cost = purchasedItem.m_RewardAmount;
                cashShopBuyCashInAppProductRequestV.UseCurrency = new UserCost(CostTypes.REALMONEY, 0);
                cashShopBuyCashInAppProductRequestV.ReceiptToken = token;
                cashShopBuyCashInAppProductRequestV.OrderId = orderId;
                cashShopBuyCashInAppProductRequestV.CurrentCash = UserInfoManager.prop_Cash;
                cashShopBuyCashInAppProductRequestV.CurrentCoin = UserInfoManager.prop_Coin;
                Undisposables.m_NetworkManager.SendUserSystemPacket<VELROVIK.ClientServerPacket.ToServer.CashShopBuyCashInAppProductRequestV2, VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2>(cashShopBuyCashInAppProductRequestV, new SyleRen.Network.PacketParserObjectEx<SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2>, SyleRen.Network.Packet.Headers.PacketBinaryHeader, VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2>.PacketHandler(this.response_CashShopBuyCashInAppProductResponse));
            }
            else if (result == Purchaser.Result.USER_CANCELED)
            {
                // Cancel and other failures both reset m_Record and unblock the scene. They differ
                // only in the message text shown.
                m_Record = false;
                LoadingIndicator.UnblockScene();
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1306));
            }
            else
            {
                m_Record = false;
                LoadingIndicator.UnblockScene();
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1307));
            }
        });
        arg_Item = null;
    }

    /// <summary>
    /// Unblocks the scene for both outcomes. A result number of 0 is success: the reward is applied
    /// and the balances are updated. Any other value shows the failure message and leaves the
    /// transaction serial unchanged.
    /// </summary>
    private void response_CashShopBuyCashInAppProductResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2> packet)
    {
        Debug.Log("^^^ CashShopBuyCashInAppProductResponse : " + (VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2.Result)packet.Data.ResultNumber);
        LoadingIndicator.UnblockScene();
        if (packet.Data.ResultNumber == 0)
        {
            // Stores the serial returned by the server so the next request sends the updated
            // value.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            Debug.Log("packet.Data.CashShopProductId : " + packet.Data.CashShopProductId);
            Debug.Log("packet.Data.CashShopProductTableType : " + packet.Data.CashShopProductTableType);
            Debug.Log("packet.Data.EventCashShopProductKey : " + packet.Data.EventCashShopProductKey);
            Debug.Log("=== packet.Data.ChangeCurrencyList : " + packet.Data.ChangeCurrencyList.Count);
            foreach (UserCost changeCurrency in packet.Data.ChangeCurrencyList)
            {
                Debug.Log("CostType : " + changeCurrency.CostType);
                Debug.Log("Cost : " + changeCurrency.Cost);
            }
            Debug.Log("=== packet.Data.ChangedResultCurrencyList : " + packet.Data.ChangedResultCurrencyList.Count);
            foreach (UserCost changeResultCurrency in packet.Data.ChangedResultCurrencyList)
            {
                Debug.Log("CostType : " + changeResultCurrency.CostType);
                Debug.Log("Cost : " + changeResultCurrency.Cost);
            }
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1308));
            // For a purchase flagged as a record purchase, record slot 0 is enabled only once.
            // Then the event list, the right-side event panel and the star tab are rebuilt to
            // reflect it.
            if (m_Record)
            {
                m_Record = false;
                if (!m_Sschd_City.m_CashBuyRecord.IsEnable(0))
                {
                    m_Sschd_City.m_CashBuyRecord.SetEnable(0);
                    m_Sschd_City.SetEventList();
                    ObjectFinder.Seek(GameObject.Find("UI"), new string[1]
                    {
                        "rootview_Event_RightSide"
                    }).GetComponent<rootview_Event_RightSide>().Setting();
                    m_View[0].gameObject.GetComponent<view_CashShop>().Open(CashCategory.STAR);
                }
            }
            // Each reward unit in the reply is added to the inventory.
            foreach (RewardNormalTypeResultUnit rewardUnit in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(rewardUnit);
            }
            int num = 0;
            // Each entry is assigned as the new balance, not added, so it holds the final amount.
            // Cost types other than CASH and COIN are ignored here.
            while (num < packet.Data.ChangedResultCurrencyList.Count)
            {
                switch (packet.Data.ChangedResultCurrencyList[num].CostType)
                {
                    case CostTypes.CASH:
                        UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[num].Cost;
                        break;
                    case CostTypes.COIN:
                        UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[num].Cost;
                        break;
                }
                num++;
            }
            // Refresh runs after all balances are set, so the displayed values reflect the whole
            // reply at once.
            UserInfoManager.Refresh();
        }
        else
        {
            Debug.Log((VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponseV2.Result)packet.Data.ResultNumber);
            m_Record = false;
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1307));
        }
    }
}
