/*
 * Runs the house gacha screen. It fills the machine list from the local HouseGachaShop table and
 * the server's cooldown slots, asks the player to confirm a draw, and sends one of four purchase
 * requests. Each response updates the transaction serial, currency, inventory or cooldown state,
 * writes the result into the single-result panel, and then starts a Spine reveal whose chain later
 * switches that panel on. A multi draw steps through every result with the same panel and ends on
 * a summary grid. Many methods share the selection fields (list child, group id, cost type and
 * amount, multi count and position), and Init must run before any cached object is used, which
 * Enable and SettingData both ensure.
 */
using Constants;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using IgaworksUnityAOS;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;

/// <summary>
/// Screen view with two tabs, the gacha list and the mand shop. SettingData renames the gacha list
/// cells to their table group ids. The click handlers parse those names, query the shop table with
/// them, and compare them against "1" to choose between the normal and premium reveal.
/// </summary>
public class rootview_Gacha : View
{
    /// <summary>
    /// Tells SettingItems and SettingHouse which buttons to show. OnClick_SingleResultClose also
    /// reads it to decide whether to step to the next multi result or go back to the list.
    /// </summary>
    private enum GACHATYPE { SINGLE, MULTI };
    /// <summary>
    /// One entry of the gacha info list. uid is the house id from the random table, while mandid,
    /// mandgrade, name and desc come from that house's Houses row. CreateMand names each list cell
    /// after uid so OnClick_MandInfo can find the entry again.
    /// </summary>
    private struct Mand
    {
        public int uid;
        public int mandid;
        public int mandgrade;
        public string name;
        public string desc;
    }
    /// <summary>
    /// Cost type string read from the shop table for the pending draw. The code compares it with
    /// "coin" and "cash" to pick the balance check, the request's cost type and the currency sprite
    /// id, which is 1 for coin and 2 otherwise.
    /// </summary>
    string m_CurrencyType = string.Empty;

    /// <summary>
    /// Parent of the machine cells. Its own parent is the panel that Direction_Normal and
    /// Direction_Premium hide and that GachaListActive shows again.
    /// </summary>
    private GameObject m_GachaList;

    private GameObject m_MandTooltip;
    private GameObject m_GachaInfo;

    /// <summary>
    /// Single-result panel. SettingHouse or SettingItems fills it before the reveal, and the
    /// Finished_*Start handlers switch it on once the flash stage begins.
    /// </summary>
    private GameObject m_GachaDo;
    /// <summary>
    /// Summary grid for a multi draw, filled by SettingMuiltiResult and opened by MultiResultOpen.
    /// </summary>
    private GameObject m_GachaResult;
    /// <summary>
    /// Close button of the whole view. It is hidden while a reveal plays and shown again when a
    /// result is closed back to the list.
    /// </summary>
    private GameObject m_BackBtn;

    /// <summary>
    /// Shared sprite pool used to set every icon on the list, the panels and the tooltip.
    /// </summary>
    private AssetResourcePool m_ResourcePool;

    /// <summary>
    /// Scroll view and wrap content of the gacha info window. Call_GachaInfo configures the wrap
    /// and CreateMand fills its rows.
    /// </summary>
    private UIScrollView m_MandInfoScroll;
    private UIWrapContent m_MandInfoWrap;

    /// <summary>
    /// Each Spine animation's parent object is the one that gets toggled and scaled. CloseDirection
    /// and SkipDirection test the parent's active state to find which reveal is playing.
    /// </summary>
    private SkeletonAnimation m_Direction_Normal;
    private SkeletonAnimation m_Direction_Premium;
    private SkeletonAnimation m_Direction_Five;

    /// <summary>
    /// Holder of the shared cooldown slot list. The free-draw response writes updated slots back
    /// into it and then rebuilds the list from it.
    /// </summary>
    private rootview_Methods m_Methods;

    /// <summary>
    /// Houses that the gacha info window lists, sorted by grade. Call_GachaInfo and RefreshData
    /// clear it.
    /// </summary>
    private List<Mand> m_Mands = new List<Mand>();
    private List<GameObject> m_Tabs = new List<GameObject>();
    private List<GameObject> m_Views = new List<GameObject>();
    /// <summary>
    /// Renderer of the tooltip character, loaded once in Init. Call_Tooltip only fills the tooltip
    /// when it is set.
    /// </summary>
    private SkeletonRenderer m_Ani;

    /// <summary>
    /// Cost of the pending draw, read together with m_CurrencyType. The retry buttons on both
    /// result panels display it.
    /// </summary>
    private int m_CurrencyAmount;

    /// <summary>
    /// Index of the selected machine among the m_GachaList children. It is used to read the cell's
    /// name and its view_GachaList, and it is kept from the previous click when no child name
    /// matches.
    /// </summary>
    private int m_CurrentChildNum;
    /// <summary>
    /// Group id parsed from the clicked cell's name. SettingHouse and SettingItems look up the shop
    /// row with it to find the ticket ids for the retry button.
    /// </summary>
    private int m_CurrentGachaMachine;
    private int m_Count;
    /// <summary>
    /// Number of draws in a multi purchase, read from multi_count. OnClick_SingleResultClose stops
    /// stepping at m_MultiCount - 1, and the summary text is formatted with it.
    /// </summary>
    private int m_MultiCount;
    /// <summary>
    /// Index into m_MulitData of the result shown in the single panel. It is zero at the start of
    /// each multi walk, because RefreshData and OnClick_SkipMultiResult both reset it.
    /// </summary>
    private int m_MultiSink;

    /// <summary>
    /// Set by the first Init call so that Enable and SettingData build the object cache only once.
    /// </summary>
    private bool m_Init;
    /// <summary>
    /// Set when a reveal reaches its looping stage and cleared when a new reveal starts or the view
    /// hides. SkipDirection does nothing while it is set.
    /// </summary>
    private bool m_Loop;

    private GACHATYPE m_GachaType;
    /// <summary>
    /// Result units of the last multi purchase, in server order. The walk and the summary grid both
    /// index into it.
    /// </summary>
    private List<RewardNormalTypeResultUnit> m_MulitData;

    /// <summary>
    /// One-shot guard that lets SettingData push a cooldown time to only one cell. The free-draw
    /// response clears it so the next rebuild pushes the new remaining time.
    /// </summary>
    private bool m_TimeSetting;

