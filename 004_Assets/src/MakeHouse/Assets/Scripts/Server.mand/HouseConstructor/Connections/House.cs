/*
 * Manages one placed building on the city map, covering its tile placement, construction timer,
 * quest badge, eco-point gate and Spine skin. Awake finds the child objects and fills a table of
 * three behaviour objects, and ChangeState chooses which one gets Update and the click callbacks.
 * A new building calls Initialize, which enters SEARCHING_GROUND and reads its build time and size
 * from the local database. A stored building calls Load, which enters GROWING_UP or NORMAL.
 * Finishing construction, either through the cash response or a level change, goes through
 * ChangeHouse, which swaps the skeleton asset and then re-runs CheckEcoPoint and SwitchQuest to
 * decide what is shown above the building.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using SyleRen.Network;
using VELROVIK.ShareDataFormat;
using ShareLogic.GameLogic;

public class House : MonoBehaviour {
    /// <summary>
    /// Holds the server-side record for this building; Awake creates a placeholder with HouseId 0
    /// and level 1, and Load replaces it with the object it is given.
    /// </summary>
    [HideInInspector]
    public HouseInfo m_Info;
    [HideInInspector]
    public int MandrakeID;
    [HideInInspector]
    public int m_SetID;
    [HideInInspector]
    public DateTime m_BuildCompleteTime;
    [HideInInspector]
    public float m_MaxBuildTime;
    [HideInInspector]
    public int m_MaxLevel;
    [HideInInspector]
    public int m_SelectedTag;
    [HideInInspector]
    public int m_SelectedDialogIndex;

    [HideInInspector]
    public GameObject m_go_Handler;
    [HideInInspector]
    public GameObject m_go_RegionChecker;
    [HideInInspector]
    public GameObject m_go_MainCollider;
    [HideInInspector]
    public GameObject m_go_PathCollider;
    [HideInInspector]
    public GameObject m_go_MainCollider_colorized;
    [HideInInspector]
    public GameObject m_go_LandCollider;
    [HideInInspector]
    public GameObject m_go_AniClip;
    [HideInInspector]
    public GameObject m_btn_Quest;
    [HideInInspector]
    public GameObject view_BuildInfo;
    [HideInInspector]
    public GameObject mBox_BuildNow;
    public bool m_IsTownHall;
    /// <summary>
    /// Load and the cash build-complete response both set this to 3, and SwitchQuest only shows the
    /// quest button when it equals 3.
    /// </summary>
    [HideInInspector]
    public int m_GrowingStep;
    [HideInInspector]
    public int m_RequiredExp;
    /// <summary>
    /// When true, RefreshQuestButton shows the accept badge instead of checking m_QuestRequirements
    /// against the inventory.
    /// </summary>
    [HideInInspector]
    public bool m_RequirementMustRefresh = true;
    /// <summary>
    /// Toggled by Rotate and passed to RegionChecker.GetBuildingPosition as a flipped flag.
    /// </summary>
    [HideInInspector]
    public Side m_Side;
    /// <summary>
    /// Copied from m_Side when map editing starts in OnComplete_Focus, so the value from before any
    /// rotation stays available.
    /// </summary>
    [HideInInspector]
    public Side m_SideBeforeChanged;
    /// <summary>
    /// World position recorded by OnComplete_Focus as map editing starts.
    /// </summary>
    [HideInInspector]
    public Vector2 m_OriginPos;

    /// <summary>
    /// Items and counts checked against the inventory in RefreshQuestButton; an empty list counts
    /// as complete.
    /// </summary>
    public List<VELROVIK.ShareDataFormat.UserItem> m_QuestRequirements;

    public bh_House m_CurrentBehavior;
    public HouseState m_CurrentState;

    /// <summary>
    /// Maps each HouseState to one behaviour object, built once in Awake; ChangeState can only
    /// switch to the three states added there.
    /// </summary>
    private Dictionary<HouseState, bh_House> m_dic_States;

    private string m_TimeStamp;
    public string prop_TimeStamp
    {
        get {
            return m_TimeStamp;
        }
        set {
            m_TimeStamp = value;
        }
    }

    private Point m_Pos;
    public Point prop_Position
    {
        get {
            return m_Pos;
        }
        set {
            m_Pos = value;
        }
    }

    private Size m_Size;
    public Size prop_Size
    {
        get {
            return m_Size;
        }
        set {
            m_Size = value;
        }
    }

    /// <summary>
    /// Cleared by SwitchQuest(false); local_WaitForQuest reads it once the wait ends to decide
    /// whether to show or hide the quest button.
    /// </summary>
    private bool m_QuestEnabled = true;
    /// <summary>
    /// Set by CheckEcoPoint before it calls SwitchQuest(true), which uses it to choose between the
    /// quest button and the eco view.
    /// </summary>
    private bool m_EcoPointEnough = true;

    /// <summary>
    /// Instant-build price, recomputed on each SetRemainTimeText call and read by OnClick_BuildNow.
    /// </summary>
    private int m_BuildNowCost = 0;
    /// <summary>
    /// Only assigned, always to "cash", inside GetBuildTime, so OnClick_BuildNow relies on
    /// GetBuildTime having run first.
    /// </summary>
    private string BuildNowType;
    /// <summary>
    /// Amount of remaining build time bought by one unit of currency, read from
    /// build_now_time_per_cash in GetBuildTime.
    /// </summary>
    private TimeSpan m_TimePerCash;

    private ctl_Tag m_TagTime;
    private view_HouseEco m_HouseEco;


    private MakeCity_Friend m_Friend;
    private cam_Main m_MainCamera;

    /// <summary>
    /// Resolves every child object by name before any other method runs, because later methods use
    /// these references without checking them.
    /// </summary>
    private void Awake()
    {
        m_Friend = ObjectFinder.Seek (GameObject.Find ("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend> ();
        m_MainCamera = ObjectFinder.Seek (GameObject.Find ("Cameras"), "cam_Main").GetComponent<cam_Main> ();

        m_Info = new HouseInfo ();
        m_Info.HouseId = 0;
        m_Info.Level = 1;

        m_go_Handler = ObjectFinder.Seek (this.gameObject, "Handler");
        m_go_RegionChecker = ObjectFinder.Seek(this.gameObject, "RegionChecker");
        m_go_LandCollider = ObjectFinder.Seek(this.gameObject, "LandCollider");
        m_go_AniClip = ObjectFinder.Seek(this.gameObject, "AniClip");
        m_go_MainCollider = ObjectFinder.Seek(m_go_AniClip, "MainCollider");
        m_go_MainCollider_colorized = ObjectFinder.Seek(this.gameObject, "MainCollider_colorized");
        m_go_PathCollider = ObjectFinder.Seek(this.gameObject, "PathCollider");
        m_btn_Quest = ObjectFinder.Seek(this.gameObject, "btn_Quest");
        view_BuildInfo = ObjectFinder.Seek(this.gameObject, "view_BuildInfo");
        m_TagTime = ObjectFinder.Seek(view_BuildInfo, "tag_Time").GetComponent<ctl_Tag>();
        m_HouseEco = ObjectFinder.Seek(this.gameObject, "view_Eco").GetComponent<view_HouseEco>();

        if (m_btn_Quest != null)
            m_btn_Quest.SetActive(false);

        // ChangeState indexes this table, so it must be filled before the first ChangeState call,
        // including the town hall one just below.
        m_dic_States = new Dictionary<HouseState, bh_House>();
        m_dic_States.Add(HouseState.SEARCHING_GROUND, new bh_house_SearchingGround(this.gameObject));
        m_dic_States.Add(HouseState.GROWING_UP, new bh_house_GrowingUp(this.gameObject));
        m_dic_States.Add(HouseState.NORMAL, new bh_house_Normal(this.gameObject));

        // A town hall starts in NORMAL at tile (2,2) with a fixed 4x4 footprint, and it skips the
        // database size lookup inside SetSize.
        if (m_IsTownHall)
            ChangeState(HouseState.NORMAL);

        if(m_IsTownHall)
        {
            Debug.Log("Townhall has installed! - Position,Size");
            m_Pos = new Point(2, 2);
            SetSize();
        }
    }

    private void Update()
    {
        if (m_CurrentBehavior != null)
            m_CurrentBehavior.Update();
    }

    /// <summary>
    /// Sets up a building that is newly being placed, identified by its database uid.
    /// </summary>
    public void Initialize(int arg_UID)
    {
        ChangeState(HouseState.SEARCHING_GROUND);

        m_Info.HouseId = arg_UID;
        m_SetID = arg_UID;

        // Only the row marked ismaxlevel='Yes' is read; if none matches, the block does not run
        // and m_MaxLevel keeps its old value.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid={0} and ismaxlevel='Yes'", arg_UID), false, new string[] { "lv" });
        QueryBuilder.ConvinientBlock(qr, () =>
        {
            m_MaxLevel = qr.GetInteger("lv");
        });

        qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_Info.HouseId), false, new string[] { "mandrakeid" });
        qr.Step();
        MandrakeID = qr.GetInteger("mandrakeid");
        qr.Release();

        // GetBuildTime also fills BuildNowType and m_TimePerCash, so both calls leave that state
        // set; m_MaxBuildTime keeps the full duration in seconds.
        m_BuildCompleteTime = DateTime.Now.AddSeconds(GetBuildTime());
        m_MaxBuildTime = GetBuildTime();
        // SetSize needs m_Info.HouseId, which is why it runs after the id is assigned; Reposition
        // then snaps the building to the tile grid.
        SetSize();
	    Reposition();
    }

    /// <summary>
    /// Restores a building from a HouseInfo record; with arg_IsBuildState true it resumes
    /// construction, otherwise it resumes the quest cycle in NORMAL.
    /// </summary>
    public void Load(HouseInfo arg_HouseInfo, bool arg_IsBuildState)
    {
        Debug.Log("House Load " + m_Info.HouseId);

        m_Info = arg_HouseInfo;

        // Registers a mandrake entry for this building's MandrakeID with the manager.
        MandrakeManager.m_list_MandInfo.Add(new MandrakeInfo(MandrakeID));

        // The player's own list only gains this record when this is not a friend visit, and the
        // Exists check keeps a HouseId from being added twice.
        if (!m_Friend.m_FriendInvite && !UserInfoManager.m_MandList.Exists(x => x.HouseId == m_Info.HouseId))
            UserInfoManager.m_MandList.Add(m_Info);

        m_go_Handler.SetActive(false);
        m_go_RegionChecker.SetActive(false);
        // The build timer panel stays visible only while the completion time is still in the
        // future.
        view_BuildInfo.SetActive(m_BuildCompleteTime > DateTime.Now);

        SortBuilding();

		// A building under construction plays a looping "stand" clip before entering GROWING_UP;
		// otherwise the quest button is either shown now or a coroutine waits for
		// m_QuestReadyTime.
		if (arg_IsBuildState)
        {
		    m_go_AniClip.GetComponent<SkeletonAnimation> ().AnimationName = "stand";
            m_go_AniClip.GetComponent<SkeletonAnimation>().loop = true;
            m_go_AniClip.gameObject.GetComponent<SkeletonAnimation>().Initialize(true);            
	        GrowUp();
		}
        else
        {
            //wait for next quest;
            if (m_Info.m_QuestReadyTime <= DateTime.Now)
                ShowQuestButton();
            else
                WaitForQuest();

            // Marks the building as fully grown so SwitchQuest is allowed to show the quest button
            // later.
            m_GrowingStep = 3;
			ChangeState (HouseState.NORMAL);
		}
	}

	/// <summary>
	/// Derives draw order from the land collider's height, so buildings lower on screen draw in
	/// front of higher ones.
	/// </summary>
	public void SortBuilding()
    {
        Collider2D home_collider = ObjectFinder.Seek(this.gameObject, "LandCollider").GetComponent<BoxCollider2D>();
        // Example: collider at y=100 with offset.y=20 gives 100+15=115, so order is -1150; the
        // renderer gets 3350 and the main colliders move to z=1150.
        int order = -(int)((home_collider.transform.position.y + home_collider.offset.y * 0.75f)) * 10;

        m_go_AniClip.GetComponent<Renderer>().sortingOrder = order + 4500;

        m_go_MainCollider.transform.localPosition = new Vector3(0, 0, -order);
        m_go_MainCollider_colorized.transform.localPosition = new Vector3(0, 0, -order);
        this.view_BuildInfo.GetComponent<UIPanel>().depth = (int)-this.transform.position.y;

        this.m_HouseEco.gameObject.GetComponent<UIPanel>().depth = (int)-this.transform.position.y;
    }

	/// <summary>
	/// Checks if there is enough EcoPoint to enable Spawning area.
	/// </summary>
	/// <returns><c>true</c>, if eco point enough to enable was checked, <c>false</c> otherwise.</returns>
    public bool CheckEcoPoint(bool arg_FirstTime = false)
    {
        // Returns true only when construction is over and the building has enough eco points, in
        // which case its mandrake is spawned 19 units below the building; a growing or unfinished
        // building returns false with no other change.
        bool isEcoPointEnough = false;
        if (m_CurrentState == HouseState.GROWING_UP)
			return false;

        if(m_BuildCompleteTime > DateTime.Now)
        {//Building complete 됬는지 체크
            return false;
        }

        var mand = MandrakeManager.GetMandrakeInfoByHouseId(m_Info.HouseId);
        // A mandrake out treasure hunting has its quest UI hidden first; SwitchQuest(true) later
        // leaves the button hidden while m_TreasureHunting is set.
        if (mand != null && mand.m_TreasureHunting)
        {
            SwitchQuest(false);
        }
        if (EcoPointManager.HouseEcoPointEnough(m_Info.HouseId))
        {
            isEcoPointEnough = true;
            m_EcoPointEnough = true;

            UnityEngine.Vector3 pos = this.gameObject.transform.position + new UnityEngine.Vector3(0, -19, 0);

            MandrakeManager.Enable(MandrakeID, pos, m_Info.Level);

            mand = MandrakeManager.GetMandrakeInfoByHouseId(m_Info.HouseId);
            if (mand.m_TreasureHunting == false && arg_FirstTime == true)
            {
                GameObject camObject = m_MainCamera.gameObject;
                // Pan duration grows with distance, for example 500 units gives 0.5 seconds.
                float t_time =
                    UnityEngine.Vector2.Distance(camObject.transform.position, pos) * 0.001f;

                iTween.MoveTo(camObject,
                              iTween.Hash(
                                  "x",
                                  pos.x,
                                  "y",
                                  pos.y,
                                  "time",
                                  t_time));

                VFXManager.PlayFXUI(VFXType.MAND_NEW, pos, "Movable");
            }

            // m_EcoPointEnough is already updated at this point, so SwitchQuest chooses between
            // the quest button and the eco view from the current result.
            SwitchQuest(true);
        }
        else
        {
            //Friend visit : Always Show
            if (m_Friend.m_FriendInvite)
            {
                // During a friend visit the mandrake is shown even without enough eco points;
                // otherwise it is disabled.
                UnityEngine.Vector3 pos = this.gameObject.transform.position + new UnityEngine.Vector3(0, -19, 0);
                MandrakeManager.Enable(MandrakeID, pos, m_Info.Level);
            }
            else
                MandrakeManager.Disable(MandrakeID);
            m_EcoPointEnough = false;

            SwitchQuest(true);
        }

        return isEcoPointEnough;
    }

    /// <summary>
    /// Mirrors the skin by negating the x scale and flips m_Side; the tile footprint is not changed
    /// here.
    /// </summary>
    public void Rotate()
    {
        if (m_Side == Side.ORIGINAL)
        {
            m_go_AniClip.transform.localScale = new Vector3(-1, 1, 1);
            m_Side = Side.FLIPPED;
        }
        else
        {
            m_go_AniClip.transform.localScale = new Vector3(1, 1, 1);
            m_Side = Side.ORIGINAL;
        }
    }

    /// <summary>
    /// Reads build_time and build_now_time_per_cash for this uid as time strings, converts them to
    /// seconds and returns the build time; it also sets BuildNowType and m_TimePerCash.
    /// </summary>
    public int GetBuildTime()
    {
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_Info.HouseId), false, new string[] { "build_time", "build_now_time_per_cash" });
        int time = 0;

        qr.Step();
        time = TimeToString.StringToSec(qr.GetString("build_time"));
        BuildNowType = "cash";
        m_TimePerCash = new TimeSpan(0, 0, TimeToString.StringToSec(qr.GetString("build_now_time_per_cash")));

        qr.Release();

        return time;
    }


    /// <summary>
    /// Throws for any state that Awake did not add to m_dic_States; taps on the main collider are
    /// forwarded only in NORMAL.
    /// </summary>
    public void ChangeState(HouseState arg_State)
    {
        Debug.Log("ChangeState " + arg_State);
        m_CurrentBehavior = m_dic_States[arg_State];
        m_CurrentState = arg_State;

        m_go_MainCollider.GetComponent<collider_TouchEventSender>().enabled = 
            (arg_State == HouseState.NORMAL);
	}

    public void GrowUp()
    {
        ChangeState(HouseState.GROWING_UP);
    }

    /// <summary>
    /// Plays level-up effects at the skin's centre, reloads the skin for the new level, and unlocks
    /// costume rewards for this house and level.
    /// </summary>
    public void LevelUp()
    {
        ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>().IsNew("lv_mand");
		VFXManager.PlayFXWorld(VFXType.MAND_LEVELUP, this.transform.TransformPoint(GetCenter()));

        ChangeHouse();

        MandrakeManager.GetMandrakeByHouseId(m_Info.HouseId).RefreshSkin();

        LevelupContentsManager.MandLevelup(m_Info.HouseId, m_Info.Level);

        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("itemtype='reward' and house_id='{0}' and reward_level='{1}'", m_Info.HouseId, m_Info.Level), false, new string[] { "type", "image" } );
        while(qr.Step())
        {
            // Each reward row sets two flags, for example type "a" with image "b" sets costume_A
            // and costume_A_b to 1.
            PlayerPrefs.SetInt(string.Format("costume_{0}", qr.GetString("type").ToUpper()), 1);
            PlayerPrefs.SetInt(string.Format("costume_{0}_{1}", qr.GetString("type").ToUpper(), qr.GetString("image")), 1);
            NewManager.SetNewIcon(NewManager.Type.COSTUME, true);
        }
        qr.Release();            
    }

    public void SetTimeStamp(string arg_TimeStamp)
    {
        m_TimeStamp = arg_TimeStamp;
	}

	/// <summary>
	/// Multiplies the skeleton colour by 0.5 to darken it, or resets it to full white.
	/// </summary>
	public void TintBuilding(bool arg_Tint)
	{
	    if(arg_Tint)
        {
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.R = 0.5f;
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.G = 0.5f;
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.B = 0.5f;
        }
        else
        {
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.R = 1.0f;
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.G = 1.0f;
            m_go_AniClip.GetComponent<SkeletonAnimation>().skeleton.B = 1.0f;
        }
	}

    /// <summary>
    /// With true it shows whichever of quest button, build timer or eco view the current state
    /// allows; with false it hides all of them, except that a town hall keeps its eco view.
    /// </summary>
    public void SwitchQuest(bool arg_Flag)
    {
        if(m_IsTownHall)
        {
            this.gameObject.GetComponent<Townhall>().prop_ShowQuestBtn = arg_Flag;
            this.gameObject.GetComponent<Townhall>().ShowBuildCompleteBtn(arg_Flag);
        }

        if (m_btn_Quest == null)
            return;

        if (arg_Flag == true)
        {
            m_QuestEnabled = true;
			// The button appears only when the quest is ready, the building is fully grown (step
			// 3), eco points suffice, the mandrake is not treasure hunting and the game is not in
			// edit mode.
			if(m_Info.m_QuestReadyTime <= DateTime.Now && m_GrowingStep == 3 && m_EcoPointEnough)
            {
                var mand = MandrakeManager.GetMandrakeInfoByHouseId(m_Info.HouseId);
                if (mand == null || mand.m_TreasureHunting == false)
                {
                    if (!SystemStatus.IsEditMode())
                    {
                        ShowQuestButton();
                    }
                }
            }
            if (m_BuildCompleteTime > DateTime.Now && m_CurrentState == HouseState.GROWING_UP)
            {
				view_BuildInfo.SetActive(true);
			}
            // Without enough eco points the eco view replaces the quest button, even if the button
            // was shown just above.
            if (m_EcoPointEnough == false)
            {
                if (!SystemStatus.IsEditMode())
                {
                    m_HouseEco.gameObject.SetActive(true);
                }
                m_btn_Quest.SetActive(false);
            }
        }
        else
        {
            if (!m_IsTownHall)
            {
                m_HouseEco.gameObject.SetActive(false);
            }
            m_btn_Quest.SetActive(false);
            m_QuestEnabled = false;
            view_BuildInfo.SetActive(false);
        }

    }

	/// <summary>
	/// Starts a coroutine that shows the quest button once m_QuestReadyTime has passed; buildings
	/// without a quest button skip this.
	/// </summary>
	public void WaitForQuest()
	{
		if(m_btn_Quest == null)
		{
			return;
		}

		StartCoroutine(local_WaitForQuest());
	}

    /// <summary>
    /// Resets the quest.
    /// 시간 다됐을때 퀘스트 초기화 (퀘스트 교체)
    /// </summary>
    public void ResetQuest()
    {
        // Hides the current quest button and then waits again for m_QuestReadyTime, which callers
        // move forward before calling this.
        if (m_btn_Quest == null)
			return;

        m_btn_Quest.SetActive(false);
        if (m_btn_Quest == null)
            return;

        StartCoroutine(local_WaitForQuest());
    }

    /// <summary>
    /// Counts dialog rows for this building's mandrake and picks a dialog index from that count
    /// with Unity's integer Random.Range.
    /// </summary>
    public void SetTag (int arg_Tag)
    {
        m_SelectedTag = arg_Tag;
        // When the quest is ready the filter becomes "and tag = 'N' and type = 'active'", for
        // example tag 2 gives tag = '2'; otherwise it is only type = 'wait' with no tag filter.
        SQLiteQuery qr = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "DesirabilityDialogs", 
                    string.Format("mandrakeid = (select mandrakeid from houses where uid = {0}) {1} and type = '{2}'", 
                        m_Info.HouseId, (m_Info.m_QuestReadyTime <= DateTime.Now) ? "and tag = '" + m_SelectedTag + "'" : string.Empty, (m_Info.m_QuestReadyTime <= DateTime.Now) ? "active" : "wait"), false, new string[]{"count(uid) count"});

        qr.Step ();
        m_SelectedDialogIndex = UnityEngine.Random.Range (0, qr.GetInteger ("count") - 1);

        Debug.Log ("m_SelectedTag : " + m_SelectedTag);
        Debug.Log ("m_SelectedDialogIndex : " + m_SelectedDialogIndex);
        qr.Release ();
    }

	/// <summary>
	/// Does nothing if the player cannot afford m_BuildNowCost; otherwise it opens a confirm box
	/// whose first callback sends the instant-complete request and whose second does nothing.
	/// </summary>
	public void OnClick_BuildNow()
    {
        if (UserInfoManager.CheckCurrencyEnough(BuildNowType.Equals("cash") ? CostType.CASH : CostType.COIN, m_BuildNowCost))
        {
            List<mbox_Window_Confirm.OnEndDelegate> list_OnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();
			list_OnEnd.Add (delegate {
				HouseBuildCompleteWithCashRequest request = new HouseBuildCompleteWithCashRequest();
				// The current transaction serial and currency totals go with the request, and
				// response_HouseBuildCompleteWithCashResponse stores the new serial the server
				// returns.
				request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.HouseId = m_Info.HouseId;
				request.CurrentCash = UserInfoManager.prop_Cash;
				request.CurrentCoin = UserInfoManager.prop_Coin;
				CostTypes c_type = BuildNowType.Equals ("cash")? CostTypes.CASH :
								   BuildNowType.Equals("coin")? CostTypes.COIN :
																CostTypes.NONE;
                request.UseCost = new VELROVIK.ShareDataFormat.UserCost(c_type, m_BuildNowCost);
				request.HouseMapStorageSlotKey = m_Info.m_MapStorageSlotKey;
				Undisposables.m_NetworkManager.Send<HouseBuildCompleteWithCashRequest, HouseBuildCompleteWithCashResponse> (request, response_HouseBuildCompleteWithCashResponse);
                Debug.Log("* HouseBuildCompleteWithCashRequest sent *");
                Debug.Log("request.HouseId : " + request.HouseId);
                Debug.Log("request.HouseMapStorageSlotKey : " + request.HouseMapStorageSlotKey);
			});
			list_OnEnd.Add (delegate {});
			this.mBox_BuildNow = MessageBoxManager.ShowResourceConfirmBox (
				BuildNowType.Equals ("cash")? CostType.CASH : CostType.COIN, 
                TextConvertor.Load(18),
				m_BuildNowCost,
				list_OnEnd
			);
		}
	}

	/// <summary>
	/// Meant to be called repeatedly while building: it shows the remaining time and recomputes the
	/// instant-build price from the seconds left and m_TimePerCash.
	/// </summary>
	public void SetRemainTimeText()
	{
		string t_remainTimeText = TimeToString.SecToString((int)(m_BuildCompleteTime - DateTime.Now).TotalSeconds);
		m_TagTime.SetText(t_remainTimeText);

        double diffSecond = (m_BuildCompleteTime - DateTime.Now).TotalSeconds;
        m_BuildNowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash(diffSecond, m_TimePerCash);
		ObjectFinder.Seek(view_BuildInfo, "tbtn_BuildNow", "lbl_Text").GetComponent<UILabel>().text = m_BuildNowCost.ToString();
	}

    /// <summary>
    /// Caches the desirability needed for the next level, then loads the skin asset that matches
    /// the current level and re-runs CheckEcoPoint once it is loaded.
    /// </summary>
    public void ChangeHouse(bool arg_Refresh = false)
    {
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level = {1}", m_Info.HouseId, m_Info.Level + 1), false, new string[] { "required_desirability" });

        // If no row exists for Level+1, m_RequiredExp keeps its previous value.
        if(qr.Step())
        {
            m_RequiredExp = qr.GetInteger("required_desirability");
        }
        qr.Release();

		///GET MAXLEVEL
		qr = LocalDBManager.GetQueryResult(
			QueryBuilder.Style.SELECT,
			"HouseConstructing",
			string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_Info.HouseId, m_Info.Level),
			false,
			new string[] { "ismaxlevel", "respath", "lv" }
		);

		// The query picks the highest HouseConstructing level at or below the current one; for
		// example, rows at levels 1, 3 and 5 with Level 4 select level 3.
		qr.Step ();
		// Example: respath "x" loads bundle "x.unity3d" and asset "x_SkeletonData".
		string dataAssetName = qr.GetString("respath") + ".unity3d";
		string dataAssetPath = qr.GetString ("respath") + "_SkeletonData";
		// This only ever sets the max-level flag to true and never clears it.
		if (qr.GetString ("ismaxlevel").Equals ("Yes")) {
			m_Info.m_IsMaxLevel = true;
        }

		qr.Release ();

		Debug.Log (m_go_AniClip.GetComponent<SkeletonAnimation> ().SkeletonDataAsset.name + " // " + dataAssetPath);
        // The asset is replaced only when its name differs, so the callback, including
        // CheckEcoPoint(true) and the optional quest refresh, runs only when the skin actually
        // changes.
        if (!(m_go_AniClip.GetComponent<SkeletonAnimation>().SkeletonDataAsset.name.Equals(dataAssetPath))) {

            SkeletonAnimation sa = m_go_AniClip.GetComponent<SkeletonAnimation>();
            Undisposables.m_ResourcePool.SetDataAsset(sa, dataAssetName, dataAssetPath,
				delegate() {
					sa.AnimationName = "animation";
					m_go_AniClip.SetActive(true);
                    CheckEcoPoint(true);
					if (arg_Refresh == true)
					{
					    model_NormalQuest.RefreshQuest(true);
					    MandTalkManager.Refresh();
					}
				}
			);

        }
    }

    /// <summary>
    /// Returns the midpoint of the bounding box around the active polygon collider's points in
    /// local space; min and max start at zero, so the box always contains the origin.
    /// </summary>
    public Vector3 GetCenter()
    {
        Vector2 ret = Vector2.zero;
        BoundingBoxFollower t_MainColliderFollower =
            ObjectFinder.Seek(m_go_AniClip, "MainCollider").GetComponent<BoundingBoxFollower>();
        PolygonCollider2D t_Collider = t_MainColliderFollower.colliderTable[t_MainColliderFollower.CurrentAttachment];

        float maxY = 0f;
        float minY = 0f;
        float minX = 0f;
        float maxX = 0f;
        // Example: points (10,20) and (30,60) give minX 0, maxX 30, minY 0 and maxY 60, so the
        // centre is (15,30).
        foreach (Vector2 point in t_Collider.points)
        {
            if (point.y > maxY)
                maxY = point.y;
            if (point.y < minY)
                minY = point.y;
            if (point.x < minX)
                minX = point.x;
            if (point.x > maxX)
                maxX = point.x;
        }

        ret = new Vector2(minX + (maxX - minX) * 0.5f, minY + (maxY - minY) * 0.5f);
		return ret;
    }

    /// <summary>
    /// Asks the RegionChecker for the placement position of a tile index, using this footprint and
    /// the flipped flag.
    /// </summary>
    public Vector2 GetPosition(int arg_TileIndex)
    {
        if(m_IsTownHall)
        {
            Debug.Log(arg_TileIndex + "/" + m_Size.Width + "/" + m_Size.Height);
        }
        return m_go_RegionChecker.GetComponent<RegionChecker>().GetBuildingPosition(arg_TileIndex, m_Size.Width, m_Size.Height, m_Side == Side.FLIPPED);
    }

    public int GetTileIndex()
    {
        return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_Size.Width, m_Size.Height);
    }
	
	/// <summary>
	/// Uses the same RegionChecker lookup as GetTileIndex; OnComplete_Focus stores its result as
	/// m_Info.m_MapIndex.
	/// </summary>
	public int GetMapIndex()
	{
        return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_Size.Width, m_Size.Height);
    }

    //Handler.cs

    public void Onfull_Gauge()
    {
        // Hides the edit gauge and pans the camera to 60 units above the building, and iTween
        // calls OnComplete_Focus on this object when the pan ends.
        ObjectFinder.Seek(this.gameObject, "gauge_ChangeToEditMode").SetActive(false);

        GameObject camObject = GameObject.Find("cam_Main");
        float t_time =
                   UnityEngine.Vector2.Distance(camObject.transform.position, this.gameObject.transform.position) * 0.001f;
        iTween.MoveTo(camObject, iTween.Hash("x", this.transform.position.x, "y", this.transform.position.y + 60, "time", t_time, "oncompletetarget", this.gameObject, "oncomplete", "OnComplete_Focus"));
    }

    /// <summary>
    /// Opens the map editor on this building and records its position, map index and side before
    /// editing starts.
    /// </summary>
    public void OnComplete_Focus()
    {
        GameObject go = GameObject.Find("rootview_MenuBar");
        GameObject go2 = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor");
        rootview_MapEditor rv = go2.GetComponent<rootview_MapEditor>();
        rv.Show();
        m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.MAP, m_IsTownHall ? BuildingType.TOWNHALL : BuildingType.HOUSE);
        rv.SelectObject(true, this.gameObject);

        m_OriginPos = this.transform.position;

        m_Info.m_MapIndex = GetMapIndex();
        m_SideBeforeChanged = m_Side;
        m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);
        // Replaces the y-based order from SortBuilding with a fixed high value while editing.
        ObjectFinder.Seek(this.gameObject, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;

        go.GetComponent<rootview_MenuBar>().LaunchMapEditor(true);
    }

    //Handler END

	public void OnClick_MainCollider()
    {
        // Taps are ignored during a friend visit; otherwise the zoom factor is reset and the tap
        // goes to the current state's behaviour.
        if (m_Friend.m_FriendInvite)
            return;

        GameObject.Find("GlobalTouchEventHandler").
            GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1;

        m_CurrentBehavior.OnClick_MainCollider();
    }

    /// <summary>
    /// Routes handler buttons by sender name to the current behaviour; inventory asks for
    /// confirmation first, and unknown names are ignored.
    /// </summary>
    public void OnClick_Handler(string arg_SenderName)
    {
        switch (arg_SenderName)
        {
            case "[btn_confirm]":
                m_CurrentBehavior.OnClick_OK();
                break;
            case "[btn_cancel]":
                m_CurrentBehavior.OnClick_Cancel();
                break;
            case "[btn_rotate]":
                m_CurrentBehavior.OnClick_Rotate();
                break;
            case "btn_Inventory":
                List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
                callbacks.Add(delegate
                {
                    m_CurrentBehavior.OnClick_Inventory();
                });
                callbacks.Add(delegate { });
                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1600), callbacks);
                break;
            case "btn_Sell":
                m_CurrentBehavior.OnClick_Sell();
                break;
        }
    }

    /// <summary>
    /// Snaps to the tile grid only when the press is released, so dragging itself moves freely.
    /// </summary>
    public void OnPress_Move(bool arg_IsDown)
    {
        if (!arg_IsDown)
        {
            this.Reposition();
        }
    }

    /// <summary>
    /// Moves the building by the raw drag delta in local space, keeping z.
    /// </summary>
    public void OnDrag_Move(Vector2 arg_Delta)
    {
        Vector3 t_LocalPos = this.transform.localPosition;
        this.transform.localPosition = new Vector3(t_LocalPos.x + arg_Delta.x, t_LocalPos.y + arg_Delta.y, t_LocalPos.z);
    }
    //Handler END

	public void OnClick_Quest()
    {
        // Resets the zoom factor, then lets the current behaviour handle the quest tap.
        GameObject.Find("GlobalTouchEventHandler").
            GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1;

        m_CurrentBehavior.OnClick_Quest();
    }

	public void OnComplete_CamFocus()
	{
		m_CurrentBehavior.OnComplete_CamFocus();
	}

	/// <summary>
	/// A town hall delegates to its Townhall component; other buildings re-enable every polygon
	/// collider in the Spine bounding-box follower.
	/// </summary>
	public void RefreshMainCollider()
    {
        if (m_IsTownHall)
        {
            this.gameObject.GetComponent<Townhall>().RefreshMainCollider();
        }
        else
        {
            BoundingBoxFollower follower = ObjectFinder.Seek(m_go_AniClip, "MainCollider").GetComponent<BoundingBoxFollower>();
			foreach (KeyValuePair<Spine.BoundingBoxAttachment, string> pair in follower.attachmentNameTable) {
				PolygonCollider2D eachCollider = follower.colliderTable[pair.Key];
				eachCollider.enabled = true;
			}
        }
    }

    /// <summary>
    /// Town halls and edit mode never show the quest button; otherwise it is activated and its
    /// badge is chosen by RefreshQuestButton.
    /// </summary>
    public void ShowQuestButton()
    {
        if (m_IsTownHall || SystemStatus.IsEditMode())
            return;

        m_btn_Quest.SetActive(true);
        RefreshQuestButton();
    }

    /// <summary>
    /// Exactly one of the four badge children is left active, chosen in this order: build complete
    /// while growing, accept while requirements need refreshing, then complete or normal depending
    /// on the inventory.
    /// </summary>
    public void RefreshQuestButton()
    {
        if (m_IsTownHall)
            return;

        if(m_CurrentState == HouseState.GROWING_UP)
        {
            ObjectFinder.Seek(m_btn_Quest).GetComponent<Animator>().SetTrigger("buildcomplete");
            // During a friend visit the build-complete child stays hidden, while the other three
            // are still switched off.
            if (!m_Friend.m_FriendInvite)
            {
                ObjectFinder.Seek(m_btn_Quest, "button", "[buildcomplete]").SetActive(true);
            }
            ObjectFinder.Seek(m_btn_Quest, "button", "[complete]").SetActive(false);
            ObjectFinder.Seek(m_btn_Quest, "button", "[normal]").SetActive(false);
            ObjectFinder.Seek(m_btn_Quest, "button", "[accept]").SetActive(false);
        }
        else if(m_RequirementMustRefresh)
        {
            ObjectFinder.Seek(m_btn_Quest).GetComponent<Animator>().SetTrigger("accept");
            ObjectFinder.Seek(m_btn_Quest, "button", "[buildcomplete]").SetActive(false);
            ObjectFinder.Seek(m_btn_Quest, "button", "[complete]").SetActive(false);
            ObjectFinder.Seek(m_btn_Quest, "button", "[normal]").SetActive(false);
            ObjectFinder.Seek(m_btn_Quest, "button", "[accept]").SetActive(true);
        }
        else
        {
            bool t_IsComplete = true;
            // Each item's storage slot key is refreshed as it is checked, and the loop stops at
            // the first item the inventory does not hold enough of.
            foreach (VELROVIK.ShareDataFormat.UserItem temp in m_QuestRequirements)
            {
                temp.StorageSlotKey = InventoryManager.GetStorageSlotKey(temp.Id);
                if (InventoryManager.GetResourceAmount(temp.Id) < temp.Count)
                {
                    t_IsComplete = false;
                    break;
                }
            }

            if (t_IsComplete)
            {
                ObjectFinder.Seek(m_btn_Quest).GetComponent<Animator>().SetTrigger("complete");
                ObjectFinder.Seek(m_btn_Quest, "button", "[buildcomplete]").SetActive(false);
                ObjectFinder.Seek(m_btn_Quest, "button", "[complete]").SetActive(true);
                ObjectFinder.Seek(m_btn_Quest, "button", "[normal]").SetActive(false);
                ObjectFinder.Seek(m_btn_Quest, "button", "[accept]").SetActive(false);
            }
            else
            {
                ObjectFinder.Seek(m_btn_Quest).GetComponent<Animator>().SetTrigger("normal");
                ObjectFinder.Seek(m_btn_Quest, "button", "[buildcomplete]").SetActive(false);
                ObjectFinder.Seek(m_btn_Quest, "button", "[complete]").SetActive(false);
                ObjectFinder.Seek(m_btn_Quest, "button", "[normal]").SetActive(true);
                ObjectFinder.Seek(m_btn_Quest, "button", "[accept]").SetActive(false);
            }
        }
    }

    /// <summary>
    /// On ResultNumber 0 it applies the new serial and currency, then finishes construction
    /// locally; any other result is only logged.
    /// </summary>
    public void response_HouseBuildCompleteWithCashResponse(BinaryPacket<HouseBuildCompleteWithCashResponse> packet)
    {
        Debug.Log("* HouseBuildCompleteWithCashResponse : " + (HouseBuildCompleteWithCashResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("5_FXS_item_heal");   

            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            if (packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            UserInfoManager.Refresh();
            Debug.Log ("packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime " + packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime);
            // The server returns the time left until the next quest, which is added to the current
            // time to get an absolute ready time.
            m_Info.m_QuestReadyTime = DateTime.Now.Add(packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime);
            ResetQuest();
            // The completion time and NORMAL state are set before ChangeHouse, so the
            // CheckEcoPoint in its load callback passes both early-return checks.
            m_BuildCompleteTime = DateTime.Now;
            m_GrowingStep = 3;
            ChangeState(HouseState.NORMAL);

            ChangeHouse(true);

            WaitForQuest();
            view_BuildInfo.SetActive(false);
            LevelupContentsManager.MandBuildComplete(packet.Data.HouseId);

            model_NormalQuest.RefreshQuest(true);

            MandTalkManager.Refresh();
		}
		else
		{
			Debug.Log ("HouseBuildCompleteWithCashResponse " + (HouseBuildCompleteWithCashResponse.Result)packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Converts the local position to integer tile coordinates, stores them in m_Pos and snaps the
	/// building onto that tile.
	/// </summary>
	public void Reposition () {
		float MapX = this.transform.localPosition.x;
		float MapY = this.transform.localPosition.y;
		float XYY = -MapY / Mathf.Tan (0.47123888f);

		float XxY;
		float YxY;
		int X;
		int Y;
		if (MapX < 0) {
			XxY = (XYY - -MapX) / 2f;
			YxY = (XYY + -MapX) / 2f;
		} else {
			XxY = (XYY + MapX) / 2f;
			YxY = (XYY - MapX) / 2f;
		}
		// The two axes are divided by the cosine of the angle constant and by 42.5, then cast to
		// int, which truncates toward zero.
		X = (int)(XxY / Mathf.Cos(0.47123888f) / 42.5f);
		Y = (int)(YxY / Mathf.Cos(0.47123888f) / 42.5f);

		m_Pos = new Point(X, Y);

		// Example: tile X=2, Y=1 snaps to x = 76-38 = 38 and y = -38-19-19 = -76.
		this.transform.localPosition = new Vector3 (X * 38 - Y * 38, -(X * 19) - Y * 19 - 19,this.transform.localPosition.z);
	}

    /// <summary>
    /// Reads an "AxB" footprint, or uses 4x4 for a town hall, and sizes the three box colliders at
    /// 50 units per tile.
    /// </summary>
    private void SetSize()
    {
        string sizeStr = string.Empty;
        if (m_IsTownHall)
            sizeStr = "4x4";
        else
        {
            SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", m_Info.HouseId), false, new string[] { "size" });
            qr.Step();
            sizeStr = qr.GetString("size");
            qr.Release();
        }

        // Example: "3x2" gives colliders of 150x100 with offset (50,25), which keeps the first
        // tile's centre at the local origin.
        int sizeX = int.Parse(sizeStr.Split('x')[0]);
        int sizeY = int.Parse(sizeStr.Split('x')[1]);

        m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(sizeX, sizeY);
		m_Size = new Size(sizeX, sizeY);

        BoxCollider2D pathCol = m_go_PathCollider.GetComponent<BoxCollider2D>();
        BoxCollider2D landCol = m_go_LandCollider.GetComponent<BoxCollider2D>();
        BoxCollider2D colorCol = m_go_MainCollider_colorized.GetComponent<BoxCollider2D>();

        colorCol.size = new Vector2(sizeX * 50, sizeY * 50);
        colorCol.offset = new Vector2((colorCol.size.x - 50) / 2, (colorCol.size.y - 50) / 2);

        pathCol.size = new Vector2(sizeX * 50, sizeY * 50);
        pathCol.offset = new Vector2((pathCol.size.x - 50) / 2, (pathCol.size.y - 50) / 2);

        landCol.size = new Vector2(sizeX * 50, sizeY * 50);
        landCol.offset = new Vector2((landCol.size.x - 50) / 2, (landCol.size.y - 50) / 2);
    }

    /// <summary>
    /// Polls once per frame until m_QuestReadyTime passes, so a ready time moved later keeps it
    /// waiting.
    /// </summary>
    private IEnumerator local_WaitForQuest()
    {
        Debug.Log("local_WaitForQuest");
        //wating for quest ready
        while (m_Info.m_QuestReadyTime > DateTime.Now)
        {
            yield return null;
        }

        // If the upgrade view is open on this building, it is reloaded now that the quest is
        // ready.
        if (RootviewDictionary.Upgrade != null && RootviewDictionary.Upgrade.gameObject.activeSelf && RootviewDictionary.Upgrade.m_SelectedHouse == this)
        {
            RootviewDictionary.Upgrade.Reload();
        }

        if (m_QuestEnabled)
            ShowQuestButton();
        else
            m_btn_Quest.SetActive(false);
    }
}
