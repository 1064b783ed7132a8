/*
 * Keeps the town hall's level, skin level, upgrade flag and timers in static fields shared by all
 * callers, and looks up per-level data (price, currency, build time, coin time, animation, unlock
 * conditions) in the local SQLite "TownHall" table. An upgrade ends either through the timer armed
 * by prop_UpgradeLeftTime, which shows a complete button or completes from the open window, or
 * through UpgradeWithCash. Either way a request goes to the server, and on success the response
 * handler updates level, coin timer, currency, map size, windows, quests and talk.
 * CheckUpgradeCondition then re-evaluates the next level. prop_IsUpgrading must already be true
 * when prop_UpgradeLeftTime is set, or the setter does nothing.
 */
using Spine.Unity;
using System;
using VELROVIK;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.ClientServer;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using UnityEngine;
using VELROVIK.ShareDataFormat;

//! 타운홀을 관리하는 매니저
public class TownHallManager
{
    /// <summary>
    /// Starts at -1; LoadTownHall substitutes m_Level only when this is exactly 0, so any other
    /// value, -1 included, is used directly as the lookup level.
    /// </summary>
    static int m_SkinLevel = -1;

    private static int m_Level = 0;
    private static string m_Name;
    private static int m_Worker_Count = 0;
    private static DateTime m_MakeCoinEndTime;
    private static DateTime m_UpgradeEndTime;
    private static bool m_IsUpgrading = false;

    //! 현재 업그레이드중 여부 프로퍼티
    public static bool prop_IsUpgrading
    {
        get
        {
            return m_IsUpgrading;
        }
        set
        {
            m_IsUpgrading = value;
        }
    }

    //! 타운홀레벨 프로퍼티
    public static int prop_Level
    {
        get
        {
            return m_Level;
        }
        set
        {
            m_Level = value;
        }
    }

    //! 동전만들기 남은시간 프로퍼티
    public static int prop_MakeCoinLeftTime
    {
        /* 서버에서 받은 남은시간을 동전만들기 끝나는 시간을 설정한다. */
        set
        {
            /* 서버에서 받은 남은시간을 현재 시간에 더해서 동전만들기면 끝나는 시간을 설정한다. */
            m_MakeCoinEndTime = DateTime.Now.AddSeconds(value);

        }
    }

    //! 동전만들기 끝나는 시간 프로퍼티
    public static DateTime prop_MakeCoinEndTime
    {
        // Absolute local end time written by the prop_MakeCoinLeftTime setter; it is
        // default(DateTime) until that setter has run.
        get
        {
            return m_MakeCoinEndTime;
        }
    }

    //! 타운홀 스킨레벨 프로퍼티
    public static int prop_SkinLevel
    {
        get
        {
            return m_SkinLevel;
        }
        set
        {
            m_SkinLevel = value;
        }
    }

    /// <summary>
    /// Write-only; the incoming seconds become an absolute end time. Negative values, or any value
    /// while prop_IsUpgrading is false, are ignored.
    /// </summary>
    public static int prop_UpgradeLeftTime
    {
        set {
            /* 남은 시간이 0보다 크고 타운홀이 업그레이드중이면 타운홀 업그레이드 완료시간을 지정하고 업그레이드 완료 타이머를 돌린다. */
            if (value > 0 && prop_IsUpgrading) {
                m_UpgradeEndTime = DateTime.Now.AddSeconds(value);

                // Recomputed from the stored end time and rounded, e.g. value 30 yields about
                // 29.999 seconds, which rounds to 30.
                int sec = Mathf.RoundToInt((float)(m_UpgradeEndTime - DateTime.Now).TotalSeconds);
                // The wait is keyed "OnComplete_Upgrade"; the callback looks up the TownHall
                // object only when it fires.
                ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("OnComplete_Upgrade", sec, () => {
                    GameObject obj = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");

                    /* 타운홀 창이 이미 열려있는 경우 */
                    if (RootviewDictionary.TownHall != null && RootviewDictionary.TownHall.gameObject.activeSelf) {

                        obj.GetComponent<Townhall>().Onclick_UpgradeCompelte();
                    }
                    /* 창이 닫혀있을 경우 */
                    else {
                        ShowBuildCompleteBtn();
                    }
                });
            /* 남은 시간이 0이고 업그레이드중이면 끝나는 시간을 현재 시간으로 설정하고 완료버튼을 보여준다. */
            } else if (value == 0 && prop_IsUpgrading) {
                // Setting the end time to now makes prop_UpgradeEndTime read as already reached,
                // and the button appears at once without any timer.
                m_UpgradeEndTime = DateTime.Now;
                ShowBuildCompleteBtn();
            }
        }
    }

