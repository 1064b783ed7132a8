/*
 * Runs a monthly daily-reward calendar: slots laid out from the local DailyRewardEvent table,
 * claimed days checked, a Today marker, a marker at the next milestone (every 8th day) and a
 * progress bar. m_Month, m_Day and m_LeftTime must be set before Initialize, which caches UI
 * objects and fixes the claim deadline, and before SetDays, which lays out slots and calls
 * SetTargetWeek. Open decides from the clock whether a claim is due; OnClick_Daily or Hide then
 * sends it, and response_DailyResponse applies the answer, checks the slot and shows the reward.
 * curDay and m_MonthCount are shared by layout, milestone and progress code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SyleRen.Network;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK;
using VELROVIK.ShareDataFormat;
public class rootview_Daily : View
{
    AssetResourcePool m_ResourcePool;

    /// <summary>
    /// Parent of the day slots; child i is day i + 1, and lookups by name use Day_ with the same
    /// zero-based index.
    /// </summary>
    GameObject m_Daily31;
    /// <summary>
    /// Marker placed 130 units right of the milestone slot, with a label counting days to it.
    /// </summary>
    GameObject m_TargetWeek;
    GameObject m_DailyCount;
    /// <summary>
    /// Moved onto the next unclaimed slot by SetDays and shown only while a claim is due.
    /// </summary>
    GameObject m_Today;

    UILabel m_Help;

    [HideInInspector]
    public int m_MonthCount;

    [HideInInspector]
    public int m_Month;

    [HideInInspector]
    public int m_Day;

    /// <summary>
    /// Time left until the next claim; read by Initialize and replaced by each successful response.
    /// </summary>
    [HideInInspector]
    public TimeSpan m_LeftTime;

    [HideInInspector]
    public int m_NextMonth;

    [HideInInspector]
    public int m_NextDay;

    /// <summary>
    /// Set by Open when the deadline has passed; Hide and OnClick_Daily clear it as they send the
    /// claim, so one Open sends at most one claim.
    /// </summary>
    [HideInInspector]
    public bool m_Touched;

    /// <summary>
    /// cTime is what remains until aTime, the moment the next claim becomes due (the clock plus
    /// m_LeftTime when it was set).
    /// </summary>
    TimeSpan cTime;

    DateTime aTime;

    cam_Main m_MainCamera;

    List<RewardNormalTypeResultUnit> m_RewardList = new List<RewardNormalTypeResultUnit>();

    /// <summary>
    /// curDay counts the claimed slots, so it is also the zero-based index of the next one;
    /// targetWeekDay is the distance from it to the next milestone.
    /// </summary>
    int curDay;
    int targetWeekDay;

    /// <summary>
    /// Set once the reward or the empty-reward notice is shown or acknowledged; Hide then
    /// re-enables the main camera's objects.
    /// </summary>
    bool m_First;
    /// <summary>
    /// Fixes the deadline from the current clock, so m_LeftTime must already hold the server's
    /// value; Open compares against it later.
    /// </summary>
    public void Initialize()
    {
        m_MainCamera = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[] { "cam_Main" }).GetComponent<cam_Main>(); 
        m_ResourcePool = Undisposables.m_ResourcePool;

        m_Daily31 = ObjectFinder.Seek(gameObject, new string[] { "Root", "Daily31" });
        m_TargetWeek = ObjectFinder.Seek(gameObject, new string[] { "Root", "TargetWeek" });
        m_DailyCount = ObjectFinder.Seek(gameObject, new string[] { "Root", "pb_daily_count" });
        m_Today = ObjectFinder.Seek(gameObject, new string[] { "Root", "Today" });

        m_Help = ObjectFinder.Seek(gameObject, new string[] { "Root", "txt_help" }).GetComponent<UILabel>();

        aTime = System.DateTime.Now.Add(m_LeftTime);

        DateTime checkTime = System.DateTime.Now;

        cTime = aTime - checkTime;
    }

    public void Open()
    {
        ObjectFinder.Seek(gameObject, new string[] { "Root" }).SetActive(true);
        DateTime checkTime = System.DateTime.Now;

        cTime = aTime - checkTime;

        // A deadline at or before now makes the claim due, e.g. m_LeftTime of zero at Initialize
        // shows the Today marker on every Open.
        if (cTime.TotalSeconds <= 0)
        {
            m_Touched = true;
            m_Today.SetActive(true);
            Show();
        }
        else
        {
            m_Touched = false;
            m_Today.SetActive(false);
            Show();
        }
    }

    void response_DailyResponse(BinaryPacket<DailyRewardEventGetItemResponse> packet)
    {
        // 0 is the success path; any other value is only logged under its Result name.
        if (packet.Data.ResultNumber == 0)
        {
            // Each request carries the stored serial, so the reply's serial is kept for the next
            // request.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            m_Month = packet.Data.DailyRewardMonth;
            m_Day = packet.Data.DailyRewardDay;
            m_LeftTime = packet.Data.DailyRewardNextTime;

            aTime = System.DateTime.Now.Add(m_LeftTime);

            DateTime checkTime = System.DateTime.Now;

            cTime = aTime - checkTime;
            m_RewardList = packet.Data.RewardUnitList;

            m_Today.SetActive(false);

            // curDay still holds the value from SetDays, so the slot just claimed is checked here
            // before curDay moves to the server's day below.
            GameObject dailyslot = ObjectFinder.Seek(m_Daily31, new string[] { string.Format("Day_{0}", curDay) });

            ObjectFinder.Seek(dailyslot, new string[] {"Check" }).SetActive(true);
            ObjectFinder.Seek(dailyslot, new string[] { "Day" }).SetActive(false);

            // With the milestone reached (targetWeekDay 0) the label shows 7; otherwise one day
            // fewer, e.g. 3 becomes 2.
            if (targetWeekDay == 0)
            {
                ObjectFinder.Seek(m_TargetWeek, new string[] { "txt_day" }).GetComponent<UILabel>().text = string.Format("{0}일", targetWeekDay + 8 - 1);
            }
            else
            {
                ObjectFinder.Seek(m_TargetWeek, new string[] { "txt_day" }).GetComponent<UILabel>().text = string.Format("{0}일", targetWeekDay - 1);
            }

            // Counts the day just claimed, e.g. curDay 4 shows 5.
            SetProgress(curDay+1);

            // Background of the claimed slot: curDay 8 or 16 gives rect_07_00, curDay 0 or 5 gives
            // rect_03_01.
            if (curDay % 8 != 0)
            {
                ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_03_01";
            }
            else if (curDay == 0)
            {
                ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_03_01";
            }
            else
            {
                ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_07_00";
            }

            curDay = m_Day;

            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("10_FXS_item_candy");

            // Only the first unit is read, so the list needs at least one entry; type NONE shows a
            // notice instead of granting items.
            if (packet.Data.RewardUnitList[0].AcquireRewardSlot.RewardType == RewardTypes.NONE)
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(6015));

                m_First = true;
            }
            else
            {
                ObjectFinder.Seek(gameObject, new string[] { "Root" }).SetActive(false);

                // Every unit is added to the inventory, but the reward box and its text show only
                // the first.
                for (int i = 0; i < packet.Data.RewardUnitList.Count; i++)
                {
                    InventoryManager.AddItem(packet.Data.RewardUnitList[i].AcquireRewardSlot);
                    Debug.Log(string.Format("{0} {1} {2}", packet.Data.RewardUnitList[i].AcquireRewardSlot.RewardType, packet.Data.RewardUnitList[i].AcquireRewardSlot.ItemId, packet.Data.RewardUnitList[i].AcquireRewardSlot.ItemCount));
                }

                mbox_Reward tmpBox = MessageBoxManager.ShowRewardBox();
                tmpBox.SetReward(m_RewardList[0].AcquireRewardSlot.RewardType, m_RewardList[0].AcquireRewardSlot.ItemId, m_RewardList[0].AcquireRewardSlot.ItemCount);
                tmpBox.SetTitle(string.Empty, string.Empty, false);
                tmpBox.SetContents(TextConvertor.Load(3006),string.Format(TextConvertor.Load(3007), ChangeName(m_RewardList)));
                // The camera and user info are restored only when the player closes the reward
                // box.
                tmpBox.SetDelegate(() =>
                {
                    m_First = true;
                    m_MainCamera.StandActiveObject(true);
                    UserInfoManager.Refresh();
                });
            }

        }
        else
        {
            Debug.Log("result : " + (DailyRewardEventGetItemResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// Returns the name of the first reward only: currency ids 1 and 2 map to fixed texts,
    /// inventory types read the name column of Resources or ConsumableItem by uid, and any other
    /// type or currency id leaves the string empty.
    /// </summary>
    string ChangeName(List<RewardNormalTypeResultUnit> list)
    {
        SQLiteQuery query;
        string tmpName = string.Empty;

        switch (list[0].AcquireRewardSlot.RewardType)
        {
            case RewardTypes.CURRENCY:
                if (list[0].AcquireRewardSlot.ItemId == 1)
                {
                    tmpName = TextConvertor.Load(14);
                }
                else if (list[0].AcquireRewardSlot.ItemId == 2)
                {
                    tmpName = TextConvertor.Load(15);
                }
                break;

            case RewardTypes.RESOURCE_INVENTORY:
                query = LocalDBManager.GetQueryResult(
                    QueryBuilder.Style.SELECT,
                    "Resources",
                    string.Format("uid={0}", list[0].AcquireRewardSlot.ItemId),
                    false,
                    "*");
                query.Step();
                tmpName = query.GetString("name");
                query.Release();
                break;

            // VELROVIK.RewardTypes has no STONE, INGOT, SAPPHIRE, REDRUBY, METAL_BOX, LOG, WOOD, BOX (they are RESOURCE_INVENTORY items); their cases set no name.
            // case RewardTypes.STONE:
            //     break;
            // case RewardTypes.INGOT:
            //     break;
            // case RewardTypes.SAPPHIRE:
            //     break;
            // case RewardTypes.REDRUBY:
            //     break;
            // case RewardTypes.METAL_BOX:
            //     break;
            // case RewardTypes.LOG:
            //     break;
            // case RewardTypes.WOOD:
            //     break;
            // case RewardTypes.BOX:
            //     break;
            case RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                query = LocalDBManager.GetQueryResult(
                   QueryBuilder.Style.SELECT,
                   "ConsumableItem",
                   string.Format("uid={0}", list[0].AcquireRewardSlot.ItemId),
                   false,
                   "*");
                query.Step();
                tmpName = query.GetString("name");
                query.Release();
                break;
            // Gacha tickets are looked up in the ConsumableItem table as well.
            case RewardTypes.HOUSE_GACHA_TICKET:
                query = LocalDBManager.GetQueryResult(
                   QueryBuilder.Style.SELECT,
                   "ConsumableItem",
                   string.Format("uid={0}", list[0].AcquireRewardSlot.ItemId),
                   false,
                   "*");
                query.Step();
                tmpName = query.GetString("name");
                query.Release();
                break;
        }

        return tmpName;
    }

    /// <summary>
    /// The icon comes from the first slot's storage type and id; further slots of a day's reward
    /// get no icon.
    /// </summary>
    void ChangeImg(List<UserStorageSlot> list, GameObject obj)
    {
        UISprite _sprite = obj.GetComponent<UISprite>();
        m_ResourcePool.SetSprite(_sprite, list[0].StorageType, list[0].Id);
    }

    /// <summary>
    /// Finds the next milestone day, a multiple of 8, capped at m_MonthCount. With 31 days: curDay
    /// 5 gives 8, 10 gives 16, 15 gives 24 because 16 is curDay + 1, 16 gives 16, and 26 gives 31.
    /// The early test and the skip read the curDay field, not the parameter; callers pass the
    /// field, so both agree.
    /// </summary>
    int CalculateNearWeek(int curday)
    {
        int defNum = 0;
        // At month end the result equals curday, which makes targetWeekDay 0 in SetTargetWeek.
        if (curday == m_MonthCount)
        {
            defNum = curday;
        }
        else
        {
            for (int i = curday; i < m_MonthCount; i++)
            {
                if (curDay <= 7)
                {
                    defNum = 8;
                    break;
                }
                else if (i % 8 == 0)
                {
                    if (i == curDay + 1)
                    {
                        defNum = i + 8;
                        break;
                    }
                    else
                    {
                        
                        defNum = i;
                        break;
                    }
                }
                else
                {
                    // No multiple of 8 yet: keep the month length as the fallback and keep
                    // scanning.
                    defNum = m_MonthCount;
                    continue;
                }
            }
        }
        if (defNum >= m_MonthCount)
        {
            defNum = m_MonthCount;
        }
        return defNum;
    }
    /// <summary>
    /// Lays out the month from the DailyRewardEvent rows for m_Month. With first set, curDay is
    /// m_Day - 1 so today's slot stays unclaimed: m_Day 5 checks slots 0 to 3 and puts the Today
    /// marker on slot 4. Ends by placing the milestone marker and progress.
    /// </summary>
    public void SetDays(bool first = false)
    {
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DailyRewardEvent", string.Format("reward_month={0}", m_Month), false, "count(reward_month) count");
        query.Step();

        // Number of days in the month, e.g. 31; slots past it are hidden.
        m_MonthCount = query.GetInteger("count");

        curDay = m_Day;

        if (first)
        {
            curDay = curDay - 1;
        }
        
        for (int i = 0; i < m_Daily31.transform.childCount; ++i)
        {
            if (i < m_MonthCount)
            {
                if (!m_Daily31.transform.GetChild(i).gameObject.activeSelf)
                {
                    m_Daily31.transform.GetChild(i).gameObject.SetActive(true);
                }
                // Each day's reward string is parsed into storage slots; index 0 supplies the icon
                // and count, so every day needs at least one.
                query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DailyRewardEvent", string.Format("reward_month={0} and reward_day={1}", m_Month, (i + 1)), false, "*");
                query.Step();
                List<UserStorageSlot> list = InventoryManager.GetUserStorageSlotList(query.GetString("reward_item"));
                query.Release();
                if (i < curDay)
                {
                    GameObject dailyslot = m_Daily31.transform.GetChild(i).gameObject;
                    ChangeImg(list, ObjectFinder.Seek(dailyslot, new string[] { "Product" }));
                    ObjectFinder.Seek(dailyslot, new string[] { "Check" }).SetActive(true);
                    ObjectFinder.Seek(dailyslot, new string[] { "Count" }).GetComponent<UILabel>().text = list[0].Count.ToString();
                    // Claimed milestones (every 8th day) and the last day use rect_07_00, other
                    // claimed days rect_03_01.
                    if ((i + 1) % 8 == 0)
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_07_00";
                    }
                    else if (i == m_MonthCount - 1)
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_07_00";
                    }
                    else
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_03_01";
                    }
                }
                else
                {
                    GameObject dailyslot = m_Daily31.transform.GetChild(i).gameObject;
                    ChangeImg(list, ObjectFinder.Seek(dailyslot, new string[] { "Product" }));
                    ObjectFinder.Seek(dailyslot, new string[] { "Day" }).SetActive(true);
                    ObjectFinder.Seek(dailyslot, new string[] { "Check" }).SetActive(false);
                    ObjectFinder.Seek(dailyslot, new string[] { "Count" }).GetComponent<UILabel>().text = list[0].Count.ToString();
                    ObjectFinder.Seek(dailyslot, new string[] { "Day" }).GetComponent<UILabel>().text = string.Format("{0}th", i+1);

                    // Only the first unclaimed slot receives the Today marker.
                    if (i == curDay)
                    {
                        m_Today.transform.localPosition = m_Daily31.transform.GetChild(i).localPosition;
                    }

                    // Unclaimed milestones and the last day use rect_07_01, other unclaimed days
                    // rect_03_03.
                    if ((i + 1) % 8 == 0)
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_07_01";
                    }
                    else if (i == m_MonthCount - 1)
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_07_01";
                    }
                    else
                    {
                        ObjectFinder.Seek(dailyslot, new string[] { "bg" }).GetComponent<UISprite>().spriteName = "rect_03_03";
                    }
                }
            }
            else
            {
                m_Daily31.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        SetTargetWeek();
    }

    /// <summary>
    /// Places the milestone marker 130 units right of the milestone slot and labels it with the
    /// days left; the marker is hidden once curDay reaches the month length.
    /// </summary>
    public void SetTargetWeek()
    {
        int nearWeek = CalculateNearWeek(curDay);
        SetProgress(curDay);
        if (curDay < m_MonthCount)
        {
            if (!m_TargetWeek.activeSelf)
            {
                m_TargetWeek.SetActive(true);
            }
        }
        else
        {
            m_TargetWeek.SetActive(false);
        }
        // E.g. curDay 10 with 31 days: nearWeek 16, label 6th, marker beside Day_15.
        targetWeekDay = nearWeek - curDay;
        // curDay sits on a milestone, so aim at the next one, labelled 8th: curDay 16 points at
        // Day_23. From curDay 24 on it points at the last day and labels the days left, 7th for 31
        // days.
        if (targetWeekDay == 0 && nearWeek != m_MonthCount)
        {
            GameObject targetDailyslot = ObjectFinder.Seek(m_Daily31, new string[] { string.Format("Day_{0}", nearWeek + 8 - 1) });
            if (curDay >= 24)
            {
                ObjectFinder.Seek(m_TargetWeek, new string[] { "txt_day" }).GetComponent<UILabel>().text = string.Format("{0}th", (m_MonthCount - curDay));
                targetDailyslot = ObjectFinder.Seek(m_Daily31, new string[] { string.Format("Day_{0}", m_MonthCount - 1) });
            }
            else
            {
                ObjectFinder.Seek(m_TargetWeek, new string[] { "txt_day" }).GetComponent<UILabel>().text = string.Format("{0}th", targetWeekDay + 8);
            }
            Vector3 tmp1 = new Vector3(targetDailyslot.transform.localPosition.x + 130, targetDailyslot.transform.localPosition.y, targetDailyslot.transform.localPosition.z);
            
            m_TargetWeek.transform.localPosition = tmp1;
        }
        else
        {
            GameObject targetDailyslot1 = ObjectFinder.Seek(m_Daily31, new string[] { string.Format("Day_{0}", nearWeek - 1) });
            Vector3 tmp = new Vector3(targetDailyslot1.transform.localPosition.x + 130, targetDailyslot1.transform.localPosition.y , targetDailyslot1.transform.localPosition.z);
            m_TargetWeek.transform.localPosition = tmp;

            ObjectFinder.Seek(m_TargetWeek, new string[] { "txt_day" }).GetComponent<UILabel>().text = string.Format("{0}th", targetWeekDay);
        }
    }

    /// <summary>
    /// The step is 1 / m_MonthCount rounded to three places, then multiplied, e.g. 31 days and day
    /// 10 give 0.032 × 10 = 0.32.
    /// </summary>
    public void SetProgress(int day)
    {
        ObjectFinder.Seek(m_DailyCount, new string[] { "txt_count" }).GetComponent<UILabel>().text = string.Format("{0} / {1}", day, m_MonthCount);
        m_DailyCount.GetComponent<UIProgressBar>().value = (float)Math.Round((1f / m_MonthCount), 3) * day;
    }

    public override void Show(params object[] arg_Params)
    {
        base.Show(arg_Params);
        m_Prefab = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing while a claim is due sends it just as OnClick_Daily does, so closing does not skip a
    /// due claim.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_MainCollider" }).SetActive(false);

        if (m_Touched)
        {
            m_Touched = false;
            // The request carries month, day and that day's reward slots from DailyRewardEvent;
            // response_DailyResponse handles the reply.
            DailyRewardEventGetItemRequest packet = new DailyRewardEventGetItemRequest();
            packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            packet.DailyRewardDay = m_Day;
            packet.DailyRewardMonth = m_Month;

            SQLiteQuery query;
            query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DailyRewardEvent", string.Format("reward_month={0} and reward_day={1}", m_Month, m_Day), false, "*");
            query.Step();

            List<UserStorageSlot> tmpList = InventoryManager.GetUserStorageSlotList(query.GetString("reward_item"));

            packet.AcquireRewardStorageSlotList = tmpList;

            query.Release();

            Undisposables.m_NetworkManager.Send<DailyRewardEventGetItemRequest, DailyRewardEventGetItemResponse>(packet, response_DailyResponse);
        }
        else if (m_First)
        {
            Debug.Log("daily 222222222222");
            m_MainCamera.StandActiveObject(true);
        }
    }

    /// <summary>
    /// A tap while a claim is due sends it and keeps the view open for the reply; a tap with
    /// nothing due closes the view.
    /// </summary>
    public void OnClick_Daily()
    {
        if (m_Touched)
        {
            m_Touched = false;
            DailyRewardEventGetItemRequest packet = new DailyRewardEventGetItemRequest();
            packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            packet.DailyRewardDay = m_Day;
            packet.DailyRewardMonth = m_Month;

            SQLiteQuery query;
            query = LocalDBManager.GetQueryResult
            (QueryBuilder.Style.SELECT, "DailyRewardEvent",
                string.Format("reward_month={0} and reward_day={1}", m_Month, m_Day), false, "*");
            query.Step();

            List<UserStorageSlot> tmpList = InventoryManager.GetUserStorageSlotList(query.GetString("reward_item"));

            packet.AcquireRewardStorageSlotList = tmpList;

            query.Release();

            Undisposables.m_NetworkManager.Send<DailyRewardEventGetItemRequest, DailyRewardEventGetItemResponse>(packet, response_DailyResponse);
        }
        else
        {
            Hide();
        }
    }
}