    /// <summary>
    /// Runs Init once. SettingData carries the same guard, so whichever of the two is called first
    /// builds the object cache.
    /// </summary>
    private void Enable()
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }
    }

    /// <summary>
    /// Calls the base Refresh, then clears the per-draw state. SettingData calls this before every
    /// rebuild, so the multi position starts at zero and the type is SINGLE each time the list is
    /// rebuilt.
    /// </summary>
    public void RefreshData()
    {
        Refresh();

        if (m_Mands != null)
            m_Mands.Clear();

        if (m_MulitData != null)
            m_MulitData.Clear();

        m_CurrencyType = string.Empty;
        m_CurrencyAmount = 0;

        m_Count = 0;
        m_MultiCount = 0;
        m_MultiSink = 0;

        m_GachaType = GACHATYPE.SINGLE;
    }

    /// <summary>
    /// Reports an analytics retention event and then shows the view.
    /// </summary>
    public void Open()
    {
        IgaworksUnityPluginAOS.Adbrix.retention("openGacha");

        Show();

    }

    /// <summary>
    /// Refuses to close while the mand shop view reports m_Sale. m_Views[1] is that view because
    /// Init adds the gacha view first and the shop view second.
    /// </summary>
    public void Close()
    {
        var view_MandShop = m_Views[1].GetComponent<view_MandShop>();

        if (view_MandShop.m_Sale)
            return;

        Hide();
    }

    /// <summary>
    /// Caches every object by its path in the prefab hierarchy, so renaming a node there makes the
    /// matching Seek fail. It also loads the tooltip character, clears the shop tab's highlight,
    /// and starts on the gacha view with the shop view hidden.
    /// </summary>
    void Init()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
        // The local named market is reused for three different roots: the gacha view, then the
        // tabs, then Root itself.
        GameObject market = ObjectFinder.Seek(gameObject, "Root", "view_Gacha");

        m_Direction_Normal = ObjectFinder.Seek(market, "Direction_Normal", "DirectionSpine").GetComponent<SkeletonAnimation>();
        m_Direction_Premium = ObjectFinder.Seek(market, "Direction_Premium", "DirectionSpine").GetComponent<SkeletonAnimation>();
        m_Direction_Five = ObjectFinder.Seek(market, "Direction_Five", "DirectionSpine").GetComponent<SkeletonAnimation>();

        m_GachaList = ObjectFinder.Seek(market, "view_gacha_list", "[group_list]");
        m_MandTooltip = ObjectFinder.Seek(market, "view_mand_tooltip");
        m_GachaInfo = ObjectFinder.Seek(market, "view_gacha_info");
        m_MandInfoScroll = ObjectFinder.Seek(m_GachaInfo, "[group_window]").GetComponent<UIScrollView>();
        m_MandInfoWrap = ObjectFinder.Seek(m_MandInfoScroll.gameObject, "[group_list]").GetComponent<UIWrapContent>();

        m_GachaDo = ObjectFinder.Seek(market, "view_gatcha_do");
        m_GachaResult = ObjectFinder.Seek(market, "view_gatcha_result");
        m_BackBtn = ObjectFinder.Seek(gameObject, "Root", "[group_fg]", "[btn_close]");

        // Looks up the shared methods object under a scene object named "Tools" by name, so that
        // object must exist when Init runs.
        m_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();

        m_Ani = ObjectFinder.Seek(m_MandTooltip, "spine_character").GetComponent<SkeletonRenderer>();
        // The tooltip character is loaded once here. Call_Tooltip later only swaps its avatar and
        // animation.
        m_Ani.GetComponent<CharacterLoader>().Load();

        market = ObjectFinder.Seek(gameObject, "Root", "view_Tabs");
        // m_Tabs and m_Views both keep the order gacha first, mand shop second. Close and
        // OnClick_Tab depend on that order when they index them.
        m_Tabs.Add(ObjectFinder.Seek(market, "view_toggle_Gacha"));
        m_Tabs.Add(ObjectFinder.Seek(market, "view_toggle_MandShop"));

        ObjectFinder.Seek(m_Tabs[1], "img_Foreground").SetActive(false);

        market = ObjectFinder.Seek(gameObject, "Root");
        m_Views.Add(ObjectFinder.Seek(market, "view_Gacha"));
        m_Views.Add(ObjectFinder.Seek(market, "view_MandShop"));

        m_Views[0].SetActive(true);
        m_Views[1].SetActive(false);
    }

    /// <summary>
    /// Handles a free cooldown draw. It stores the new transaction serial, replaces the matching
    /// cooldown slot in the shared list, fills the result panel and starts the reveal, rebuilds the
    /// list, and then recomputes the free and ticket badges.
    /// </summary>
    void response_HouseGachaShopBuyWithFreeResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse.Result.Success)
        {
            // Every following request copies this serial, so it is stored before anything else in
            // each success branch.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Only the first slot with the same id is replaced. Clearing m_TimeSetting lets the
            // SettingData call below push the fresh cooldown to a cell timer.
            for (int a = 0; a < m_Methods.m_CoolDownSlotData.Count; a++)
            {
                if (m_Methods.m_CoolDownSlotData[a].SlotId == packet.Data.LeftHouseGachaFreeCoolDownSlot.SlotId)
                {
                    m_Methods.m_CoolDownSlotData[a] = packet.Data.LeftHouseGachaFreeCoolDownSlot;
                    m_TimeSetting = false;
                    break;
                }
            }

            // An empty result unit skips the panel and reveal, but the list rebuild and badge
            // update below still run.
            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                // The item is added to the inventory before the panel is filled, because
                // SettingItems finds the won item's icon and name by searching the inventory.
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);

                // A cell named "1" gets the normal reveal. Any other group gets the premium
                // reveal, which Direction_Premium may turn into the five reveal depending on the
                // house grade.
                GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (group.name == "1")
                    Direction_Normal();
                else
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
            }
            // Rebuilds the list with images from the updated slots. This resets the per-draw
            // fields through RefreshData, so the result panel has to be filled before this call,
            // as it is above.
            SettingData(m_Methods.m_CoolDownSlotData, true);

            // The free badge is switched off here and switched back on below only if some slot has
            // no time left.
            NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, false);

            // Counts the shop rows so that only slot ids up to that count are looked up as shop
            // uids.
            SQLiteQuery qrHouseGachaShop = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", "1=1", false, new string[] { "count(uid) count" });
            qrHouseGachaShop.Step();
            int count = qrHouseGachaShop.GetInteger("count");
            qrHouseGachaShop.Release();

            // Checks every slot whose id is at most the row count and reads the shop row whose uid
            // equals that slot id. For example, with 3 rows, slots 1 to 3 are checked and slot 4
            // is skipped.
            for (int i = 0; i < m_Methods.m_CoolDownSlotData.Count; ++i)
            {
                if (count + 1 > m_Methods.m_CoolDownSlotData[i].SlotId)
                {
                    SQLiteQuery qrHouseGachaShopOne = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("uid={0}", m_Methods.m_CoolDownSlotData[i].SlotId), false, new string[] { "*" });
                    qrHouseGachaShopOne.Step();
                    // Rows with a free_cooldown_slot of 0 have no free draw, so they set neither
                    // badge.
                    if (qrHouseGachaShopOne.GetInteger("free_cooldown_slot") != 0)
                    {
                        // Now plus the remaining time minus Now leaves about the remaining time
                        // itself. Zero or less means the free draw is ready, and the first such
                        // slot turns the badge on and ends the slot scan.
                        TimeSpan time = DateTime.Now.Add(m_Methods.m_CoolDownSlotData[i].CoolDownLeftTime) - DateTime.Now;


                        if (time.TotalSeconds <= 0)
                        {
                            NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, true);
                            break;
                        }

                        // If the slot is still cooling down, any consumable with id 1 or 2 and a
                        // nonzero count turns on the ticket badge, and the first one found ends
                        // the inner scan.
                        for (int j = 0; j < InventoryManager.m_list_Consumable.Count; ++j)
                        {
                            if (InventoryManager.m_list_Consumable[j].Id == 1 ||
                                InventoryManager.m_list_Consumable[j].Id == 2)
                            {
                                if (InventoryManager.m_list_Consumable[j].Count != 0)
                                {
                                    NewManager.SetNewIcon(NewManager.Type.GACHA_TICKET, true);
                                    break;
                                }
                            }
                        }



                    }
                    qrHouseGachaShopOne.Release();
                }

            }




        }
        
        else
        {
            // Any result other than Success is only logged by its enum name, and no state changes.
            DebugHelper.Log(((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Handles a ticket draw. The used ticket is removed from the inventory before the panel is
    /// filled, so the retry button shows the count left after this draw. The list is then rebuilt
    /// and each visible cell refreshed, all before the reveal starts.
    /// </summary>
    void response_HouseGachaShopBuyWithConsumableItemResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse.Result.Success)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            UserItem consumableUserItem = packet.Data.ConsumableItemConsumUnit.UsedConsumableItem;
            // Removes by category, id, count and storage slot exactly as the server reports the
            // consumed item.
            InventoryManager.RemoveItem(ItemCategory.CONSUMABLE, consumableUserItem.Id, consumableUserItem.Count, consumableUserItem.StorageSlotKey);

            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);

                SettingData(m_Methods.m_CoolDownSlotData, true);
                // Only active cells are refreshed. Inactive children of the list are left as they
                // are.
                for (int i = 0; i < m_GachaList.transform.childCount; ++i)
                {
                    if (m_GachaList.transform.GetChild(i).gameObject.activeSelf)
                        m_GachaList.transform.GetChild(i).GetComponent<view_GachaList>().Refresh();
                }

                GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (group.name == "1")
                    Direction_Normal();
                else
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
            }

        }
        else
        {
            DebugHelper.Log(((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Handles a paid single draw. The response carries the new balance of the spent currency,
    /// which replaces the cached cash value when the type is CASH and the coin value in every other
    /// case.
    /// </summary>
    void response_HouseGachaShopBuyWithCurrencyForSingleResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse.Result.Success)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
            { UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost; }
            
            else
            { UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost; }

            // Refreshes the user info display after the balance is overwritten, so the shown cash
            // or coin matches the server.
            UserInfoManager.Refresh();

            if (!packet.Data.HouseGachaResultUnit.IsEmpty())
            {
                InventoryManager.AddItem(packet.Data.HouseGachaResultUnit);
                SettingSingleResult(packet.Data.HouseGachaResultUnit, GACHATYPE.SINGLE);

                GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
                if (group.name == "1")
                    Direction_Normal();
                else
                    Direction_Premium(packet.Data.HouseGachaResultUnit);
            }

        }
        else
        {
            DebugHelper.Log(((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Handles a paid multi draw. It stores the whole result list, adds each non-null unit to the
    /// inventory, and opens the walk at m_MultiSink, which is zero at this point.
    /// </summary>
    void response_HouseGachaShopBuyWithCurrencyForMultiResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse> packet)
    {
        if (packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse.Result.Success)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Hides the summary grid, because a retry from the summary leads here and the new walk
            // starts with the single panel.
            m_GachaResult.SetActive(false);

            if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
            { UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost; }

            else
            { UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost; }

            UserInfoManager.Refresh();

            // The list is kept rather than copied, so later steps read exactly the units the
            // response carried.
            m_MulitData = packet.Data.HouseGachaResultUnitList;

            for (int a = 0; a < m_MulitData.Count; a++)
            {
                if (m_MulitData[a] != null)
                    InventoryManager.AddItem(m_MulitData[a]);
            }

            // The first result uses the single panel in MULTI mode, which shows the skip button in
            // place of retry.
            SettingSingleResult(m_MulitData[m_MultiSink], GACHATYPE.MULTI);

            GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
            if (group.name == "1")
                Direction_Normal();
            else
                Direction_Premium(m_MulitData[m_MultiSink]);
        }
        else
        {
            DebugHelper.Log(((VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse.Result)packet.Data.ResultNumber).ToString());
        }
    }

    /// <summary>
    /// Ends the per-result walk. It hides the single panel and any reveal, resets the position to
    /// zero, and fills and opens the summary grid from every stored result.
    /// </summary>
    public void OnClick_SkipMultiResult()
    {
        m_GachaDo.SetActive(false);

        CloseDirection();
        m_MultiSink = 0;
        SettingMuiltiResult();
    }

    /// <summary>
    /// Leaves the summary grid. It closes any reveal and returns to the list with the close button
    /// visible.
    /// </summary>
    public void OnClick_MultiResultClose()
    {
        CloseDirection();
        m_GachaResult.SetActive(false);

        GachaListActive();

        m_BackBtn.SetActive(true);
    }

    /// <summary>
    /// Shows the list panel again and restarts the timer and refresh of each active cell, because a
    /// reveal hides the panel while it plays.
    /// </summary>
    private void GachaListActive()
    {
        m_GachaList.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < m_GachaList.transform.childCount; ++i)
        {
            if (m_GachaList.transform.GetChild(i).gameObject.activeSelf)
            {
                view_GachaList viewGacha = m_GachaList.transform.GetChild(i).GetComponent<view_GachaList>();
                viewGacha.StartTime();
                viewGacha.Refresh();
            }
        }
    }

    /// <summary>
    /// In MULTI mode this steps to the next result. With m_MultiCount 10, for example, the
    /// positions run 0 to 9, and closing at position 9 opens the summary through
    /// OnClick_SkipMultiResult. In SINGLE mode it returns to the list.
    /// </summary>
    public void OnClick_SingleResultClose()
    {
        CloseDirection();
        m_GachaDo.SetActive(false);
        if (m_GachaType == GACHATYPE.MULTI)
        {
            if (m_MultiSink < m_MultiCount - 1)
            {
                m_MultiSink++;
            }
            else
            {
                OnClick_SkipMultiResult();
                return;
            }

            SettingSingleResult(m_MulitData[m_MultiSink], GACHATYPE.MULTI);

            // Later results start the reveal directly instead of going through Direction_Normal or
            // Direction_Premium. The list and close button are still hidden from the first result.
            GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
            if (group.name.Equals("1"))
                Begin_NormalDirectionStart();
            else
            {
                int houseId = 0;
                // A house result plays the five reveal when its Houses row has mandrake_grade 3,
                // and the premium reveal for any other grade.
                if (m_MulitData[m_MultiSink].AcquireRewardSlot.RewardType == RewardTypes.HOUSE_INVENTORY)
                {
                    VELROVIK.ShareDataFormat.UserHouseOnInventory house = (VELROVIK.ShareDataFormat.UserHouseOnInventory)m_MulitData[m_MultiSink].AcquireRewardSlot;
                    houseId = house.HouseId;
                    SQLiteQuery sqlHouseGrade = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", houseId), false, new string[] { "*" });
                    sqlHouseGrade.Step();

                    if (sqlHouseGrade.GetInteger("mandrake_grade") == 3)
                        Begin_FiveDirectionStart();
                    else
                        Begin_PremiumDirectionStart();

                    sqlHouseGrade.Release();
                }
                else if (m_MulitData[m_MultiSink].AcquireRewardSlot.RewardType == RewardTypes.CONSUMABLE_ITEM_INVENTORY)
                {
                    SQLiteQuery sqlHouseGrade = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                        string.Format("uid={0}", m_MulitData[m_MultiSink].AcquireRewardSlot.ItemId), false, new string[] { "*" });
                    sqlHouseGrade.Step();
                    var str = sqlHouseGrade.GetString("reward_1").Split(',');
                    Debug.Log(m_MulitData[m_MultiSink].AcquireRewardSlot.ItemId + " / " + str[0]);

                    if (str.Length > 1)
                    {
                        // Parses the house id from the first token, starting at character 9. A
                        // shorter token or a non-numeric remainder makes Substring or Parse throw.
                        houseId = int.Parse(str[0].Substring(9));
                        SQLiteQuery qrHouse = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", houseId), false, new string[] { "*" });
                        qrHouse.Step();
                        if (qrHouse.GetInteger("mandrake_grade") == 3)
                            Begin_FiveDirectionStart();
                        else
                            Begin_PremiumDirectionStart();
                        qrHouse.Release();
                    }
                    else
                    {
                        Begin_PremiumDirectionStart();
                    }

                    sqlHouseGrade.Release();
                }

            }

        }
        else
        {
            GachaListActive();
            m_BackBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Re-reads the multi cost and count for the current cell and asks for confirmation again. The
    /// confirm callback closes the running reveal and sends the request only when the balance check
    /// passes; otherwise nothing is sent and no message appears.
    /// </summary>
    public void OnClick_RetryMulti()
    {
        GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
        SQLiteQuery sqlGacha = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
        sqlGacha.Step();
        m_CurrencyType = sqlGacha.GetString("multi_cost_type");
        m_CurrencyAmount = sqlGacha.GetInteger("multi_cost_amount");
        m_MultiCount = sqlGacha.GetInteger("multi_count");

        sqlGacha.Release();

        List<mbox_Window_Confirm.OnEndDelegate> dele = new List<mbox_Window_Confirm.OnEndDelegate>();
        dele.Add(() =>
        {
            CloseDirection();

            // The balance check uses coin when the type string is "coin" and cash for any other
            // value.
            if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
            {
                Debug.Log("커런시 뽑기 가능");
                VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest();
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                request.CurrentCash = UserInfoManager.prop_Cash;
                request.CurrentCoin = UserInfoManager.prop_Coin;
                VELROVIK.ShareDataFormat.UserCost cost = new VELROVIK.ShareDataFormat.UserCost();
                if (m_CurrencyType == "cash")
                {
                    cost.CostType = VELROVIK.CostTypes.CASH;
                }
                else
                {
                    cost.CostType = VELROVIK.CostTypes.COIN;
                }
                cost.Cost = m_CurrencyAmount;
                request.UseCost = cost;

                // The product uid is read in a second query on the same group, inside the
                // callback, after the first query has been released.
                SQLiteQuery sqlGacha2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                sqlGacha2.Step();
                request.HouseGachaShopProductUid = sqlGacha2.GetInteger("uid"); ;
                sqlGacha2.Release();

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse>(request, response_HouseGachaShopBuyWithCurrencyForMultiResponse);
            }
        });
        // The second delegate is the confirm box's cancel action and does nothing.
        dele.Add(() =>
        {
        });

        // The confirm text is the loaded template formatted with the number of draws.
        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(4013), m_MultiCount), dele);
    }

    /// <summary>
    /// Repeats a single draw on the current cell from the result panel. It builds the same confirm
    /// message as OnClick_Single and, on confirm, closes the running reveal before sending.
    /// </summary>
    public void OnClick_RetrySingle()
    {
        GameObject group = m_GachaList.transform.GetChild(m_CurrentChildNum).gameObject;
        string msg = string.Empty;

        SQLiteQuery sqlGacha = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
        sqlGacha.Step();
        m_CurrencyType = sqlGacha.GetString("single_cost_type");
        m_CurrencyAmount = sqlGacha.GetInteger("single_cost_amount");

        // The message follows the payment priority: free cooldown first, then the fixed ticket,
        // then the normal ticket, and currency last.
        if (Use_TimeFree(m_CurrentChildNum))
            msg = TextConvertor.Load(4017);
        else if (Use_ConsumableFree(sqlGacha.GetInteger("fixed_gacha_ticket_id")))
            msg = TextConvertor.Load(4020);
        else if (Use_ConsumableFree(sqlGacha.GetInteger("gacha_ticket_id")))
            msg = TextConvertor.Load(4018);
        else
            msg = TextConvertor.Load(4019);

        sqlGacha.Release();

        List<mbox_Window_Confirm.OnEndDelegate> dele = new List<mbox_Window_Confirm.OnEndDelegate>();
        dele.Add(() =>
        {
            CloseDirection();
            // The payment path is decided again when the player confirms. It therefore follows the
            // cooldown and inventory at that moment, not the state when the message was built.
            if (Use_TimeFree(m_CurrentChildNum))
            {
                Debug.Log("무료시간쿠폰 가능");
                VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest();
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                SQLiteQuery qrShop = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                qrShop.Step();
                request.HouseGachaShopProductUid = qrShop.GetInteger("uid");
                request.FreeCoolDownSlotId = qrShop.GetInteger("free_cooldown_slot");
                qrShop.Release();

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse>(request, response_HouseGachaShopBuyWithFreeResponse);
            }
            else
            {
                // This query only supplies the ticket columns for the branch choice and is
                // released after whichever branch runs.
                SQLiteQuery qrShop = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                qrShop.Step();

                if (Use_ConsumableFree(qrShop.GetInteger("fixed_gacha_ticket_id")))
                {
                    Debug.Log("무료뽑기 3성쿠폰 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid");
                    // Sends the first inventory entry whose id equals the ticket column. The
                    // branch is only entered after Use_ConsumableFree found an entry with that id
                    // and a positive count.
                    request.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(delegate (UserItem x)
                    {
                        return x.Id == qr.GetInteger("fixed_gacha_ticket_id");
                    });
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse>(request, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (Use_ConsumableFree(qrShop.GetInteger("gacha_ticket_id")))
                {
                    Debug.Log("무료뽑기쿠폰 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid");
                    request.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(delegate (UserItem x)
                    {
                        return x.Id == qr.GetInteger("gacha_ticket_id");
                    });
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse>(request, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
                {
                    Debug.Log("커런시 뽑기 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    request.CurrentCash = UserInfoManager.prop_Cash;
                    request.CurrentCoin = UserInfoManager.prop_Coin;
                    VELROVIK.ShareDataFormat.UserCost cost = new VELROVIK.ShareDataFormat.UserCost();
                    if (m_CurrencyType == "cash")
                    {
                        cost.CostType = VELROVIK.CostTypes.CASH;
                    }
                    else
                    {
                        cost.CostType = VELROVIK.CostTypes.COIN;
                    }
                    cost.Cost = m_CurrencyAmount;
                    request.UseCost = cost;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", group.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid"); ;
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse>(request, response_HouseGachaShopBuyWithCurrencyForSingleResponse);
                }

                qrShop.Release();
            }
        });
        dele.Add(() =>
        {
        });

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(4016), msg), dele);
    }

    /// <summary>
    /// Starts a single draw from a list cell. The cell's name must be a numeric group id, as
    /// SettingData assigns. The child index is found by matching names, and the message and payment
    /// order are the same as in OnClick_RetrySingle.
    /// </summary>
    public void OnClick_Single(GameObject obj)
    {
        m_CurrentGachaMachine = int.Parse(obj.name);
        for (int i = 0; i < m_GachaList.transform.childCount; ++i)
        {
            if (obj.name == m_GachaList.transform.GetChild(i).name)
            {
                m_CurrentChildNum = i;
                break;
            }
        }

        // The message text is chosen before the dialog opens, but the confirm callback checks the
        // payment path again.
        string msg = string.Empty;

        SQLiteQuery sqlGacha = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
        sqlGacha.Step();
        m_CurrencyType = sqlGacha.GetString("single_cost_type");
        m_CurrencyAmount = sqlGacha.GetInteger("single_cost_amount");

        if (Use_TimeFree(m_CurrentChildNum))
            msg = TextConvertor.Load(4017);
        else if (Use_ConsumableFree(sqlGacha.GetInteger("fixed_gacha_ticket_id")))
            msg = TextConvertor.Load(4020);
        else if (Use_ConsumableFree(sqlGacha.GetInteger("gacha_ticket_id")))
            msg = TextConvertor.Load(4018);
        else
            msg = TextConvertor.Load(4019);

        sqlGacha.Release();

        List<mbox_Window_Confirm.OnEndDelegate> dele = new List<mbox_Window_Confirm.OnEndDelegate>();
        dele.Add(() =>
        {
            // Unlike the retry path, this callback does not close a reveal first, because a draw
            // started from the list has none running.
            if (Use_TimeFree(m_CurrentChildNum))
            {
                Debug.Log("무료시간쿠폰 가능");
                VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest();
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                SQLiteQuery qrShop = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                qrShop.Step();
                request.HouseGachaShopProductUid = qrShop.GetInteger("uid");
                request.FreeCoolDownSlotId = qrShop.GetInteger("free_cooldown_slot");
                qrShop.Release();

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithFreeRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithFreeResponse>(request, response_HouseGachaShopBuyWithFreeResponse);
            }
            else
            {
                SQLiteQuery qrShop = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                qrShop.Step();

                if (Use_ConsumableFree(qrShop.GetInteger("fixed_gacha_ticket_id")))
                {
                    Debug.Log("무료뽑기 3성쿠폰 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid");
                    request.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(delegate (UserItem x)
                    {
                        return x.Id == qr.GetInteger("fixed_gacha_ticket_id");
                    });
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse>(request, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (Use_ConsumableFree(qrShop.GetInteger("gacha_ticket_id")))
                {
                    Debug.Log("무료뽑기쿠폰 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid");
                    request.CurrentConsumableItem = InventoryManager.m_list_Consumable.Find(delegate (UserItem x)
                    {
                        return x.Id == qr.GetInteger("gacha_ticket_id");
                    });
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithConsumableItemRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithConsumableItemResponse>(request, response_HouseGachaShopBuyWithConsumableItemResponse);
                }
                else if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
                {
                    Debug.Log("커런시 뽑기 가능");
                    VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest();
                    request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    request.CurrentCash = UserInfoManager.prop_Cash;
                    request.CurrentCoin = UserInfoManager.prop_Coin;
                    VELROVIK.ShareDataFormat.UserCost cost = new VELROVIK.ShareDataFormat.UserCost();
                    if (m_CurrencyType == "cash")
                    {
                        cost.CostType = VELROVIK.CostTypes.CASH;
                    }
                    else
                    {
                        cost.CostType = VELROVIK.CostTypes.COIN;
                    }
                    cost.Cost = m_CurrencyAmount;
                    request.UseCost = cost;
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                    qr.Step();
                    request.HouseGachaShopProductUid = qr.GetInteger("uid");
                    qr.Release();

                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForSingleRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForSingleResponse>(request, response_HouseGachaShopBuyWithCurrencyForSingleResponse);
                }

                qrShop.Release();
            }
        });
        dele.Add(() =>
        {
        });

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(4016), msg), dele);
    }

    /// <summary>
    /// Starts a multi draw from a list cell. Cost, type and count are read from the shop row before
    /// the dialog, but the child index is only updated inside the confirm callback. Cancelling
    /// therefore leaves m_CurrentChildNum at its previous value.
    /// </summary>
    public void OnClick_Multi(GameObject obj)
    {
        m_CurrentGachaMachine = int.Parse(obj.name);
        SQLiteQuery sqlGacha = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
        sqlGacha.Step();
        m_CurrencyType = sqlGacha.GetString("multi_cost_type");
        m_CurrencyAmount = sqlGacha.GetInteger("multi_cost_amount");
        // The count read here overrides the value SettingBtn last wrote, so the walk and the
        // summary use this machine's count.
        m_MultiCount = sqlGacha.GetInteger("multi_count");

        sqlGacha.Release();

        List<mbox_Window_Confirm.OnEndDelegate> dele = new List<mbox_Window_Confirm.OnEndDelegate>();
        dele.Add(() =>
        {
            for (int i = 0; i < m_GachaList.transform.childCount; ++i)
            {
                if (obj.name == m_GachaList.transform.GetChild(i).name)
                {
                    m_CurrentChildNum = i;
                    break;
                }
            }

            if (UserInfoManager.CheckCurrencyEnough(m_CurrencyType.Equals("coin") ? CostType.COIN : CostType.CASH, m_CurrencyAmount))
            {
                Debug.Log("커런시 뽑기 가능");
                VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest request = new VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest();
                request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                request.CurrentCash = UserInfoManager.prop_Cash;
                request.CurrentCoin = UserInfoManager.prop_Coin;
                VELROVIK.ShareDataFormat.UserCost cost = new VELROVIK.ShareDataFormat.UserCost();
                if (m_CurrencyType == "cash")
                {
                    cost.CostType = VELROVIK.CostTypes.CASH;
                }
                else
                {
                    cost.CostType = VELROVIK.CostTypes.COIN;
                }
                cost.Cost = m_CurrencyAmount;
                request.UseCost = cost;
                SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
                qr.Step();
                request.HouseGachaShopProductUid = qr.GetInteger("uid"); ;
                qr.Release();

                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.HouseGachaShopBuyWithCurrencyForMultiRequest, VELROVIK.ClientServerPacket.ToClient.HouseGachaShopBuyWithCurrencyForMultiResponse>(request, response_HouseGachaShopBuyWithCurrencyForMultiResponse);
            }
        });
        dele.Add(() =>
        {
        });

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, string.Format(TextConvertor.Load(4013), m_MultiCount), dele);
    }

    /// <summary>
    /// Opens the tooltip for the clicked info cell. CreateMand named the cell after the house uid,
    /// and the first m_Mands entry with that uid is used.
    /// </summary>
    public void OnClick_MandInfo(GameObject obj)
    {
        for (int a = 0; a < m_Mands.Count; a++)
        {
            if (m_Mands[a].uid == int.Parse(obj.name))
            {
                Call_Tooltip(m_Mands[a]);
                break;
            }
        }
    }

    /// <summary>
    /// Hides the tooltip without touching the info window behind it.
    /// </summary>
    public void Close_MandInfo()
    {
        m_MandTooltip.SetActive(false);
    }

    /// <summary>
    /// Opens the info window for the clicked machine. The scroll is reset to the top before the
    /// list is refilled, so a new list does not open at the previous drag position.
    /// </summary>
    public void OnClick_GachaInfo(GameObject obj)
    {
        SQLiteQuery qr_Data = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", obj.name), false, new string[] { "*" });
        qr_Data.Step();

        m_MandInfoScroll.SetDragAmount(0, 0, false);

        Call_GachaInfo(qr_Data);

        qr_Data.Release();
    }

    /// <summary>
    /// Highlights the tab whose name matches the clicked object. Any clicked name containing
    /// "Gacha" shows the gacha view and restarts the list cells, and any other name shows the shop
    /// view.
    /// </summary>
    public void OnClick_Tab(GameObject obj)
    {
        for (int a = 0; a < m_Tabs.Count; a++)
        {
            if (obj.name.Equals(m_Tabs[a].name))
            {
                ObjectFinder.Seek(m_Tabs[a], "img_Foreground").SetActive(true);
            }
            else
            {
                ObjectFinder.Seek(m_Tabs[a], "img_Foreground").SetActive(false);
            }
        }

        for (int a = 0; a < m_Views.Count; a++)
        {
            if (obj.name.Contains("Gacha"))
            {
                m_Views[0].SetActive(true);
                m_Views[1].SetActive(false);

                GachaListActive();
            }
            else
            {
                m_Views[0].SetActive(false);
                m_Views[1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unregisters itself from the escape-key closer, matching the Register call in Call_GachaInfo,
    /// and then hides the info window.
    /// </summary>
    public void Close_GachaInfo()
    {
        ESCWindowCloser.Remove(Close_GachaInfo);

        m_GachaInfo.SetActive(false);
    }

    /// <summary>
    /// Fills the summary grid. Only the first m_MulitData.Count slots are shown, and the row is
    /// laid out centered. Each house or consumable result gets its icon, name and badges, and the
    /// retry button gets the multi cost and currency.
    /// </summary>
    private void SettingMuiltiResult()
    {
        GameObject m_Result = ObjectFinder.Seek(m_GachaResult, "[group_get_list]", "[list]");
        int list_Num = m_MulitData.Count;
        // Slots are spaced 170 apart and shifted 85 per unused slot so the shown ones stay
        // centered. With 6 slots and 4 results: -425 + 85 * 2 = -255, giving -255, -85, 85 and
        // 255.
        int list_Position = 0 - 425 + 85 * (m_Result.transform.childCount - list_Num);
        for (int b = 0; b < m_Result.transform.childCount; b++)
        {
            m_Result.transform.GetChild(b).gameObject.SetActive(b < list_Num);
            m_Result.transform.GetChild(b).localPosition = new Vector2(list_Position + (170 * b), 0);
        }

        for (int j = 0; j < m_MulitData.Count; j++)
        {
            // Result types other than house and consumable leave their slot with whatever it
            // showed before.
            switch (m_MulitData[j].AcquireRewardSlot.RewardType)
            {
                case RewardTypes.HOUSE_INVENTORY:
                    ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "img_mandface").SetActive(false);

                    VELROVIK.ShareDataFormat.UserHouseOnInventory data = (VELROVIK.ShareDataFormat.UserHouseOnInventory)m_MulitData[j].AcquireRewardSlot;

                    SQLiteQuery qr_Data1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", data.HouseId), false, new string[] { "*" });
                    qr_Data1.Step();
                    GameObject mand_class1 = ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "[group_class]");

                    // Class 1 uses the normal class icon and any other class the alternate one.
                    // For stars, class 2 uses the first star sprite and any other class the
                    // second.
                    int house_class = qr_Data1.GetInteger("mandrake_class");
                    ObjectFinder.Seek(mand_class1, "img_icon").GetComponent<UISprite>().spriteName = house_class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";


                    GameObject mand_rank1 = ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "[group_rank]");
                    mand_rank1.SetActive(true);

                    int mandgrade = qr_Data1.GetInteger("mandrake_grade");
                    // Stars are spaced 14 apart and shifted 7 per missing star to stay centered.
                    // For grade 3: -28 + 7 * 2 = -14, so the visible stars sit at -14, 0 and 14,
                    // and stars 4 and 5 are hidden.
                    int rank_Position = 0 - 28 + 7 * (5 - mandgrade);

                    for (int i = 0; i < 5; i++)
                    {
                        mand_rank1.transform.GetChild(i).gameObject.SetActive(i < mandgrade);
                        mand_rank1.transform.GetChild(i).localPosition = new Vector2(rank_Position + (i * 14), 0);
                        mand_rank1.transform.GetChild(i).GetComponent<UISprite>().spriteName = house_class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
                    }

                    m_ResourcePool.SetSprite(ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "img_icon").GetComponent<UISprite>(),
                        AssetResourcePool.AtlasType.MAND_FACE, MandrakeManager.GetMandrakeIdByHouseId(data.HouseId), false);
                    ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "lbl_name").GetComponent<UILabel>().text = qr_Data1.GetString("name");

                    qr_Data1.Release();

                    break;

                case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                    ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "[group_rank]").SetActive(false);

                    SQLiteQuery qr_Data2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                        string.Format("uid={0}", m_MulitData[j].AcquireRewardSlot.ItemId), false, new string[] { "*" });
                    qr_Data2.Step();

                    // Only the part of the image name before the first underscore is used. It
                    // decides whether the consumable belongs to one house, whose class and face
                    // are then shown.
                    var info = qr_Data2.GetString("image").Split('_');
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "img_icon").GetComponent<UISprite>(),
                        AssetResourcePool.AtlasType.CONSUMABLE, m_MulitData[j].AcquireRewardSlot.ItemId,
                        false);
                    ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "lbl_name").GetComponent<UILabel>().text = qr_Data2.GetString("name");

                    GameObject Mand_face = ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "img_mandface");
                    GameObject Mand_class = ObjectFinder.Seek(m_Result.transform.GetChild(j).gameObject, "[group_class]");

                    if (info[0] == "specificexp")
                    {
                        Mand_class.SetActive(true);
                        // The house is taken from the item's enable_mand_id column, both for the
                        // class icon and for the face sprite.
                        SQLiteQuery qr_Mand_Data2 = dbwrapper_House.GetQR_HouseInfo(qr_Data2.GetInteger("enable_mand_id"), "mandrake_grade", "mandrake_class");
                        qr_Mand_Data2.Step();
                        int mand_class = qr_Mand_Data2.GetInteger("mandrake_class");

                        ObjectFinder.Seek(Mand_class, "img_icon").GetComponent<UISprite>().spriteName = mand_class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

                        Mand_face.SetActive(true);

                        m_ResourcePool.SetSprite(Mand_face.GetComponent<UISprite>(),
                       AssetResourcePool.AtlasType.MAND_FACE,
                       dbwrapper_House.GetMandrakeId(qr_Data2.GetInteger("enable_mand_id")),
                       false);
                    }
                    else
                    {
                        Mand_class.SetActive(false);
                        Mand_face.SetActive(false);
                    }



                    qr_Data2.Release();

                    break;
            }
        }

        // The retry button sits under the list group, and its description is formatted with the
        // multi count for this machine.
        GameObject group = ObjectFinder.Seek(m_GachaResult, "[group_get_list]", "[btn_retry]");
        ObjectFinder.Seek(group.transform.parent.gameObject, "[group_desc]", "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4012), m_MultiCount);
        ObjectFinder.Seek(group, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();
        int currencyType = 0;
        if (m_CurrencyType == "coin")
        {
            currencyType = 1;
        }
        else
        {
            currencyType = 2;
        }
        // The currency sprite id is 1 for coin and 2 for any other type string, the same mapping
        // SettingBtn uses.
        m_ResourcePool.SetSprite(ObjectFinder.Seek(group, "img_icon").GetComponent<UISprite>(), StorageTypes.CURRENCY, currencyType, false);

        MultiResultOpen();
    }

    /// <summary>
    /// Records the draw type and fills the single panel for one result unit. A house reward is
    /// loaded from Houses by the reward id and passed on as a HouseInfo; a consumable reward goes
    /// to SettingItems. Any other reward type leaves the panel unchanged.
    /// </summary>
    private void SettingSingleResult(RewardNormalTypeResultUnit data, GACHATYPE type)
    {
        // m_GachaType is set here, so the close handler later follows the mode of the last result
        // shown.
        m_GachaType = type;
        UserRewardInfo rewardInfo = data.Reward;

        switch (rewardInfo.RewardType)
        {
            case RewardTypes.HOUSE_INVENTORY:

                // The house is found through data.Reward.RewardId, while the reveal choice reads
                // AcquireRewardSlot from the same unit.
                SQLiteQuery qr_Data1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", rewardInfo.RewardId), false, new string[] { "*" });
                qr_Data1.Step();

                HouseInfo houseInfo = new HouseInfo();
                houseInfo.HouseId = rewardInfo.RewardId;
                houseInfo.m_Grade = qr_Data1.GetInteger("mandrake_grade");
                houseInfo.m_Name = qr_Data1.GetString("name");

                qr_Data1.Release();

                SettingHouse(houseInfo, type);

                break;

            case RewardTypes.CONSUMABLE_ITEM_INVENTORY:

                SettingItems(data, type);

                break;
        }
    }

    /// <summary>
    /// Fills the single panel for a consumable result. In SINGLE mode the retry button shows the
    /// cost or, when a matching ticket is owned, the ticket and its count. In MULTI mode the skip
    /// button shows instead. The won item's icon and name are then taken from the inventory.
    /// </summary>
    private void SettingItems(RewardNormalTypeResultUnit data, GACHATYPE type)
    {
        // The shop row of the current machine supplies the fixed and normal ticket ids that the
        // retry button checks.
        SQLiteQuery qr_Data1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", m_CurrentGachaMachine), false, new string[] { "*" });
        qr_Data1.Step();

        if (type == GACHATYPE.SINGLE)
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(false);
            GameObject Do_btn = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            Do_btn.SetActive(true);
            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();
            GameObject group = ObjectFinder.Seek(Do_btn.transform.parent.gameObject, "[group_desc]");
            group.SetActive(true);
            ObjectFinder.Seek(group, "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4012), 1);
            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;


            // Walks the inventory in order, and the first entry matching either ticket id decides
            // the display. Entries before it reset the button to the paid look, so with only
            // unrelated items the paid cost stays.
            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int i = 0; i < InventoryManager.m_list_Consumable.Count; ++i)
                {
                    if (InventoryManager.m_list_Consumable[i].Id == qr_Data1.GetInteger("fixed_gacha_ticket_id"))
                    {

                        ObjectFinder.Seek(Do_btn, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "[group_ticket]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, qr_Data1.GetInteger("fixed_gacha_ticket_id"), false);


                        // A positive count swaps the currency icon for the ticket group and
                        // replaces the cost with a text label, centered. A zero count keeps the
                        // paid cost.
                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                        }


                        break;
                    }
                    else if (InventoryManager.m_list_Consumable[i].Id == qr_Data1.GetInteger("gacha_ticket_id"))
                    {

                        ObjectFinder.Seek(Do_btn, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "[group_ticket]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, qr_Data1.GetInteger("gacha_ticket_id"), false);


                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                        }


                        break;
                    }
                    else
                    {
                        ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                        ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                    }
                }

            }
            else
            {
                ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
            }

            int currencyType = 0;
            if (m_CurrencyType == "coin")
            {
                currencyType = 1;
            }
            else
            {
                currencyType = 2;
            }
            m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "img_icon").GetComponent<UISprite>(), StorageTypes.CURRENCY, currencyType, false);
            // In SINGLE mode the confirm button moves right to make room for the retry button. In
            // MULTI mode it returns to the center.
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = new Vector3(95, 0, 0);
        }
        else
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(true);
            GameObject btn = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            btn.SetActive(false);
            ObjectFinder.Seek(btn, "[group_ticket]").SetActive(false);
            ObjectFinder.Seek(btn, "img_icon").SetActive(true);
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = Vector3.zero;
            ObjectFinder.Seek(btn.transform.parent.gameObject, "[group_desc]").SetActive(false);
        }


        // A consumable result has no stars, so the rank group is hidden before the item is shown.
        ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_rank]").SetActive(false);
        GameObject group_get = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]");

        // The won item is found in the inventory by its item id, which needs the AddItem call made
        // before this method. If no entry matches, the icon and name keep their previous content.
        for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
        {
            if (InventoryManager.m_list_Consumable[i].Id == data.AcquireRewardSlot.ItemId)
            {
                SQLiteQuery qr_Data2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", InventoryManager.m_list_Consumable[i].Id), false, new string[] { "*" });
                qr_Data2.Step();


                var tmp = qr_Data2.GetString("image").Split('_');

                m_ResourcePool.SetSprite(ObjectFinder.Seek(group_get, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, InventoryManager.m_list_Consumable[i].Id, false);
                ObjectFinder.Seek(group_get, "lbl_name").GetComponent<UILabel>().text = qr_Data2.GetString("name");

                GameObject Mand_face = ObjectFinder.Seek(group_get, "img_mandface");
                GameObject Mand_class = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_class]");

                if (tmp[0] == "specificexp")
                {
                    Mand_class.SetActive(true);
                    SQLiteQuery qr_Mand_Data2 = dbwrapper_House.GetQR_HouseInfo(qr_Data2.GetInteger("enable_mand_id"), "mandrake_grade", "mandrake_class");
                    qr_Mand_Data2.Step();
                    int mand_class = qr_Mand_Data2.GetInteger("mandrake_class");

                    ObjectFinder.Seek(Mand_class, "Sprite").GetComponent<UISprite>().spriteName = mand_class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";


                    Mand_face.SetActive(true);

                    m_ResourcePool.SetSprite(Mand_face.GetComponent<UISprite>(),
                   AssetResourcePool.AtlasType.MAND_FACE,
                   dbwrapper_House.GetMandrakeId(qr_Data2.GetInteger("enable_mand_id")),
                   false);
                }
                else
                {
                    Mand_class.SetActive(false);
                    Mand_face.SetActive(false);
                }

                qr_Data2.Release();

                break;
            }

        }

        qr_Data1.Release();
    }

    /// <summary>
    /// Fills the single panel for a house result. The retry and skip buttons follow the same rules
    /// as in SettingItems. The face sprite is hidden, the class icon and stars come from the
    /// house's grade and class, and the name comes from the HouseInfo built by SettingSingleResult.
    /// </summary>
    private void SettingHouse(HouseInfo house, GACHATYPE type)
    {
        SQLiteQuery qr_Data1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("random_table_group_id={0}", m_CurrentGachaMachine), false, new string[] { "*" });
        qr_Data1.Step();

        ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "img_mandface").SetActive(false);

        if (type == GACHATYPE.SINGLE)
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(false);
            GameObject Do_btn = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            Do_btn.SetActive(true);

            GameObject group = ObjectFinder.Seek(Do_btn.transform.parent.gameObject, "[group_desc]");
            group.SetActive(true);
            ObjectFinder.Seek(group, "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4012), 1);

            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = m_CurrencyAmount.ToString();
            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;

            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int i = 0; i < InventoryManager.m_list_Consumable.Count; ++i)
                {
                    if (InventoryManager.m_list_Consumable[i].Id == qr_Data1.GetInteger("fixed_gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(Do_btn, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "[group_ticket]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, qr_Data1.GetInteger("fixed_gacha_ticket_id"), false);

                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                        }

                        break;
                    }
                    else if (InventoryManager.m_list_Consumable[i].Id == qr_Data1.GetInteger("gacha_ticket_id"))
                    {
                        ObjectFinder.Seek(Do_btn, "[group_ticket]", "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[i].Count.ToString();
                        m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "[group_ticket]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, qr_Data1.GetInteger("gacha_ticket_id"), false);

                        if (InventoryManager.m_list_Consumable[i].Count > 0)
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(true);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                            ObjectFinder.Seek(Do_btn, "lbl_value").GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        }
                        else
                        {
                            ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                            ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                        }

                        break;
                    }
                    else
                    {
                        ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                        ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
                    }
                }

            }
            else
            {
                ObjectFinder.Seek(Do_btn, "[group_ticket]").SetActive(false);
                ObjectFinder.Seek(Do_btn, "img_icon").SetActive(true);
            }


            int currencyType = 0;
            if (m_CurrencyType == "coin")
            {
                currencyType = 1;
            }
            else
            {
                currencyType = 2;
            }
            m_ResourcePool.SetSprite(ObjectFinder.Seek(Do_btn, "img_icon").GetComponent<UISprite>(), StorageTypes.CURRENCY, currencyType, false);
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = new Vector3(95, 0, 0);
        }
        else
        {
            ObjectFinder.Seek(m_GachaDo, "[btn_skip]").SetActive(true);
            GameObject btn = ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_retry]");
            btn.SetActive(false);
            ObjectFinder.Seek(btn, "[group_ticket]").SetActive(false);
            // Unlike SettingItems, the MULTI branch here does not switch the retry button's
            // currency icon back on.
            ObjectFinder.Seek(m_GachaDo, "[group_btn]", "[btn_confirm]").transform.localPosition = Vector3.zero;
            ObjectFinder.Seek(btn.transform.parent.gameObject, "[group_desc]").SetActive(false);
        }

        GameObject mand_rank = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_rank]");
        GameObject mand_class = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]", "[group_class]");

        mand_rank.SetActive(true);

        SQLiteQuery qr_Data2 = dbwrapper_House.GetQR_HouseInfo(house.HouseId, "mandrake_grade", "mandrake_class");
        qr_Data2.Step();

        int mand_class1 = qr_Data2.GetInteger("mandrake_class");
        ObjectFinder.Seek(mand_class, "Sprite").GetComponent<UISprite>().spriteName = mand_class1 == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

        int mandgrade = house.m_Grade;
        // The large stars are spaced 30 apart and shifted 15 per missing star. For grade 3: -60 +
        // 15 * 2 = -30, so the stars sit at -30, 0 and 30.
        int rank_Position = 0 - 60 + 15 * (5 - mandgrade);

        for (int i = 0; i < 5; i++)
        {
            mand_rank.transform.GetChild(i).gameObject.SetActive(i < mandgrade);
            mand_rank.transform.GetChild(i).localPosition = new Vector2(rank_Position + (i * 30), 0);
            mand_rank.transform.GetChild(i).GetComponent<UISprite>().spriteName = mand_class1 == 2 ? "icon_rank_star" : "icon_rank_star02";
        }

        GameObject group_get = ObjectFinder.Seek(m_GachaDo, "[group_get]", "[group_info]");
        m_ResourcePool.SetSprite(ObjectFinder.Seek(group_get, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE, MandrakeManager.GetMandrakeIdByHouseId(house.HouseId), false);
        ObjectFinder.Seek(group_get, "lbl_name").GetComponent<UILabel>().text = house.m_Name;

        qr_Data1.Release();
    }

    /// <summary>
    /// Hides the close button, the result panel and the list, then starts the normal reveal. The
    /// panel comes back when the flash stage starts.
    /// </summary>
    private void Direction_Normal()
    {
        m_BackBtn.SetActive(false);

        if (m_GachaDo.activeSelf)
            m_GachaDo.SetActive(false);

        if (m_GachaList.transform.parent.gameObject.activeSelf)
            m_GachaList.transform.parent.gameObject.SetActive(false);

        Begin_NormalDirectionStart();
    }

    /// <summary>
    /// Hides the same objects as Direction_Normal and then picks the reveal from the result. A
    /// house of grade 3 gets the five reveal, any other house the premium reveal, and a consumable
    /// follows its reward_1 column. An empty unit hides everything but starts no reveal.
    /// </summary>
    private void Direction_Premium(RewardNormalTypeResultUnit data)
    {
        m_BackBtn.SetActive(false);

        if (m_GachaDo.activeSelf)
            m_GachaDo.SetActive(false);

        if (m_GachaList.transform.parent.gameObject.activeSelf)
            m_GachaList.transform.parent.gameObject.SetActive(false);

        if (!data.IsEmpty())
        {
            if (data.AcquireRewardSlot.RewardType == RewardTypes.HOUSE_INVENTORY)
            {
                VELROVIK.ShareDataFormat.UserHouseOnInventory houseget = (VELROVIK.ShareDataFormat.UserHouseOnInventory)data.AcquireRewardSlot;
                SQLiteQuery g_Data1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", houseget.HouseId), false, new string[] { "*" });
                g_Data1.Step();
                if (g_Data1.GetInteger("mandrake_grade") == 3)
                    Begin_FiveDirectionStart();
                else
                    Begin_PremiumDirectionStart();

                g_Data1.Release();
            }
            else if (data.AcquireRewardSlot.RewardType == RewardTypes.CONSUMABLE_ITEM_INVENTORY)
            {
                SQLiteQuery sqlHouseGrade = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                        string.Format("uid={0}", data.AcquireRewardSlot.ItemId), false, new string[] { "*" });
                sqlHouseGrade.Step();
                var str = sqlHouseGrade.GetString("reward_1").Split(',');

                int houseId = 0;

                Debug.Log(data.AcquireRewardSlot.ItemId + " / " + str[0]);

                // The query is released before the house lookup, because only the split string is
                // needed after this point.
                sqlHouseGrade.Release();

                if (str.Length > 1)
                {
                    houseId = int.Parse(str[0].Substring(9));
                    SQLiteQuery qrHouse = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", houseId), false, new string[] { "*" });
                    qrHouse.Step();
                    if (qrHouse.GetInteger("mandrake_grade") == 3)
                        Begin_FiveDirectionStart();
                    else
                        Begin_PremiumDirectionStart();
                    qrHouse.Release();
                }
                else
                {
                    Begin_PremiumDirectionStart();
                }


            }
        }
    }

    /// <summary>
    /// Speeds the running start or flash stage to 100 times and scales its parent to zero so it
    /// plays out unseen. The Complete handlers still fire and move the chain on. Finished_*Start
    /// sets the time scale back to 1, and only Finished_*Flash restores the scale.
    /// </summary>
    public void SkipDirection()
    {
        if (m_Loop)
            return;

        if (m_Direction_Normal.transform.parent.gameObject.activeSelf)
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().SkipFX();
            m_Direction_Normal.AnimationState.TimeScale = 100.0f;
            m_Direction_Normal.transform.parent.localScale = Vector3.zero;
        }
        else if (m_Direction_Premium.transform.parent.gameObject.activeSelf)
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().SkipFX();
            m_Direction_Premium.AnimationState.TimeScale = 100.0f;
            m_Direction_Premium.transform.parent.localScale = Vector3.zero;
        }
        else
        {
        }
    }

    /// <summary>
    /// Begins the three-stage chain "1_start", "2_flash" and "3_loop". Each stage subscribes the
    /// next handler to Complete. The parent is reset to full scale because a skip or close leaves
    /// it at zero.
    /// </summary>
    private void Begin_NormalDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Normal.transform.parent.localScale = Vector3.one;
        m_Direction_Normal.transform.parent.gameObject.SetActive(true);

        m_Direction_Normal.state.SetAnimation(0, "1_start", false).time = 0.0f;
        m_Direction_Normal.AnimationState.TimeScale = 1.0f;
        m_Direction_Normal.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_NormalStart);
    }


    /// <summary>
    /// Unsubscribes itself first, so it runs once per reveal. It then clears the tracks, resets the
    /// pose, plays the flash with the next handler attached, and shows the result panel already
    /// filled by the response.
    /// </summary>
    private void Finished_NormalStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Normal.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_NormalStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Normal.state.ClearTracks();
        m_Direction_Normal.skeleton.SetToSetupPose();
        m_Direction_Normal.state.SetAnimation(0, "2_flash", false).time = 0.0f;
        m_Direction_Normal.AnimationState.TimeScale = 1.0f;
        m_Direction_Normal.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_NormalFlash);

        m_GachaDo.SetActive(true);
    }

    /// <summary>
    /// Final stage. m_Loop is set before the loop starts, so SkipDirection ignores later taps, and
    /// the scale is restored in case a skip shrank it.
    /// </summary>
    private void Finished_NormalFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Normal.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_NormalFlash);

        m_Loop = true;
        m_Direction_Normal.state.ClearTracks();
        m_Direction_Normal.skeleton.SetToSetupPose();
        m_Direction_Normal.state.SetAnimation(0, "3_loop", true).time = 0.0f;
        m_Direction_Normal.AnimationState.TimeScale = 1.0f;
        m_Direction_Normal.transform.parent.localScale = Vector3.one;
    }

    /// <summary>
    /// Premium copy of the normal chain on its own animation, with the same stages, sounds and
    /// handler order.
    /// </summary>
    private void Begin_PremiumDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Premium.transform.parent.localScale = Vector3.one;
        m_Direction_Premium.transform.parent.gameObject.SetActive(true);

        m_Direction_Premium.state.SetAnimation(0, "1_start", false).time = 0.0f;
        m_Direction_Premium.AnimationState.TimeScale = 1.0f;
        m_Direction_Premium.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_PremiumStart);
    }


    /// <summary>
    /// Same as Finished_NormalStart for the premium animation: one-shot handler, flash stage,
    /// result panel shown.
    /// </summary>
    private void Finished_PremiumStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Premium.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_PremiumStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Premium.state.ClearTracks();
        m_Direction_Premium.skeleton.SetToSetupPose();
        m_Direction_Premium.state.SetAnimation(0, "2_flash", false).time = 0.0f;
        m_Direction_Premium.AnimationState.TimeScale = 1.0f;
        m_Direction_Premium.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_PremiumFlash);

        m_GachaDo.SetActive(true);
    }

    /// <summary>
    /// Same as Finished_NormalFlash for the premium animation: it sets m_Loop and plays the loop at
    /// full scale.
    /// </summary>
    private void Finished_PremiumFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Premium.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_PremiumFlash);

        m_Loop = true;
        m_Direction_Premium.state.ClearTracks();
        m_Direction_Premium.skeleton.SetToSetupPose();
        m_Direction_Premium.state.SetAnimation(0, "3_loop", true).time = 0.0f;
        m_Direction_Premium.AnimationState.TimeScale = 1.0f;
        m_Direction_Premium.transform.parent.localScale = Vector3.one;
    }

    /// <summary>
    /// Five copy of the chain, used when the revealed house has grade 3.
    /// </summary>
    private void Begin_FiveDirectionStart()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("14_FXS_gacha_start");
        m_Loop = false;
        m_Direction_Five.transform.parent.localScale = Vector3.one;
        m_Direction_Five.transform.parent.gameObject.SetActive(true);

        m_Direction_Five.state.SetAnimation(0, "1_start", false).time = 0.0f;
        m_Direction_Five.AnimationState.TimeScale = 1.0f;
        m_Direction_Five.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_FiveStart);
    }


    /// <summary>
    /// Same as the other start handlers for the five animation, ending with the result panel shown.
    /// </summary>
    private void Finished_FiveStart(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Five.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_FiveStart);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("15_FXS_gacha_impact");
        m_Direction_Five.state.ClearTracks();
        m_Direction_Five.skeleton.SetToSetupPose();
        m_Direction_Five.state.SetAnimation(0, "2_flash", false).time = 0.0f;
        m_Direction_Five.AnimationState.TimeScale = 1.0f;
        m_Direction_Five.AnimationState.Complete += new Spine.AnimationState.CompleteDelegate(Finished_FiveFlash);

        m_GachaDo.SetActive(true);
    }

    /// <summary>
    /// Same as the other flash handlers for the five animation: it sets m_Loop and plays the loop
    /// at full scale.
    /// </summary>
    private void Finished_FiveFlash(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        m_Direction_Five.AnimationState.Complete -= new Spine.AnimationState.CompleteDelegate(Finished_FiveFlash);

        m_Loop = true;


        m_Direction_Five.state.ClearTracks();
        m_Direction_Five.skeleton.SetToSetupPose();
        m_Direction_Five.state.SetAnimation(0, "3_loop", true).time = 0.0f;
        m_Direction_Five.AnimationState.TimeScale = 1.0f;
        m_Direction_Five.transform.parent.localScale = Vector3.one;
    }

    /// <summary>
    /// Stops the first active reveal in the order normal, premium, five. It is sped up, shrunk and
    /// deactivated, and any other active reveal is left alone.
    /// </summary>
    private void CloseDirection()
    {
        if (m_Direction_Normal.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Normal.AnimationState.TimeScale = 100.0f;
            m_Direction_Normal.transform.parent.localScale = Vector3.zero;
            m_Direction_Normal.transform.parent.gameObject.SetActive(false);
        }
        else if (m_Direction_Premium.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Premium.AnimationState.TimeScale = 100.0f;
            m_Direction_Premium.transform.parent.localScale = Vector3.zero;
            m_Direction_Premium.transform.parent.gameObject.SetActive(false);
        }
        else if (m_Direction_Five.transform.parent.gameObject.activeSelf)
        {
            m_Direction_Five.AnimationState.TimeScale = 100.0f;
            m_Direction_Five.transform.parent.localScale = Vector3.zero;
            m_Direction_Five.transform.parent.gameObject.SetActive(false);
        }
    }

    private void MultiResultOpen()
    {
        m_GachaResult.SetActive(true);
    }

    /// <summary>
    /// True when any inventory entry has this id and a count above zero. An empty inventory, or a
    /// column value that matches no item, gives false.
    /// </summary>
    private bool Use_ConsumableFree(int num)
    {
        bool free = false;

        if (InventoryManager.m_list_Consumable.Count != 0)
        {
            for (int j = 0; j < InventoryManager.m_list_Consumable.Count; j++)
            {
                if (InventoryManager.m_list_Consumable[j].Id == num && InventoryManager.m_list_Consumable[j].Count > 0)
                {
                    free = true;
                    break;
                }
            }
            return free;
        }

        return free;
    }

    /// <summary>
    /// Asks the cell's view_GachaList whether its free cooldown is ready. num is a child index of
    /// m_GachaList, not a group id.
    /// </summary>
    private bool Use_TimeFree(int num)
    {
        return m_GachaList.transform.GetChild(num).GetComponent<view_GachaList>().Use_TimeFree();
    }

    #region Call
    /// <summary>
    /// Fills and opens the house tooltip. It sets the house sprite, the title, the description, and
    /// the class and stars from the Houses row, then shows the tooltip and swaps the character
    /// avatar and standing animation to the entry's mandid.
    /// </summary>
    private void Call_Tooltip(Mand data)
    {
        if (m_Ani != null)
        {
            m_ResourcePool.SetSprite(ObjectFinder.Seek(m_MandTooltip, "spine_house").GetComponent<UISprite>(), AssetResourcePool.AtlasType.HOUSE, data.uid, true);

            GameObject m_Group = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_rank]");

            // Children whose index is above the entry's grade are hidden here. The star loop below
            // then sets the visibility of the first five children again.
            for (int a = 0; a < m_Group.transform.childCount; a++)
            {
                if (a > data.mandgrade)
                {
                    m_Group.transform.GetChild(a).gameObject.SetActive(false);
                }
            }

            m_Group = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]");
            ObjectFinder.Seek(m_Group, "lbl_title").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2909), data.name);

            m_Group = ObjectFinder.Seek(m_MandTooltip, "[group_window]");
            ObjectFinder.Seek(m_Group, "lbl_desc").GetComponent<UILabel>().text = data.desc;

            GameObject mand_rank = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_rank]");
            GameObject mand_class = ObjectFinder.Seek(m_MandTooltip, "[group_window]", "[window_header]", "[group_class]");
            SQLiteQuery qr_Data1 = dbwrapper_House.GetQR_HouseInfo(data.uid, "mandrake_grade", "mandrake_class");
            qr_Data1.Step();

            int house_class = qr_Data1.GetInteger("mandrake_class");
            int mandgrade = qr_Data1.GetInteger("mandrake_grade");
            ObjectFinder.Seek(mand_class, "img_icon").GetComponent<UISprite>().spriteName = house_class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
            // Uses the same centering as the summary grid. For grade 5: -28 + 0 = -28, so the
            // stars sit at -28, -14, 0, 14 and 28.
            int rank_Position = 0 - 28 + 7 * (5 - mandgrade);
            for (int i = 0; i < 5; i++)
            {
                mand_rank.transform.GetChild(i).gameObject.SetActive(i < mandgrade);
                mand_rank.transform.GetChild(i).localPosition = new Vector2(rank_Position + (i * 14), 0);
                mand_rank.transform.GetChild(i).GetComponent<UISprite>().spriteName = house_class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
            }

            qr_Data1.Release();

            // The tooltip is activated before the avatar swap, so the skeleton changes while it is
            // visible.
            m_MandTooltip.SetActive(true);

            SpineHelper.ChangeMandrakeAvatar(m_Ani, data.mandid, true);
            SpineHelper.ChangeMandrakeAnimation(m_Ani.GetComponent<SkeletonAnimation>(), Character.Animation.STAND, data.mandid, true);
        }
    }

    /// <summary>
    /// Rebuilds m_Mands from every random-table row of the machine's group, joining each row to its
    /// Houses row. It sorts the entries and configures the wrap list before opening the window and
    /// registering its escape-key close.
    /// </summary>
    private void Call_GachaInfo(SQLiteQuery data)
    {
        m_Mands.Clear();
        SQLiteQuery qr_Gacha = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaRandomTable", string.Format("random_table_group_id={0}", data.GetInteger("random_table_group_id")), false, new string[] { "*" });
        while (qr_Gacha.Step())
        {
            SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", qr_Gacha.GetInteger("house_id")), false, new string[] { "*" });
            qr_House.Step();

            Mand mand = new Mand();

            mand.uid = qr_Gacha.GetInteger("house_id");
            mand.mandid = qr_House.GetInteger("mandrakeid");
            mand.mandgrade = qr_House.GetInteger("mandrake_grade");
            mand.name = qr_House.GetString("name");
            mand.desc = qr_House.GetString("description");

            m_Mands.Add(mand);

            qr_House.Release();
        }

        qr_Gacha.Release();

        // Sorts by grade, highest first. For example, grades 3, 5 and 4 become 5, 4, 3.
        m_Mands.Sort(delegate (Mand s1, Mand s2)
        {
            return s2.mandgrade.CompareTo(s1.mandgrade);
        });

        // The wrap rows use zero and negative indices, and the lower bound assumes five cells per
        // row. With 12 entries, 12 / 5 is 2 in integer division, so minIndex is -2 and rows 0, -1
        // and -2 cover indices 0 to 14.
        m_MandInfoWrap.minIndex = -(int)Mathf.Ceil(m_Mands.Count / 5);
        m_MandInfoWrap.onInitializeItem = CreateMand;
        m_MandInfoWrap.ResetChildPositions();

        ESCWindowCloser.Register(gameObject, Close_GachaInfo, false);

        m_GachaInfo.SetActive(true);
    }

    /// <summary>
    /// Fills one wrap row. realIndex is zero or negative, and each child i shows entry -(realIndex
    /// * childCount) + i. Children past the end of m_Mands are hidden.
    /// </summary>
    private void CreateMand(GameObject arg_This, int wrapIndex, int realIndex)
    {
        m_Count = realIndex;

        if (m_Count != 0)
            m_Count = -m_Count;

        int data_Index = 0;

        for (int i = 0; i < arg_This.transform.childCount; i++)
        {
            // With 5 children per row, realIndex -1 maps to entries 5 to 9, and realIndex -2 maps
            // to 10 to 14.
            data_Index = (-(realIndex * arg_This.transform.childCount)) + i;

            if (0 <= data_Index && data_Index < m_Mands.Count)
            {
                if (!arg_This.transform.GetChild(i).gameObject.activeSelf)
                {
                    arg_This.transform.GetChild(i).gameObject.SetActive(true);
                }

                // The child is renamed to the house uid so OnClick_MandInfo can find the matching
                // entry when it is tapped.
                arg_This.transform.GetChild(i).gameObject.name = m_Mands[data_Index].uid.ToString();

                GameObject mand_rank = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "[group_rank]");
                GameObject mand_class = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "[group_class]");
                SQLiteQuery qr_Data1 = dbwrapper_House.GetQR_HouseInfo(m_Mands[data_Index].uid, "mandrake_grade", "mandrake_class");
                qr_Data1.Step();

                int house_class = qr_Data1.GetInteger("mandrake_class");
                ObjectFinder.Seek(mand_class, "img_icon").GetComponent<UISprite>().spriteName = house_class == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                int mandgrade = m_Mands[data_Index].mandgrade;
                int rank_Position = 0 - 28 + 7 * (5 - mandgrade);
                for (int j = 0; j < 5; j++)
                {
                    mand_rank.transform.GetChild(j).gameObject.SetActive(j < mandgrade);
                    mand_rank.transform.GetChild(j).localPosition = new Vector2(rank_Position + (j * 14), 0);
                    mand_rank.transform.GetChild(j).GetComponent<UISprite>().spriteName = house_class == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
                }

                qr_Data1.Release();

                GameObject m_Mand = ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "img_mand");

                m_ResourcePool.SetSprite(m_Mand.GetComponent<UISprite>(),
                    AssetResourcePool.AtlasType.MAND_FACE,
                    m_Mands[data_Index].mandid,
                    false);

                ObjectFinder.Seek(arg_This.transform.GetChild(i).gameObject, "lbl_name").GetComponent<UILabel>().text = m_Mands[data_Index].name;
            }
            else
            {
                arg_This.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Hands a cooldown's remaining time to the cell's view_GachaList, which runs its own
    /// countdown.
    /// </summary>
    private void SettiingTime(GameObject obj, TimeSpan data)
    {
        view_GachaList gacha = obj.GetComponent<view_GachaList>();

        gacha.SettingTime(data);
    }

    /// <summary>
    /// Sets the machine image and hides the time group when the row has no cooldown slot. It does
    /// nothing unless image is true. SettingBtn runs after it and may show the time group again
    /// when a ticket is owned.
    /// </summary>
    private void SettingGachaInfo(GameObject obj, SQLiteQuery data, bool image)
    {
        if (!image)
            return;

        m_ResourcePool.SetSprite(ObjectFinder.Seek(obj, "img_gacha").GetComponent<UISprite>(), AssetResourcePool.AtlasType.GACHA, data.GetInteger("sprite_number"), false);

        GameObject gachaInfo = ObjectFinder.Seek(obj, "[group_info]");
        if (data.GetInteger("free_cooldown_slot") == 0)
        {
            ObjectFinder.Seek(gachaInfo, "[group_time_value]").SetActive(false);
        }
    }

    /// <summary>
    /// Sets the single and multi buttons of one cell from its shop row. Each button is hidden when
    /// its enable column is not "y". When the player owns a ticket for this machine, the single
    /// button is replaced by the free-ticket button.
    /// </summary>
    private void SettingBtn(GameObject obj, SQLiteQuery data)
    {
        int currencyType = 0;
        GameObject Single_btn = ObjectFinder.Seek(obj, "[group_btn]", "[btn_1]");
        if (data.GetString("single_enable") == "y")
        {
            ObjectFinder.Seek(Single_btn, "lbl_value").GetComponent<UILabel>().text = data.GetInteger("single_cost_amount").ToString();
            if (data.GetString("single_cost_type") == "coin")
            {
                currencyType = 1;
            }
            else
            {
                currencyType = 2;
            }
            m_ResourcePool.SetSprite(ObjectFinder.Seek(Single_btn, "img_icon").GetComponent<UISprite>(), StorageTypes.CURRENCY, currencyType, false);

            GameObject Ticket = ObjectFinder.Seek(obj, "[group_btn]", "[btn_1_free]", "[group_ticket]");

            if (InventoryManager.m_list_Consumable.Count != 0)
            {
                for (int j = 0; j < InventoryManager.m_list_Consumable.Count; j++)
                {
                    // The first inventory entry matching either ticket id decides the display, so
                    // the order of the inventory list picks between the two tickets when both are
                    // owned.
                    if (data.GetInteger("fixed_gacha_ticket_id") == InventoryManager.m_list_Consumable[j].Id)
                    {
                        if (InventoryManager.m_list_Consumable[j].Count > 0)
                        {
                            Single_btn.SetActive(false);
                            Ticket.SetActive(true);
                            m_ResourcePool.SetSprite(ObjectFinder.Seek(Ticket, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, data.GetInteger("fixed_gacha_ticket_id"), false);
                            Ticket.transform.parent.gameObject.SetActive(true);
                            ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(true);
                        }
                        else
                        {
                            Single_btn.SetActive(true);
                            Ticket.SetActive(false);
                            Ticket.transform.parent.gameObject.SetActive(false);
                            ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(false);
                        }

                        // The time label and ticket texts are written whenever a matching ticket
                        // entry exists, even when its count is zero and the groups are hidden.
                        GameObject gachaInfo = ObjectFinder.Seek(obj, "[group_info]", "[group_time_value]");
                        ObjectFinder.Seek(gachaInfo, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4011);
                        ObjectFinder.Seek(Ticket.transform.parent.gameObject, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                        ObjectFinder.Seek(Ticket, "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[j].Count.ToString();
                        break;
                    }
                    else if (data.GetInteger("gacha_ticket_id") == InventoryManager.m_list_Consumable[j].Id)
                    {
                        if (InventoryManager.m_list_Consumable[j].Count > 0)
                        {
                            Single_btn.SetActive(false);
                            Ticket.SetActive(true);
                            m_ResourcePool.SetSprite(ObjectFinder.Seek(Ticket, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, data.GetInteger("gacha_ticket_id"), false);
                            Ticket.transform.parent.gameObject.SetActive(true);
                            ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(true);
                        }
                        else
                        {
                            Single_btn.SetActive(true);
                            Ticket.SetActive(false);
                            Ticket.transform.parent.gameObject.SetActive(false);
                            ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(false);
                        }

                        GameObject gachaInfo = ObjectFinder.Seek(obj, "[group_info]", "[group_time_value]");
                        ObjectFinder.Seek(gachaInfo, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4011);
                        ObjectFinder.Seek(Ticket.transform.parent.gameObject, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4014);
                        ObjectFinder.Seek(Ticket, "[value]", "lbl_value").GetComponent<UILabel>().text = InventoryManager.m_list_Consumable[j].Count.ToString();
                        break;
                    }
                    else
                    {
                        Single_btn.SetActive(true);
                        Ticket.SetActive(false);
                        Ticket.transform.parent.gameObject.SetActive(false);
                        ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(false);
                    }
                }

            }
            else
            {
                Single_btn.SetActive(true);
                Ticket.SetActive(false);
                Ticket.transform.parent.gameObject.SetActive(false);
                ObjectFinder.Seek(Single_btn.transform.parent.parent.gameObject, "[group_info]", "[group_time_value]").SetActive(false);
            }
        }
        else
        {
            Single_btn.SetActive(false);
        }


        GameObject Multi_btn = ObjectFinder.Seek(obj, "[group_btn]", "[btn_2]");
        if (data.GetString("multi_enable") == "y")
        {
            ObjectFinder.Seek(Multi_btn, "lbl_value").GetComponent<UILabel>().text = data.GetInteger("multi_cost_amount").ToString();
            // m_MultiCount is overwritten for every enabled cell, so after a rebuild it holds the
            // last cell's count until OnClick_Multi reads it again.
            m_MultiCount = data.GetInteger("multi_count");
            ObjectFinder.Seek(Multi_btn, "[group_desc]", "lbl").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(4008), m_MultiCount);
            if (data.GetString("multi_cost_type") == "coin")
            {
                currencyType = 1;
            }
            else
            {
                currencyType = 2;
            }
            m_ResourcePool.SetSprite(ObjectFinder.Seek(Multi_btn, "img_icon").GetComponent<UISprite>(), StorageTypes.CURRENCY, currencyType, false);
        }
        else
        {
            Multi_btn.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// Rebuilds the machine list. Enabled shop rows are assigned in uid order to consecutive
    /// children of m_GachaList, and each child is renamed to its group id. Rows with a cooldown
    /// slot are shown only when that slot is in data, and each such row also starts a timer that
    /// turns the free badge back on.
    /// </summary>
    public void SettingData(List<UserCoolDownSlotData> data, bool image = false)
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        // RefreshData resets the draw fields before the rows are read, so any value the result
        // panel needed must already have been used.
        RefreshData();

        int num = 0;
        SQLiteQuery qr_Gacha_Table = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
            "HouseGachaShop", "1=1 order by uid asc", false, new string[] { "*" });

        while (qr_Gacha_Table.Step())
        {
            if (qr_Gacha_Table.GetString("is_enable_store") != "y")
                continue;

            // A row without a cooldown slot is always shown. num only advances for shown rows, so
            // a skipped row does not leave a gap in the cells.
            if (qr_Gacha_Table.GetInteger("free_cooldown_slot") == 0)
            {
                m_GachaList.transform.GetChild(num).gameObject.name = qr_Gacha_Table.GetInteger("random_table_group_id").ToString();
                SettingGachaInfo(m_GachaList.transform.GetChild(num).gameObject, qr_Gacha_Table, image);
                SettingBtn(m_GachaList.transform.GetChild(num).gameObject, qr_Gacha_Table);
                num++;
            }
            else
            {
                for (int j = 0; j < data.Count; j++)
                {
                    if (qr_Gacha_Table.GetInteger("free_cooldown_slot") == data[j].SlotId)
                    {
                        m_GachaList.transform.GetChild(num).gameObject.name = qr_Gacha_Table.GetInteger("random_table_group_id").ToString();
                        // Only one cooldown cell per rebuild gets its time pushed while
                        // m_TimeSetting is false. The free-draw response clears it again for the
                        // next rebuild.
                        if (!m_TimeSetting)
                        {
                            m_TimeSetting = true;
                            SettiingTime(m_GachaList.transform.GetChild(num).gameObject, data[j].CoolDownLeftTime);
                        }
                        SettingGachaInfo(m_GachaList.transform.GetChild(num).gameObject, qr_Gacha_Table, image);
                        SettingBtn(m_GachaList.transform.GetChild(num).gameObject, qr_Gacha_Table);
                        num++;
                        // Each timer gets a random tag and waits the remaining seconds, rounded
                        // down, before turning the free badge on. The badge is cleared right away
                        // for the wait.
                        string tag = string.Format("Gacha_{0}", UnityEngine.Random.Range(0, 999999999));
                        int sec = (int)data[j].CoolDownLeftTime.TotalSeconds;
                        NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, false);
                        ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait(tag, sec, delegate { NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, true); });
                    }
                }
            }
        }
        qr_Gacha_Table.Release();
    }

    /// <summary>
    /// Shows the view with every overlay hidden, namely the tooltip, the info window, both result
    /// panels and all three reveals, and then restarts the list cells. The fields used here are set
    /// by Init, so it must have run first.
    /// </summary>
    public override void Show(params object[] arg_Params)
    {
        base.Show(arg_Params);

        m_Prefab = true;
        gameObject.SetActive(true);

        m_MandTooltip.SetActive(false);
        m_GachaInfo.SetActive(false);
        m_GachaDo.SetActive(false);
        m_GachaResult.SetActive(false);
        m_Direction_Normal.transform.parent.gameObject.SetActive(false);
        m_Direction_Premium.transform.parent.gameObject.SetActive(false);
        m_Direction_Five.transform.parent.gameObject.SetActive(false);
        GachaListActive();
    }

    /// <summary>
    /// Refreshes the quest and talk managers before the base hide. It then clears m_Loop and stops
    /// any running reveal, so the next open starts without an animation.
    /// </summary>
    public override void Hide()
    {
        model_NormalQuest.RefreshQuest(true);
        MandTalkManager.Refresh();

        base.Hide();

        m_Loop = false;
        CloseDirection();
    }

}