    //! 끝나는 시간 프로퍼티
    public static DateTime prop_UpgradeEndTime
    {
        get
        {
            return m_UpgradeEndTime;
        }
    }

    //! 타운홀 업그레이드 가격을 얻어온다.
    public static int GetPriceToUpgrade()
    {
        int price = 0;
        // Upgrade data lives in the row of the next level, e.g. at level 3 this reads lv=4; only
        // the first stepped row is used.
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", m_Level + 1), false, "price");

        q.Step();
        price = q.GetInteger("price");
        q.Release();

        return price;
    }

    //! 타운홀 업그레이드를 할 코인종류를 얻어온다
    public static CostType GetCostTypeToUpgrade()
    {
        string type = null;
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", m_Level + 1), false, "type_price");

        q.Step();
        type = q.GetString("type_price");
        q.Release();

        // Any string other than exactly "cash" (case-sensitive) is treated as COIN.
        return type.Equals("cash") ? CostType.CASH : CostType.COIN;
    }

    //! 타운홀 업그레이드할때 걸리는 시간을 얻어온다.
    public static int GetTimeToUpgrade()
    {
        int time = 0;
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", m_Level + 1), false, "buildtime");

        q.Step();
        // buildtime is stored as text and converted to seconds by TimeToString.StringToSec.
        time = TimeToString.StringToSec(q.GetString("buildtime"));
        q.Release();

        return time;
    }

    //! 동전을 만드는데 걸리는 시간을 얻어온다
    public static int GetTimeToCoin()
    {
        int time = 0;
        // Unlike the upgrade getters, this reads the current level's row, since coin making runs
        // at the level already reached.
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", m_Level), false, "make_coin_time");

        q.Step();
        time = TimeToString.StringToSec(q.GetString("make_coin_time"));
        q.Release();

        return time;
    }

    //! 타운홀의 스킨을 세팅한다.
    public static void SetSkin(int index)
    {
    }

    //! 타운홀 업그레이드의 결과를 기다린다.
    public static void OnComplete_Upgrade()
    {
        // The request carries only the current transaction serial.
        TownHallUpgradeCompleteRequest req = default(TownHallUpgradeCompleteRequest);

        req.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

        /* 타운홀 업그레이드 완료 패킷을 보낸다. */
        Undisposables.m_NetworkManager.Send<TownHallUpgradeCompleteRequest, TownHallUpgradeCompleteResponse>(req, response_TownHallUpgradeCompleteResponse);

        Debug.Log("* TownHallUpgradeCompleteRequest sent *");
    }

