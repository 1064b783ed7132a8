/*
 * Runs the city popup for a wandering merchant building. Depending on the building's open,
 * upgrading and level state, it shows one of four panels. Each frame it updates the countdowns,
 * the progress bar and the finish-now price. It also lists merchant quests and lets the player
 * complete them or upgrade the building. Fixed values come from the local SQLite tables
 * MerchantWandererHouse, Npcs and MerchantWandererQuestList, while live state is read from and
 * written to the scene's WanderingMerchant component. Show calls Initialize once and then Refresh.
 * Each action sends a request through the shared network manager, and its response handler applies
 * the server's currency, item and level changes, stores the returned transaction serial and
 * redraws.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using ShareDataFormat = VELROVIK.ShareDataFormat;
using Spine.Unity;
using UnityEngine;
using SyleRen.Network;
using SyleRen.Network.Packet.Headers;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using ShareLogic.GameLogic;

public class rootview_WanderingMerchant : View
{
    private AssetResourcePool m_ResourcePool;

    private Transform m_Request;
    private Transform m_List;

    /// <summary>
    /// The WanderingMerchant component found in the scene hierarchy. Update, Refresh, OnClick_List
    /// and every response handler read or change its upgrading flag, level, times and quest uid
    /// list.
    /// </summary>
    private WanderingMerchant m_WM;

    /// <summary>
    /// Cash price to finish the running upgrade at once. Update recomputes it every frame while
    /// upgrading, and both the cash confirm box and the complete-with-cash request read it at the
    /// moment they run.
    /// </summary>
    private int m_UpgradeNowCash;
    /// <summary>
    /// Amount of remaining upgrade time that one cash unit buys, taken from the level 1 row in
    /// Initialize.
    /// </summary>
    private TimeSpan m_TimePerCash;
    private UILabel m_UpgradeNowPriceLabel;
    private UILabel m_UpgradeNowTimeLabel;

    private UILabel m_MerchantLeaveTimeLabel;
    private UILabel m_MerchantArriveTimeLabel;

    /// <summary>
    /// Full build time in seconds, used only as the denominator of the progress bar fill.
    /// </summary>
    private double m_UpgradeSeconds;

    private UISprite m_UpgradingProgress;

    /// <summary>
    /// Price and currency for starting the upgrade. They are read once from the level 1 row and
    /// used by both the confirm box and the currency pre-check.
    /// </summary>
    private CostTypes m_CostType;
    private int m_Cost;

    private bool m_Initialized = false;


    /// <summary>
    /// Picks one countdown per frame: upgrade end while upgrading, arrival while closed, otherwise
    /// departure. A time already in the past is shown as 00:00:00 instead of a negative span. It
    /// reads m_WM and the labels, so it depends on Initialize having run first.
    /// </summary>
    private void Update()
    {
        if (m_WM.prop_Upgrading)
        {
            // The price is recalculated from the shrinking remaining time on every frame, so the
            // label and m_UpgradeNowCash fall as the upgrade nears its end.
            m_UpgradeNowCash = GeneralLogic.CalucateNeedCashWithIntervalPerCash(m_WM.prop_UpgradeEndTime - DateTime.Now, m_TimePerCash);
            m_UpgradeNowPriceLabel.text = m_UpgradeNowCash.ToString();

            if ((m_WM.prop_UpgradeEndTime - DateTime.Now).TotalMilliseconds >= 0.0)
            {
                TimeSpan timeSpan = m_WM.prop_UpgradeEndTime - DateTime.Now;
                m_UpgradeNowTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                // Progress is the elapsed fraction: with m_UpgradeSeconds 3600 and 900 seconds
                // left, fill is 1 - 900000 / 3600000 = 0.75.
                m_UpgradingProgress.fillAmount = 1 - (float)(timeSpan.TotalMilliseconds / (m_UpgradeSeconds * 1000.0));
            }
            else
            {
                m_UpgradeNowTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
                // Once the end time has passed, the bar is pinned full until the building's state
                // changes.
                m_UpgradingProgress.fillAmount = 1.0f;
            }
        }
        else if (m_WM.prop_IsOpen == false)
        {
            if ((m_WM.prop_MerchantArriveTime - DateTime.Now).TotalMilliseconds >= 0.0)
            {
                TimeSpan timeSpan = m_WM.prop_MerchantArriveTime - DateTime.Now;
                m_MerchantArriveTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                m_MerchantArriveTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
            }            
        }
        else
        {
            if ((m_WM.prop_MerchantLeaveTime - DateTime.Now).TotalMilliseconds >= 0.0)
            {
                TimeSpan timeSpan = m_WM.prop_MerchantLeaveTime - DateTime.Now;
                m_MerchantLeaveTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                m_MerchantLeaveTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// One-time setup, guarded by m_Initialized so that repeated Show calls do not redo the queries
    /// and hierarchy lookups.
    /// </summary>
    public void Initialize()
    {
        if (m_Initialized == true)
            return;
        else
            m_Initialized = true;

        m_Prefab = true;
        // Registers this instance globally so that other code can reach the popup through
        // RootviewDictionary.
        RootviewDictionary.WanderingMerchant = this;

        // Always reads the lv=1 row, whatever the building's current level, so the time-per-cash,
        // build time and price are those of the first upgrade.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererHouse", string.Format("lv={0}", 1));
        query.Step();

        // StringToSec's result is passed as the seconds argument, so the stored text becomes a
        // whole-second interval.
        m_TimePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(query.GetString("upgrade_now_time_per_cash")));
        m_UpgradeSeconds = TimeToString.StringToSec(query.GetString("buildtime"));

        // The price type is lower-cased before the comparison, so any casing of "cash" selects
        // CASH. Every other value falls back to COIN.
        m_CostType = query.GetString("type_price").ToLower().Equals("cash") ? CostTypes.CASH : CostTypes.COIN;
        m_Cost = query.GetInteger("price");

        // The query is released once every needed column has been read, and before the hierarchy
        // lookups below.
        query.Release();

        m_ResourcePool = Undisposables.m_ResourcePool;

        // Looks up the building by its fixed path under Viewport, the same path that Show and Hide
        // use for sorting.
        m_WM = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant").GetComponent<WanderingMerchant>();

        m_Request = ObjectFinder.Seek(gameObject, "Root", "view_Request").transform;
        m_List = ObjectFinder.Seek(gameObject, "Root", "view_Request", "view_List").transform; 

        m_UpgradeNowPriceLabel = ObjectFinder.Seek(gameObject, "Root", "view_Upgrading", "btn_TextIcon", "lbl_Normal").GetComponent<UILabel>();
        m_UpgradeNowTimeLabel = ObjectFinder.Seek(gameObject, "Root", "view_Upgrading", "lbl_desc").GetComponent<UILabel>();
        m_UpgradingProgress = ObjectFinder.Seek(gameObject, "Root", "view_Upgrading", "[group_progress]", "pb_bar").GetComponent<UISprite>();

        m_MerchantLeaveTimeLabel = ObjectFinder.Seek(gameObject, "Root", "view_Request", "lbl_Normal_Time").GetComponent<UILabel>();
        m_MerchantArriveTimeLabel = ObjectFinder.Seek(gameObject, "Root", "view_NotArrived", "lbl_Normal_Time").GetComponent<UILabel>();
    }

    /// <summary>
    /// Opens the popup. It initializes on first use, resets the city zoom factor, hides the quest
    /// button and icon, lifts the building above the rest of the map, draws the current state and
    /// starts listening for presses so that a tap on the blocker can close it.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        base.Show();

        if (m_Initialized == false)
            Initialize();

        GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1f;

        gameObject.SetActive(true);

        VirtualUI.SetWanderingMerchantVUI(true);

        MapManager.EnableQuestButton(false);
        MandrakeManager.SetActiveQuestIcon(false);

        GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant");
        // The cast binds to y before negation: y = 3.7 gives (int)3.7 = 3, so sort = -30 and the
        // building gets order 24470. Lower buildings get larger orders.
        int sort = -(int)viewport.transform.position.y * 10;
        ObjectFinder.Seek(viewport, "AniClip").GetComponent<Renderer>().sortingOrder = sort + 24500;

        GameObject merchant = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant", "Merchant");
        // The merchant gets one order above the building, so it always draws in front of it. Hide
        // restores the same pair at a 4500 base.
        ObjectFinder.Seek(merchant, "AniClip").GetComponent<Renderer>().sortingOrder = sort + 24501;

        Refresh();

        // Paired with the removal in OnPress(GameObject, bool), which runs when the blocker is
        // released.
        UICamera.onPress += OnPress;
    }

    /// <summary>
    /// Chooses the visible panel in priority order. Closed with a level above 0 shows the
    /// not-arrived panel, upgrading shows the upgrading panel, level 0 shows the upgrade offer, and
    /// anything else means open, which shows the menu and the merchant's greeting window. Because
    /// the first test requires a level above 0, a closed level-0 house falls through to the
    /// upgrading or upgrade-offer branch.
    /// </summary>
    public override void Refresh()
    {
        if (m_WM.prop_IsOpen == false && m_WM.prop_Level > 0)
        {
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrading").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_NotArrived").SetActive(true);

            ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive(false);

            // Only this branch closes the quest detail popup, so leaving it open in other states
            // depends on Hide or OnClick_List closing it.
            ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").SetActive(false);
        }
        else if (m_WM.prop_Upgrading == true)
        {
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrading").SetActive(true);
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_NotArrived").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive(false);
        }
        else if (m_WM.prop_Level == 0)
        {
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrading").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").SetActive(true);
            ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_NotArrived").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive(false);

            {
                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererHouse", string.Format("lv={0}", 1));
                query.Step();

                string code = query.GetString("upgrade_condition");
                // The upgrade condition string decides which of the two child groups is active.
                // The description is always written into the disabled group's label so that it is
                // ready if the condition fails.
                bool accessible = ConditionChecker.Check(code);

                ObjectFinder.Seek(gameObject, "Root", "view_Upgrade", "enable").SetActive(accessible);
                ObjectFinder.Seek(gameObject, "Root", "view_Upgrade", "diable").SetActive(!accessible);
                ObjectFinder.Seek(gameObject, "Root", "view_Upgrade", "diable", "lbl_condition").GetComponent<UILabel>().text = ConditionChecker.GetDescription(code);

                // Sprite index 2 is used when the price type equals "cash" exactly, and 1
                // otherwise. It selects the currency icon in the CURRENCY atlas.
                int currencyType = query.GetString("type_price").Equals("cash") ? 2 : 1;
                int currencyCost = query.GetInteger("price");

                // Thousands grouping, so 12500 prints as "12,500" in a culture that uses commas.
                ObjectFinder.Seek(gameObject, "Root", "view_Upgrade", "enable", "btn_TextIcon", "lbl_Normal").GetComponent<UILabel>().text = currencyCost.ToString("#,##0");
                UISprite sprite = ObjectFinder.Seek(gameObject, "Root", "view_Upgrade", "enable", "btn_TextIcon", "icon_Normal").GetComponent<UISprite>();
                m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.CURRENCY, currencyType);

                query.Release();
            }
        }
        else
        {
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrading").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);
            ObjectFinder.Seek(gameObject, "Root", "view_NotArrived").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive(false);

            ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive(true);

            {
                // The open state builds the greeting window from the Npcs row with uid 2. The
                // window is activated only after its name, comment and portrait are set.
                ctl_Window_Request request = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").GetComponent<ctl_Window_Request>();
                request.Initialize();

                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid = {0}", 2));
                query.Step();

                request.SetCharacterName(query.GetString("name"));
                // The integer overload of Random.Range excludes its upper bound, so one of
                // greeting_1, greeting_2 or greeting_3 is picked each time Refresh runs.
                request.SetComment(query.GetString(string.Format("greeting_{0}", UnityEngine.Random.Range(1, 4))));

                string illustCode = query.GetString("char_img");
                UITexture illust = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request", "portrait").GetComponent<UITexture>();

                Undisposables.m_ResourcePool.ReadIllust(illustCode, illust);
                

                ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive(true);
                query.Release();

            }
        }


    }

    private void OnPress(bool state)
    {

    }

    /// <summary>
    /// Closes the popup when a press on the object named "Blocker" is released. The handler
    /// unsubscribes itself before Hide, so later presses no longer reach it.
    /// </summary>
    private void OnPress(GameObject go, bool state)
    {
        if (go.name.Equals("Blocker") == true && state == false)
        {
            UICamera.onPress -= OnPress;
            Hide();
        }
    }

    /// <summary>
    /// Plays the merchant NPC's dialog. The popup is hidden while the dialog runs and reactivated
    /// by the dialog's end callback.
    /// </summary>
    public void OnClick_Talk()
    {
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid={0}",2), false, "dialog_list");
        query.Step();

        string dialogList = query.GetString("dialog_list");
        string[] split = dialogList.Split(',');

        // dialog_list holds three comma-separated integers: "3,1,5" gives scenario 3, stage 1 and
        // last 5. Fewer than three entries, or a non-number, makes this throw before the query is
        // released.
        int scenario = int.Parse(split[0]);
        int stage = int.Parse(split[1]);
        int last = int.Parse(split[2]);

        query.Release();

        gameObject.SetActive(false);

        rootview_Dialog dialog = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Dialog").GetComponent<rootview_Dialog>();
        dialog.ShowDialog(scenario, stage, true, null, last);

        // On dialog end the popup comes back, and the main UI, quest button and quest icon stay
        // hidden as they were during Show. The user info view is turned back on.
        dialog.m_OnEnd = delegate ()
        {
            gameObject.SetActive(true);
            MapManager.Show_MainUI(false);
            MapManager.EnableQuestButton(false);
            MandrakeManager.SetActiveQuestIcon(false);
            GameObject userInfo = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_UserInfo");
            userInfo.SetActive(true);
        };
    }

    /// <summary>
    /// Opens the detail popup for one quest row.
    /// </summary>
    public void OnClick_Show(GameObject arg_Obj)
    {
        // The clicked object's name carries its row index: "Row_1" splits to "1", and m_UidList[1]
        // gives the quest uid.
        int row = int.Parse(arg_Obj.name.Split('_')[1]);
        int questUid = m_WM.m_UidList[row];

        ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);

        ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").GetComponent<innerpopup_MerchantQuestDetail>().Initialize(questUid);
    }

    public void OnClick_Complete(int arg_Uid)
    {
        request_MerchantWandererQuestCompleteRequest(arg_Uid);
    }

    /// <summary>
    /// Asks for confirmation before starting the upgrade. The first delegate sends the start
    /// request and the second does nothing. The currency shown follows the type read from the level
    /// 1 row.
    /// </summary>
    public void OnClick_Upgrade()
    {
        List<mbox_Window_Confirm.OnEndDelegate> yeslist = new List<mbox_Window_Confirm.OnEndDelegate>();

        yeslist.Add(delegate ()
        {
            request_MerchantWandererHouseUpgradeStartRequest();
        });

        yeslist.Add(delegate ()
        {
            return;
        });

        MessageBoxManager.ShowResourceConfirmBox(m_CostType == CostTypes.CASH ? CostType.CASH : CostType.COIN, TextConvertor.Load(2417), m_Cost, yeslist);
    }

    /// <summary>
    /// Opens the finish-now confirm box only when the player holds at least the current
    /// m_UpgradeNowCash. Otherwise the click has no effect.
    /// </summary>
    public void OnClick_UpgradeWithCash()
    {
        if (UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_UpgradeNowCash) == true)
        {
            List<mbox_Window_Confirm.OnEndDelegate> yeslist = new List<mbox_Window_Confirm.OnEndDelegate>();

            yeslist.Add( delegate ()
            {
                request_MerchantWandererHouseUpgradeCompleteWithCashRequest();
            });

            yeslist.Add( delegate ()
            {
                return;
            });

            MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), m_UpgradeNowCash, yeslist);
        }
    }

    /// <summary>
    /// Fills the three fixed rows Row_0 to Row_2 from m_UidList. With two quest uids, rows 0 and 1
    /// show their quest and row 2 shows the completed view.
    /// </summary>
    public void OnClick_List()
    {
        ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").SetActive(false);
        ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(true);

        for (int i = 0; i < 3; ++i)
        {
            Transform row = m_List.Find("Row_" + i);
    
            if (i < m_WM.m_UidList.Count)
            {
                ObjectFinder.Seek(row.gameObject, "view_Completed").SetActive(false);
                ObjectFinder.Seek(row.gameObject, "view_Process").SetActive(true);

                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", m_WM.m_UidList[i]));
                query.Step();

                string rewardItem = query.GetString("reward_item");

                // Only the first slot parsed from reward_item is shown, with its icon and count.
                ShareDataFormat.UserStorageSlot slot = InventoryManager.GetUserStorageSlotList(rewardItem)[0];
                UISprite rewardIcon = ObjectFinder.Seek(row.gameObject, "view_Process", "Cell_0", "spr_reward").GetComponent<UISprite>();
                m_ResourcePool.SetSprite(rewardIcon, slot.StorageType, slot.Id);

                ObjectFinder.Seek(row.gameObject, "view_Process", "Cell_0", "lbl_Normal").GetComponent<UILabel>().text = slot.Count.ToString();
                ObjectFinder.Seek(row.gameObject, "view_Process", "view_Text", "lbl_Normal").GetComponent<UILabel>().text = query.GetString("title");

                query.Release();
            }
            else
            {
                ObjectFinder.Seek(row.gameObject, "view_Completed").SetActive(true);
                ObjectFinder.Seek(row.gameObject, "view_Process").SetActive(false);
            }
        }
    }

    public void Onclick_CloseRequest()
    {
        ObjectFinder.Seek(gameObject, "Root", "view_Request").SetActive(false);
    }

    /// <summary>
    /// Undoes Show: it restores the virtual UI, quest button and quest icon, closes the quest
    /// detail popup and drops the building and merchant back to their normal sort orders.
    /// </summary>
    public override void Hide()
    {
        base.Hide();

        VirtualUI.SetWanderingMerchantVUI(false);

        MapManager.EnableQuestButton(true);
        MandrakeManager.SetActiveQuestIcon(true);

        ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").SetActive(false);

        GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant");
        int sort = -(int)viewport.transform.position.y * 10;
        ObjectFinder.Seek(viewport, "AniClip").GetComponent<Renderer>().sortingOrder = sort + 4500;

        GameObject merchant = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant", "Merchant");
        ObjectFinder.Seek(merchant, "AniClip").GetComponent<Renderer>().sortingOrder = sort + 4501;
    }

    /// <summary>
    /// Builds a quest-complete request. It lists the trade items the quest consumes and the reward
    /// slots it grants, and sends nothing when the reward cannot fit in the inventory.
    /// </summary>
    public void request_MerchantWandererQuestCompleteRequest(int arg_Index)
    {
        MerchantWandererQuestCompleteRequest request = new MerchantWandererQuestCompleteRequest();
        // Every request carries the current transaction serial, and each successful response
        // replaces that serial with the server's value.
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.QuestId = arg_Index;

        request.UseTradeItemList = new List<ShareDataFormat.UserItem>();
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", arg_Index));
        query.Step();

        UnityEngine.Debug.Log("USED");
        // rescount sets how many numbered column pairs are read: rescount 2 reads
        // resource_1_uid/amount and resource_2_uid/amount.
        for(int i = 0; i < query.GetInteger("rescount"); ++i)
        {
            int id = query.GetInteger("resource_" + (i + 1) + "_uid");
            int amount = query.GetInteger("resource_" + (i + 1) + "_amount");

            ShareDataFormat.UserItem item = new ShareDataFormat.UserItem(InventoryManager.GetStorageSlotKey(id), id, amount);
            request.UseTradeItemList.Add(item);
            UnityEngine.Debug.Log(string.Format("{0} {1}", item.Id, item.Count));
        }

        request.AcquireRewardStorageSlotList = InventoryManager.GetUserStorageSlotList( query.GetString("reward_item") );
        // If the rewards do not fit, the query is released and the method returns without sending
        // a request.
        if(InventoryManager.CheckRewardInventoryAvailable(request.AcquireRewardStorageSlotList) == false)
        {
            query.Release();
            return;
        }

        UnityEngine.Debug.Log("REWARD");
        foreach (ShareDataFormat.UserStorageSlot s in request.AcquireRewardStorageSlotList)
        {
            UnityEngine.Debug.Log(string.Format("{0} {1} {2}", s.StorageType, s.Id, s.Count));
        }

        query.Release();

        Undisposables.m_NetworkManager.Send<MerchantWandererQuestCompleteRequest, MerchantWandererQuestCompleteResponse>(request, response_MerchantWandererQuestCompleteResponse);
        UnityEngine.Debug.Log("* MerchantWandererQuestCompleteRequest sent *");
    }

    /// <summary>
    /// Applies a completed quest only when the result is 0. Any other result is just logged, and
    /// the serial, inventory and quest list stay unchanged.
    /// </summary>
    public void response_MerchantWandererQuestCompleteResponse(BinaryPacket<MerchantWandererQuestCompleteResponse> packet)
    {
        UnityEngine.Debug.Log("* MerchantWandererQuestCompleteResponse : " + (MerchantWandererQuestCompleteResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            UnityEngine.Debug.Log("USED");
            UserInfoManager.m_WanderQuestCount++;

            {
                rootview_Methods methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
                methods.IsNew("etc_wanderer");
            }

            foreach (ShareDataFormat.UserItem item in packet.Data.ChangedUseTradeItemList)
            {
                UnityEngine.Debug.Log(string.Format("{0} {1}", item.Id, item.Count));
                // Resource counts are set to the server's values rather than adjusted locally by
                // the amounts used.
                InventoryManager.SetResource(item.Id, item.Count, item.StorageSlotKey);
            }

            UnityEngine.Debug.Log("REWARD");
            foreach(ShareDataFormat.RewardNormalTypeResultUnit info in packet.Data.RewardUnitList)
            {
                InventoryManager.AddItem(info.AcquireRewardSlot);
                UnityEngine.Debug.Log(string.Format("{0} {1} {2}", info.AcquireRewardSlot.RewardType, info.AcquireRewardSlot.ItemId, info.AcquireRewardSlot.ItemCount));
            }

            // Removes the first matching uid. Once no quests remain the merchant leaves, and
            // otherwise the list rows are redrawn to show the shorter list.
            m_WM.m_UidList.Remove(packet.Data.QuestId);

            if(m_WM.m_UidList.Count == 0)
                m_WM.MerchantLeave();
            else
                OnClick_List();


            UserInfoManager.Refresh();
            model_NormalQuest.RefreshQuest(true);

        }
        else
        {
            UnityEngine.Debug.Log("MerchantWandererQuestCompleteResponse " + (MerchantWandererQuestCompleteResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// Checks locally that the player can afford m_Cost in m_CostType before sending. The request
    /// includes the client's cash, coin and building level.
    /// </summary>
    public void request_MerchantWandererHouseUpgradeStartRequest()
    {
        if (UserInfoManager.CheckCurrencyEnough(m_CostType == CostTypes.CASH ? CostType.CASH : CostType.COIN, m_Cost) == false)
            return;

        MerchantWandererHouseUpgradeStartRequest request = new MerchantWandererHouseUpgradeStartRequest();
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.CurrentCash = UserInfoManager.prop_Cash;
        request.CurrentCoin = UserInfoManager.prop_Coin;
        request.CurrentMerchantWandererHouseLevel = m_WM.prop_Level;

        Undisposables.m_NetworkManager.Send<MerchantWandererHouseUpgradeStartRequest, MerchantWandererHouseUpgradeStartResponse>(request, response_MerchantWandererHouseUpgradeStartResponse);
        UnityEngine.Debug.Log("* MerchantWandererHouseUpgradeStartRequest sent *");
    }

    /// <summary>
    /// On success it stores the new serial and the changed currency, marks the building as
    /// upgrading and sets the end time, then redraws. Refresh then shows the upgrading panel, and
    /// Update starts counting down.
    /// </summary>
    public void response_MerchantWandererHouseUpgradeStartResponse(BinaryPacket<MerchantWandererHouseUpgradeStartResponse> packet)
    {
        UnityEngine.Debug.Log("* MerchantWandererHouseUpgradeStartResponse : " + (MerchantWandererHouseUpgradeStartResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

            if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            m_WM.prop_Upgrading = true;
            // The end time is rebuilt from the server's remaining time added to the local clock at
            // the moment the response arrives.
            m_WM.prop_UpgradeEndTime = DateTime.Now + packet.Data.UpgradeMerchantWandererHouseLeftTime;

            NewManager.SetNewIcon(NewManager.Type.MERCHANT_UPGRADE, false);

            Refresh();
            UserInfoManager.Refresh();

        }
        else
        {
            UnityEngine.Debug.Log("MerchantWandererHouseUpgradeStartResponse " + (MerchantWandererHouseUpgradeStartResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// Sends the finish-now request with a cash cost equal to m_UpgradeNowCash at send time. That
    /// value may already be lower than the price shown in the confirm box.
    /// </summary>
    public void request_MerchantWandererHouseUpgradeCompleteWithCashRequest()
    {
        MerchantWandererHouseUpgradeCompleteWithCashRequest request = new MerchantWandererHouseUpgradeCompleteWithCashRequest();
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        request.CurrentCash = UserInfoManager.prop_Cash;
        request.CurrentCoin = UserInfoManager.prop_Coin;
        request.CurrentMerchantWandererHouseLevel = m_WM.prop_Level;
        request.UseCost = new ShareDataFormat.UserCost(CostTypes.CASH, m_UpgradeNowCash);

        Undisposables.m_NetworkManager.Send<MerchantWandererHouseUpgradeCompleteWithCashRequest, MerchantWandererHouseUpgradeCompleteWithCashResponse>(request, response_MerchantWandererHouseUpgradeCompleteWithCashResponse);
        UnityEngine.Debug.Log("* MerchantWandererHouseUpgradeCompleteWithCashRequest sent *");
    }

    /// <summary>
    /// On success it stores the new serial, currency and level, clears the upgrading flag, resets
    /// the building animation to "normal", stops the timer entry "OnComplete_Upgrade" and brings
    /// the merchant in. Any other result is only logged.
    /// </summary>
    public void response_MerchantWandererHouseUpgradeCompleteWithCashResponse(BinaryPacket<MerchantWandererHouseUpgradeCompleteWithCashResponse> packet)
    {
        UnityEngine.Debug.Log("* MerchantWandererHouseUpgradeCompleteWithCashResponse : " + (MerchantWandererHouseUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;

            if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            // The level is taken from the server, so after this line a closed house with a level
            // above 0 makes Refresh choose the not-arrived panel.
            m_WM.prop_Level = packet.Data.MerchantWandererHouseLevel;
            m_WM.prop_Upgrading = false;

            ObjectFinder.Seek(m_WM.gameObject, "AniClip").GetComponent<SkeletonAnimation>().AnimationName = "normal";

            ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("OnComplete_Upgrade");


            m_WM.MerchantCome();

            UserInfoManager.Refresh();
            model_NormalQuest.RefreshQuest(false);

            MandTalkManager.Refresh();
        }
        else
        {
            UnityEngine.Debug.Log("MerchantWandererHouseUpgradeCompleteWithCashResponse " + (MerchantWandererHouseUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);
        }
    }
}
