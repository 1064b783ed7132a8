/*
 * Runs a city building whose merchant walks in and out on a schedule the server sets, and whose
 * house level and upgrade state decide what a tap does. Initialize caches the merchant and its two
 * route points, then starts a coroutine that polls the server with a coming-check request at a
 * fixed interval. The coming-check response sets the open flag and the arrival timer. The first
 * time, it either fetches the quest list or tells the Executor to continue. Timer callbacks
 * MerchantCome and MerchantLeave move the merchant and flip the open state. Each request carries
 * the network manager's transaction serial, and each successful response writes the returned
 * serial back.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using System;
using System.Collections;
using System.Collections.Generic;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using UnityEngine;

public class WanderingMerchant : MonoBehaviour {
    /// <summary>
    /// Child component that Come and Go walk between the two route points.
    /// </summary>
    private Merchant m_Merchant;
    /// <summary>
    /// World positions read once from the Routes children. Arrival walks to the To point and
    /// leaving walks back to the From point.
    /// </summary>
    private Vector3 m_MerchantFromPoint;
    private Vector3 m_MerchantToPoint;

    /// <summary>
    /// ExecuteNext is called on it when the first server exchange finishes, so the caller's
    /// sequence can go on.
    /// </summary>
    private Executor m_Executor;
    /// <summary>
    /// Stays false until the first ExecuteNext, and gates that call in both response handlers.
    /// </summary>
    private bool m_Initialized = false;
    /// <summary>
    /// Set when a tap needs the quest list loaded first. ShowRootview clears it, and a coming-check
    /// response that finds it still set opens the view.
    /// </summary>
    private bool m_OpenRootview = false;
    private int m_Level;
    private bool m_Upgrading;

    private bool m_IsOpen;
    private System.DateTime m_MerchantArriveTime;
    private System.DateTime m_MerchantLeaveTime;
    private System.DateTime m_UpgradeEndTime;
    /// <summary>
    /// Quest ids from the latest quest-list response; it is replaced as a new list each time.
    /// </summary>
    public List<int> m_UidList;
    /// <summary>
    /// Marks the stored quest list as stale. MerchantCome sets it and a quest-list response clears
    /// it. A tap made while it is set fetches the list before the view opens.
    /// </summary>
    bool m_RefreshList = true;

    public bool prop_IsOpen {
        get { return m_IsOpen; }
        set {
            // The flag can never be true at level 0: assigning true there stores false.
            m_IsOpen = m_Level > 0 ? value : false;
        }
    }
    public int prop_Level {
        get { return m_Level; }
        set {
            // Writing through this setter also refreshes the animation clip. The upgrade-complete
            // response writes m_Level directly and sets the clip itself.
            m_Level = value;
            SetAni();
        }
    }
    public bool prop_Upgrading {
        get { return m_Upgrading; }
        set {
            m_Upgrading = value;
        }
    }
    public System.DateTime prop_MerchantLeaveTime {
        get { return m_MerchantLeaveTime; }
        set {
            m_MerchantLeaveTime = value;

            // The remaining time is rounded up to whole seconds, so a leave time 12.3 s ahead
            // becomes a 13 s wait. Any earlier "MerchantLeave" wait is stopped first, so only the
            // newest time fires.
            int second = (int)Mathf.Ceil((float)(m_MerchantLeaveTime - DateTime.Now).TotalSeconds);

            ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("MerchantLeave");
            ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("MerchantLeave", second, () => { MerchantLeave(); });
        }
    }
    public System.DateTime prop_MerchantArriveTime {
        get { return m_MerchantArriveTime; }
        set {
            m_MerchantArriveTime = value;

            // Same scheduling as the leave time, under the "MerchantCome" key; every coming-check
            // poll restarts it.
            int second = (int)Mathf.Ceil((float)(m_MerchantArriveTime - DateTime.Now).TotalSeconds);

            ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("MerchantCome");
            ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("MerchantCome", second, () => { MerchantCome(); });
        }
    }
    public System.DateTime prop_UpgradeEndTime {
        get { return m_UpgradeEndTime; }
        set {
            m_UpgradeEndTime = value;

            // There are three cases. A future end time with an upgrade running waits the rounded
            // seconds (10.6 s gives 11) and then shows the complete button. An end time already
            // passed shows the button at once. No upgrade hides it.
            if (value > System.DateTime.Now && m_Upgrading) {
                int second = Mathf.RoundToInt((float)(m_UpgradeEndTime - DateTime.Now).TotalSeconds);

                ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("OnComplete_Upgrade", second, () => {
                    ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
                    if (RootviewDictionary.WanderingMerchant != null && RootviewDictionary.WanderingMerchant.gameObject.activeSelf) {
                        RootviewDictionary.WanderingMerchant.Hide();
                    }
                });
            } else if (value <= System.DateTime.Now && m_Upgrading) {
                // A past end time is stored as now, so later "end <= now" checks still pass.
                m_UpgradeEndTime = System.DateTime.Now;
                ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
                if (RootviewDictionary.WanderingMerchant != null && RootviewDictionary.WanderingMerchant.gameObject.activeSelf) {
                    RootviewDictionary.WanderingMerchant.Hide();
                }
            } else {
                ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
            }
        }
    }

    /// <summary>
    /// This must run before any server response arrives, because the handlers use the Executor, the
    /// merchant and the route points.
    /// </summary>
    public void Initialize(Executor arg_Executor) {
        m_Executor = arg_Executor;
        m_Merchant = ObjectFinder.Seek(gameObject, "Merchant").GetComponent<Merchant>();
        m_MerchantFromPoint = ObjectFinder.Seek(gameObject, "Routes", "MerchantFromPoint").transform.position;
        m_MerchantToPoint = ObjectFinder.Seek(gameObject, "Routes", "MerchantToPoint").transform.position;

        StartCoroutine(loop_Check());
    }

    public void MerchantCome() {
        DebugHelper.Log("MerchantCome");
        // Only at level 0 does the merchant stay put. Since prop_IsOpen then stays false, the
        // branch below runs again on every arrival.
        if (prop_Level > 0) {
            m_Merchant.Come(m_MerchantToPoint);
        }

        // Acts only on a closed-to-open change. It marks the list stale, and fetches it now if the
        // merchant view is already on screen.
        if (!prop_IsOpen) {
            m_RefreshList = true;
            prop_IsOpen = true;
            if (RootviewDictionary.WanderingMerchant != null && RootviewDictionary.WanderingMerchant.gameObject.activeSelf) {
                request_MerchantWandererQuestListRequest();
            }
        }
    }
    public void MerchantLeave() {
        DebugHelper.Log("MerchantLeave");
        // The merchant always walks back. Only when the building was open does it close and ask
        // the server for the next arrival time, whose response restarts the arrival timer.
        m_Merchant.Go(m_MerchantFromPoint);

        if (prop_IsOpen) {
            prop_IsOpen = false;
            request_MerchantWandererComingCheckRequest();
        }
    }

    private void SetAni() {
        if (m_Level == 0) {
            ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "building";
        } else {
            // Level 0 uses the fixed "building" clip. Other levels read the "ani" column of the
            // MerchantWandererHouse row whose lv matches. Step moves to that row before GetString,
            // and Release frees the query.
            SQLiteQuery qrAni = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererHouse", string.Format("lv={0}", m_Level), false, new string[] { "ani" });
            qrAni.Step();
            ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = qrAni.GetString("ani");
            qrAni.Release();
        }
    }

    /// <summary>
    /// iTween calls this when the camera pan ends. It turns off the collider that ShowRootview
    /// turned on, then builds a new view instance under UI and shows it.
    /// </summary>
    public void OnComplete_CamFocus() {
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);

        Transform clon = ObjectFinder.Seek(GameObject.Find("UI")).transform;
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Rootviews/rootview_WanderingMerchant"));
        obj.transform.SetParent(clon);
        obj.GetComponent<rootview_WanderingMerchant>().Show();
    }

    public void ShowRootview() {
        m_OpenRootview = false;

        GameObject Cam = GameObject.Find("cam_Main");
        // Pan time grows with distance at 0.001 s per unit, so a building 500 units from the
        // camera takes 0.5 s. The camera stops 90 units above the building.
        float dist = Vector2.Distance(Cam.transform.position, gameObject.transform.position) * 0.001f;
        iTween.MoveTo(Cam, iTween.Hash("x", transform.position.x, "y", transform.position.y + 90f, "time", dist, "oncompletetarget", gameObject, "oncomplete", "OnComplete_CamFocus"));
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
    }

    public void SwitchQuest(bool arg_Active) {
        if (m_Level == 0) {
            // A missing key reads as 0, so the Upgrade object stays hidden unless the preference
            // is exactly 1.
            bool bUpgrade = UnityEngine.PlayerPrefs.GetInt("new_ui_MERCHANT_UPGRADE") == 1;
            ObjectFinder.Seek(gameObject, "Upgrade").SetActive(bUpgrade);

            if (m_UpgradeEndTime <= DateTime.Now && m_Upgrading) {
                ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(arg_Active);
            }
        }

        // This block runs after the level-0 block and overrides it: at level above 0, or when
        // deactivating, both objects end up hidden.
        if (m_Level > 0 || arg_Active == false) {
            ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
            ObjectFinder.Seek(gameObject, "Upgrade").SetActive(false);
        }
    }

    public void Onclick_UpgradeComplete() {
        request_MerchantWandererHouseUpgradeCompleteRequest();
    }

    public void Onclick_MainCollider() {
        // Taps are ignored while the friend-invite flag on MakeCity_Friend is set.
        if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
            return;

        DebugHelper.Log(string.Format("level : {0}", m_Level));
        DebugHelper.Log(string.Format("m_IsOpen : {0}", m_IsOpen));
        DebugHelper.Log(string.Format("isUpgrading : {0}", m_Upgrading));
        DebugHelper.Log(string.Format("m_MerchantArriveTime : {0}", m_MerchantArriveTime - System.DateTime.Now));
        DebugHelper.Log(string.Format("m_MerchantLeaveTime : {0}", m_MerchantLeaveTime - System.DateTime.Now));
        DebugHelper.Log(string.Format("upgradeEndTime : {0}", m_UpgradeEndTime - System.DateTime.Now));

        // Priority: a finished upgrade is claimed first. Next, an open merchant at level above 0
        // shows quests, loading them first if stale. Otherwise the view opens as it is.
        if (m_Upgrading && m_UpgradeEndTime <= System.DateTime.Now) {
            Onclick_UpgradeComplete();
        } else if (m_IsOpen && m_Level > 0) {
            m_OpenRootview = true;
            if (m_RefreshList) {
                request_MerchantWandererQuestListRequest();
            } else {
                ShowRootview();
            }

        } else {
            ShowRootview();
        }
    }

    public void request_MerchantWandererComingCheckRequest() {
        MerchantWandererComingCheckRequest requestData = default(MerchantWandererComingCheckRequest);
        requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Regist<MerchantWandererComingCheckRequest, MerchantWandererComingCheckResponse>(requestData, response_MerchantWandererComingCheckResponse);
    }
    public void response_MerchantWandererComingCheckResponse(BinaryPacket<MerchantWandererComingCheckResponse> packet) {
        // Result 0 is success; any other code logs the result name and shows message text 1080.
        if (packet.Data.ResultNumber == 0) {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // The merchant is open only for NOW_COMING, and when open it is placed at the To point
            // without walking.
            prop_IsOpen = packet.Data.MerchantWandereOpenType == VELROVIK.MerchantWandererOpenTypes.NOW_COMING;
            if (prop_IsOpen && m_Level > 0) {
                m_Merchant.transform.position = m_MerchantToPoint;
            }
            prop_MerchantArriveTime = DateTime.Now + packet.Data.MerchantWandererComeTime;

            // On the first response, an open merchant at level above 0 defers ExecuteNext until
            // the quest list arrives; otherwise the Executor continues here.
            if (!m_Initialized) {
                if (prop_IsOpen && m_Level > 0) {
                    request_MerchantWandererQuestListRequest();
                } else {
                    m_Initialized = true;
                    m_Executor.ExecuteNext();
                }
            }
            if (RootviewDictionary.WanderingMerchant != null && RootviewDictionary.WanderingMerchant.gameObject.activeSelf) {
                RootviewDictionary.WanderingMerchant.Refresh();
            }
            if (m_OpenRootview) {
                ShowRootview();
            }
        } else {
            Debug.Log("MerchantWandererComingCheckResponse " + (MerchantWandererComingCheckResponse.Result)packet.Data.ResultNumber);
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (17)");
        }
    }
    
    public void request_MerchantWandererQuestListRequest() {
        MerchantWandererQuestListRequest requestData = default(MerchantWandererQuestListRequest);
        requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<MerchantWandererQuestListRequest, MerchantWandererQuestListResponse>(requestData, response_MerchantWandererQuestListResponse);
    }
    public void response_MerchantWandererQuestListResponse(BinaryPacket<MerchantWandererQuestListResponse> packet) {
        if (packet.Data.ResultNumber == 0) {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // The leave timer is restarted from the server's remaining time on every quest-list
            // response.
            prop_MerchantLeaveTime = DateTime.Now + packet.Data.MerchantWandererLeftTime;

            m_UidList = new List<int>();
            m_RefreshList = false;
            foreach (var quest in packet.Data.QuestList) {
                m_UidList.Add(quest.QuestId);
                DebugHelper.Log("response_MerchantWandererQuestListResponse quest.QuestId : " + quest.QuestId);
            }

            // During start-up the list only finishes initialization. Later, it refreshes a visible
            // view or, if none is visible, opens one.
            if (!m_Initialized) {
                m_Executor.ExecuteNext();
                m_Initialized = true;
            } else if (RootviewDictionary.WanderingMerchant != null && RootviewDictionary.WanderingMerchant.gameObject.activeSelf) {
                RootviewDictionary.WanderingMerchant.Refresh();
            } else {
                ShowRootview();
            }
        } else if (packet.Data.ResultNumber == 6210) {
            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(2521));
            MerchantLeave();
        } else {
            Debug.Log("MerchantWandererQuestListResponse " + (MerchantWandererQuestListResponse.Result)packet.Data.ResultNumber);
        }
    }

    public void request_MerchantWandererHouseUpgradeCompleteRequest() {
        MerchantWandererHouseUpgradeCompleteRequest requestData = default(MerchantWandererHouseUpgradeCompleteRequest);
        requestData.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Regist<MerchantWandererHouseUpgradeCompleteRequest, MerchantWandererHouseUpgradeCompleteResponse>(requestData, response_MerchantWandererHouseUpgradeCompleteResponse);
    }
    public void response_MerchantWandererHouseUpgradeCompleteResponse(BinaryPacket<MerchantWandererHouseUpgradeCompleteResponse> packet) {
        if (packet.Data.ResultNumber == 0) {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // m_Level is set before MerchantCome because both Come and the open flag need a level
            // above 0. Writing the field skips SetAni, so the clip is set to "normal" below.
            m_Level = packet.Data.MerchantWandererHouseLevel;
            m_Upgrading = false;
            MerchantCome();

            ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
            ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "normal";
            model_NormalQuest.RefreshQuest(true);
            MandTalkManager.Refresh();

        } else {
            // On failure the button comes back, so the player can tap to retry.
            ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
            Debug.Log("MerchantWandererHouseUpgradeCompleteResponse " + (MerchantWandererHouseUpgradeCompleteResponse.Result)packet.Data.ResultNumber);
        }
    }

    /// <summary>
    /// Polls immediately and then after each GameSettings interval, for as long as this coroutine
    /// runs.
    /// </summary>
    IEnumerator loop_Check() {
        while (true) {
            request_MerchantWandererComingCheckRequest();
            yield return new WaitForSeconds(GameSettings.merchant_update_interval);
        }
    }
}