    /// <summary>
    /// On success it applies server state in a fixed order; on any non-zero result it only logs,
    /// leaving level and upgrade flag unchanged.
    /// </summary>
    public static void response_TownHallUpgradeCompleteResponse(BinaryPacket<TownHallUpgradeCompleteResponse> packet)
    {
        Debug.Log("* TownHallUpgradeCompleteResponse : " + (TownHallUpgradeCompleteResponse.Result)packet.Data.ResultNumber);
        if (packet.Data.ResultNumber == 0)
        {
            // The serial from the response replaces the stored one so the next request uses it.
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            var response = packet.Data;

            prop_MakeCoinLeftTime = (int)response.NextMakeCoinLeftTime.TotalSeconds;
            // Level and flag are updated before CheckNewSkin, which queries from m_Level - 1, and
            // before CheckUpgradeCondition, which returns early while upgrading.
            prop_Level = packet.Data.TownHallLevel;
            prop_IsUpgrading = false;
            
            CheckNewSkin();

            RefreshMap(packet.Data.ChangedMapSize.Width, packet.Data.ChangedMapSize.Height);

            if (RootviewDictionary.TownHall != null)
            {
                RootviewDictionary.TownHall.Refresh();
            }

            // When the box closes, the level-up effect plays at the town hall's center and its
            // complete button is hidden.
            MessageBoxManager.ShowTownHallUpgradeBox(prop_Level, new mbox_TownHallUpgradeComplete.OnEndDelegate(() =>
            {
                GameObject obj = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");

                VFXManager.PlayFXWorld(VFXType.TOWNHALL_LEVELUP, obj.transform.TransformPoint(obj.GetComponent<House>().GetCenter()));
                obj.GetComponent<Townhall>().ShowBuildCompleteBtn(false);
            }));
            LevelupContentsManager.TownhallLevelup(prop_Level);
            model_NormalQuest.RefreshQuest(true);
            MandTalkManager.Refresh();
            // Now checks the row for the new level + 1.
            CheckUpgradeCondition();
        }
        else
        {
            Debug.Log("TownHallUpgradeCompleteResponse " + (TownHallUpgradeCompleteResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// Sends the client's current cash, coin and level together with the chosen cost; any arg_Type
    /// other than CASH is sent as COIN.
    /// </summary>
    public static void UpgradeWithCash(CostType arg_Type, int arg_Amount)
    {
        TownHallUpgradeCompleteWithCashRequest req = default(TownHallUpgradeCompleteWithCashRequest);

        req.TransactionSerial              = Undisposables.m_NetworkManager.prop_TransactionSerial;
        req.CurrentCash                    = UserInfoManager.prop_Cash;
        req.CurrentCoin                    = UserInfoManager.prop_Coin;
        req.CurrentTownHallLevel = prop_Level;
        req.UseCost = new UserCost(arg_Type == CostType.CASH ? CostTypes.CASH : CostTypes.COIN, arg_Amount);

        /* 타운홀 업그레이드 완료(with Cash) 패킷을 보낸다. */
        Undisposables.m_NetworkManager.Send<TownHallUpgradeCompleteWithCashRequest, TownHallUpgradeCompleteWithCashResponse>(req, response_TownHallUpgradeCompleteWithCashResponse);

        Debug.Log("* TownHallUpgradeCompleteWithCashRequest sent *");
    }

    public static void response_TownHallUpgradeCompleteWithCashResponse(BinaryPacket<TownHallUpgradeCompleteWithCashResponse> packet)
    {
        Debug.Log("* TownHallUpgradeCompleteWithCashResponse : " + (TownHallUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            var response = packet.Data;

            prop_MakeCoinLeftTime = (int)response.NextMakeCoinLeftTime.TotalSeconds;
            prop_Level            = packet.Data.TownHallLevel;
            prop_IsUpgrading      = false;

            /* 새 스킨이 생겼는지 검사한다. */
            CheckNewSkin();

            /* 캐시와 코인은 변경된값으로 갱신 */
            bool isChangedCash = packet.Data.ChangedCurrency.CostType == CostTypes.CASH;
            // Only the one currency named in ChangedCurrency is overwritten, and Cost is assigned
            // as the new balance rather than added.
            bool isChangedCoin = packet.Data.ChangedCurrency.CostType == CostTypes.COIN;

            if (isChangedCash)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if (isChangedCoin)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;

            UserInfoManager.Refresh();

            /* 맵 세팅 */
            RefreshMap(packet.Data.ChangedMapSize.Width, packet.Data.ChangedMapSize.Height);

            if (RootviewDictionary.TownHall != null)
            {
                RootviewDictionary.TownHall.Refresh();
            }

            MessageBoxManager.ShowTownHallUpgradeBox(prop_Level, new mbox_TownHallUpgradeComplete.OnEndDelegate(() =>
            {
                GameObject obj = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");

                VFXManager.PlayFXWorld(VFXType.TOWNHALL_LEVELUP, obj.transform.TransformPoint(obj.GetComponent<House>().GetCenter()));
                obj.GetComponent<Townhall>().ShowBuildCompleteBtn(false);
            }));
            LevelupContentsManager.TownhallLevelup(prop_Level);
            model_NormalQuest.RefreshQuest(true);
            MandTalkManager.Refresh();
            
            CheckUpgradeCondition();
        }
        else
        {
            Debug.Log("TownHallUpgradeCompleteWithCashResponse " + (TownHallUpgradeCompleteWithCashResponse.Result)packet.Data.ResultNumber);
        }
    }

    //! 타운홀 업그레이드할 수 있는지 검사
    public static void CheckUpgradeCondition()
    {
        // No row for the next level leaves the icon off.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", prop_Level + 1), false, "*");
        if (query.Step())
        {
            //! 언락 레벨검사
            if (!ConditionChecker.Check(query.GetString("upgrade_condition")) || m_IsUpgrading)
            {
                NewManager.SetNewIcon(NewManager.Type.TOWNHALL, false);
                return;
            }

            //! 생태력검사
            for (int i = 0; i < 4; i++)
            {
                int ecoType   = query.GetInteger(String.Format("upgrade_eco_type{0}", i + 1));
                int ecoPoint  = query.GetInteger(String.Format("upgrade_eco_point{0}", i + 1));

                if (ecoType > 0)
                {
                    if (EcoPointManager.GetEcoPointByUid(ecoType).m_Amount < ecoPoint) 
                    {
                        NewManager.SetNewIcon(NewManager.Type.TOWNHALL, false);
                        return;
                    }
                }
            }

            // Reached only when every used slot is met.
            NewManager.SetNewIcon(NewManager.Type.TOWNHALL, true);
            // In edit mode the complete button is also hidden.
            if (SystemStatus.IsEditMode())
            {
                GameObject TownHallObj = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");
                TownHallObj.GetComponent<Townhall>().ShowBuildCompleteBtn(false);
            }
        }
        else
        {
            NewManager.SetNewIcon(NewManager.Type.TOWNHALL, false);
        }
        query.Release();
    }

    //! 맵을 재설정
    public static void RefreshMap(int arg_Width, int arg_Height)
    {
        // Reactivates the "Map" object with the size the server sent.
        GameObject.Find("Map").GetComponent<Map>().Active(arg_Width, arg_Height);
    }
    public static void LoadTownHall()
    {
        Debug.Log("LoadTownHall " + m_SkinLevel);
        SkeletonAnimation aniClip = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall", "AniClip").GetComponent<SkeletonAnimation>();
        string skinName = null;
        // Skin level 0 means use the town hall level, e.g. level 4 with skin 0 reads lv=4, while
        // skin 2 reads lv=2.
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", m_SkinLevel == 0 ? m_Level : m_SkinLevel), false, "ani");

        q.Step();
        skinName = q.GetString("ani");
        q.Release();

        // The "ani" column holds the Spine animation name applied to AniClip.
        aniClip.AnimationName = skinName;
    }
    //! Gardners 가 건축중일때 위치 이동될 곳.
    static Vector2 GetPreferredGardenersPosition()
    {
        return new Vector2(138f, -14f);
    }

    //! 업그레이드 완료버튼을 보여준다.
    static void ShowBuildCompleteBtn()
    {
        ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall").GetComponent<Townhall>().ShowBuildCompleteBtn(true);
    }

    static void CheckNewSkin()
    {
        string lastImageName = null;
        // Compares the "ani" of the first two rows the query returns; e.g. after reaching level 5
        // it reads rows from lv 4 on, and a differing name sets the "townhall_new_skin" flag to 1.
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv>={0}", m_Level - 1), false, "ani");

        if (q.Step())
        {
            lastImageName = q.GetString("ani");
            if (q.Step() && !lastImageName.Equals(q.GetString("ani")))
                PlayerPrefs.SetInt("townhall_new_skin", 1);
            q.Release();
        }
    }
}
