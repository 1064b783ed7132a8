/*
 * Builds a friend's town in the scene from the data in m_FriendTownInfo and then shows the
 * friend-visit UI. CitySetting finds the scene parents once, creates an Executor with eleven
 * ordered steps on the first call, and starts it. Each step ends by calling
 * m_Executor.ExecuteNext, so the chain only moves on when a step finishes. Two steps wait on
 * asynchronous work: character-atlas loading and the help-state network reply. PlayOpen reads
 * m_ViewNum and m_SinkNum, which the caller must set beforehand, to pick the friend entry shown in
 * the UI.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using UnityEngine;

/// <summary>
/// 친구 도시 정보들을 참조해서 도시를 건설한다.
/// </summary>
public class MakeCity_Friend : MonoBehaviour {

    /// <summary>
    /// 도시 건설 실행자
    /// </summary>
    public Executor m_Executor;

    /// <summary>
    /// Guards the parameterless Init so the scene parents are looked up only once; ReSetData clears
    /// it so the next CitySetting looks them up again.
    /// </summary>
    private bool m_Init;
    /// <summary>
    /// [셋팅 정보] House타입의 Game Object들의 Parent.
    /// </summary>
    private GameObject m_Houses; 

    /// <summary>
    /// [셋팅 정보] Factory타입의 Game Object들의 Parent.
    /// </summary>
    private GameObject m_Factories; 

    /// <summary>
    /// [셋팅 정보] Decoration 타입의 Game Object들의 Parent.
    /// </summary>
    private GameObject m_Decoes; 

	/// <summary>
	/// [셋팅 정보] 메인카메라
	/// </summary>
	private cam_Main m_MainCam ; 

    /// <summary>
    /// 친구 유저 정보..
    /// </summary>
    [HideInInspector]
    public UserTownInfomation m_FriendTownInfo = new UserTownInfomation() ; 
    /// <summary>
    /// 친구의 친구 리스트 정보
    /// </summary>
    [HideInInspector]
    public List<UserFriendMyFriendList> m_MyFriendsList;
    /// <summary>
    /// 친구 검색 리스트 정보
    /// </summary>
    [HideInInspector]
    public List<UserFriendSearchList> m_SearchFriendsList;
    /// <summary>
    /// 받을 대기중인 친구 리스트 정보
    /// </summary>
    [HideInInspector]
    public List<UserFriendHopeList> m_HopeFriendsList;
    /// <summary>
    /// 선택된 친구의 리스트 인덱스
    /// </summary>
    [HideInInspector]
    public int m_SinkNum;
    /// <summary>
    /// 친구의 UID 
    /// </summary>
    [HideInInspector]
    public long m_FriendUserKey;
    /// <summary>
    /// 친구인지 
    /// </summary>
    [HideInInspector]
    public bool m_MyFriend;
    /// <summary>
    /// 돕기 상태 여부
    /// </summary>
    [HideInInspector]
    public bool m_Help;
    /// <summary>
    /// 실행된 경로를 체크하기 위한 변수
    /// </summary>
    [HideInInspector]
    public bool m_FriendInvite;
    /// <summary>
    /// 실행된 경로를 체크하기 위한 변수
    /// </summary>
    [HideInInspector]
    public int m_ViewNum;
    /// <summary>
    /// 유저 아바타 설정 여부
    /// </summary>
    [HideInInspector]
    public bool m_SettingUser = false;
    /// <summary>
    /// Chooses the ending of PlayOpen2: when true the circus train sequence starts, otherwise the
    /// camera jumps straight to the TownHall.
    /// </summary>
    [HideInInspector]
    public bool m_TrainAni = true;
    [HideInInspector]
    public int m_HopeCount;
    /// <summary>
    /// Caches the House, Factory and Decoration parents and the main camera; InActiveObjects,
    /// DestroyObjects and HouseCheckEco all dereference these, so it must run before the executor
    /// chain starts.
    /// </summary>
    private void Init()
    {
        var viewport = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects");
        m_Houses = ObjectFinder.Seek(viewport, "Houses");
        m_Factories = ObjectFinder.Seek(viewport, "Factories");
        m_Decoes = ObjectFinder.Seek(viewport, "Decoes");

        var camObj = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main");
        m_MainCam = camObj.GetComponent<cam_Main>();
    }
    /// <summary>
    /// Clearing m_SettingUser makes PlayOpen set the user avatar again, and clearing m_Init makes
    /// CitySetting re-find the scene parents on its next call.
    /// </summary>
    public void ReSetData() {
        m_SettingUser = false;
        m_Init = false;
    }

    /// <summary>
    /// 도시 건설 절차 설정
    /// </summary>
    public void CitySetting()
    {
		// The loading screen is shown before any step runs; in the shown code it is hidden again
		// only in the non-train branch of PlayOpen2.
		LoadingMonitor.Activate() ;
        // This parameterless Init has to run before ExecuteNext, because the first executor step
        // calls InActiveObjects, which reads m_Houses, m_Factories and m_Decoes.
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        if (m_Executor == null)
        {
            m_Executor = new Executor();

            // Step order matters: tiles and buildings from SettingMap exist before houses and
            // factories get their info, the walkable check runs after factories, and the A* scan
            // in SettingBasicFactory runs after everything is placed. Execution(Init) binds to the
            // overload that takes an Execution.Delegate.
            m_Executor.Add(new Execution(Init));
            m_Executor.Add(new Execution(UnloadAssets));
            m_Executor.Add(new Execution(SettingTownhall));
            m_Executor.Add(new Execution(SettingBuilding));
            m_Executor.Add(new Execution(SettingMap));
            m_Executor.Add(new Execution(LoadHelpState));
            m_Executor.Add(new Execution(SettingHouse));
            m_Executor.Add(new Execution(SettingFactory));
            m_Executor.Add(new Execution(LoadMapAsset));
            m_Executor.Add(new Execution(SettingBasicFactory));
            m_Executor.Add(new Execution(PlayOpenning));
        }
        else
        {
            // On later visits the chain built on the first call is reused, and Reset is called on
            // it before it starts again.
            Reset();
        }

        m_Executor.ExecuteNext();
    }

    #region Excute Delegates
    /// <summary>
	/// 도시 건설에 필요한 상수값 설정
	/// </summary>
	private void Init ( Execution.Delegate arg_Delegate )
    {
        // Reads the 'dandelion' row of the local ActiveContents table; any "active" value other
        // than "y" hides the Dandelion object.
        var localTable = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ActiveContents", "content='dandelion'", false, "*");
        localTable.Step();
        if (!localTable.GetString("active").Equals("y"))
        {
            // 민들레 이벤트가 비활성화면 숨긴다.
            ObjectFinder.Seek(GameObject.Find("Objects"), "Dandelion").SetActive(false);
        }
        localTable.Release();
        // 초기화
        LoadingMonitor.ChangeCurrentTaskDescription ( TextConvertor.Load ( 909 ) ) ;
        // Hides every house except the TownHall, and every factory and decoration, from the
        // previous town so the friend's objects can be laid out fresh.
        InActiveObjects ( ) ;
        VFXManager.Initialize ( ) ;
        MapManager.Initialize ( ) ;

        // 카메라 설정
        ObjectFinder.Seek ( GameObject.Find ( "Cameras" ) , "cam_Main" ).GetComponent < cam_Main > ( ).SetSize ( ) ;

        // 터치 영역 설정
        ObjectFinder.Seek ( GameObject.Find ( "System" ) , "Tools" , "GlobalTouchEventHandler" ).GetComponent < globaltouchenvethandler_City > ( ).SetSize ( ) ;

        // 에셋 언로딩
        Resources.UnloadUnusedAssets ( ) ;

        // 가비지 콜렉션
        GC.Collect ( ) ;

        // This step does not advance on its own; the chain moves on only when the resource pool
        // calls this callback after the character assets are loaded.
        AssetResourcePool.delegate_Atlas_Next atlas_next = ( ) =>
        {
            m_Executor.ExecuteNext(); ;
        };

        // 캐릭터 리소스 풀에 캐릭터 에셋 올림
        Undisposables.m_ResourcePool.Initialize_Char ( atlas_next ) ;
    }

    /// <summary>
    /// 불필요 에셋 언로딩
    /// </summary>
    private void UnloadAssets ( Execution.Delegate arg_Delegate )
    {
        // 스파인 데이터 언로딩
        Undisposables.m_ResourcePool.UnloadSpineData ( ) ;
        
        // 다음 실행자
        m_Executor.ExecuteNext ( ) ;
    }

    /// <summary>
	/// 기본 공장(레몬즙 가판대, 자수 공예소)의 재료 갯수를 업로드함
	/// </summary>
	private void SettingBasicFactory ( Execution.Delegate arg_Delegate )
    {
        // 파운드리
        var basicFactories = m_FriendTownInfo.BasicFactories;

        #region 기본 공장 로드
        // Child i of BasicFactories matches the data entry whose BasicFactoryId is i + 1, so child
        // 0 pairs with id 1 and child 1 with id 2.
        var sigongjangs = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories").transform;

        GameObject _tempObj;
        for (int i = 0; i < sigongjangs.childCount; i++)
        {
            var sigongjang = sigongjangs.GetChild(i).GetComponent<BasicFactory>();

            // Init runs only on factories not yet initialised, so repeat visits do not initialise
            // them twice.
            if (!sigongjang.m_Init)
            {
                sigongjang.Init();
            }

            // 버튼 끄기
            sigongjang.ActiveButton(false);

            // 완성된 이펙트 끄자
            sigongjang.m_ProductComplete.SetActive(false);

            // Each basic factory must have its Spine animation object at child index 1. It is
            // first reset to "Building" and switches to "Ready" only if the friend's data holds a
            // matching factory id.
            _tempObj = sigongjangs.GetChild(i).GetChild(1).gameObject;
            _tempObj.GetComponent<SkeletonAnimation>().AnimationName = "Building";
            _tempObj.GetComponent<SkeletonAnimation>().Initialize(true);

            for (int j = 0; j < basicFactories.Count; j++)
            {
                // When an entry matches, the whole BasicFactories list is assigned, not just the
                // matching entry, and the loop stops at the first match.
                if (basicFactories[j].BasicFactoryId == i + 1)
                {
                    sigongjang.BasicFactories = basicFactories;

                    // 버튼 끄기
                    sigongjang.ActiveButton(false);

                    // 완성된 이펙트 끄자
                    sigongjang.m_ProductComplete.SetActive(false);

                    _tempObj = sigongjangs.GetChild(i).GetChild(1).gameObject;
                    _tempObj.GetComponent<SkeletonAnimation>().AnimationName = "Ready";
                    _tempObj.GetComponent<SkeletonAnimation>().Initialize(true);
                    break;
                }
            }
        }
        #endregion

        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(912));

        // 길찾기 스캔
        GameObject.Find("AStar").GetComponent<AstarPath>().Scan();

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// 타운홀 설정
    /// </summary>
    private void SettingTownhall ( Execution.Delegate arg_Delegate )
    {
        TownHallManager.prop_Level = m_FriendTownInfo.TownHallData.Level ;
        TownHallManager.prop_IsUpgrading = m_FriendTownInfo.TownHallData.IsUpgrading ;
        // Casting TotalSeconds to int drops the fractional part, so a left time of 90.7 seconds is
        // stored as 90.
        TownHallManager.prop_UpgradeLeftTime = ( int )m_FriendTownInfo.TownHallData.UpgradeLeftTime.TotalSeconds ;
        TownHallManager.prop_MakeCoinLeftTime = ( int ) m_FriendTownInfo.TownHallData.MakeCoinLeftTime.TotalSeconds;
        // The selected uid is passed on as the skin level.
        TownHallManager.prop_SkinLevel = m_FriendTownInfo.TownHallData.SeledtedUid;
        TownHallManager.LoadTownHall ( ) ;
        // Resizes the town map to the friend's map width and height after the TownHall is loaded.
        TownHallManager.RefreshMap ( m_FriendTownInfo.MapSize.Width , m_FriendTownInfo.MapSize.Height );
        m_Executor.ExecuteNext ( ) ;
    }

    /// <summary>
    /// 건물 설정
    /// </summary>
    private void SettingBuilding ( Execution.Delegate arg_Delegate )
    {
		var building = ObjectFinder.Seek ( GameObject.Find("Viewport") , "Objects" , "Buildings" );

		// 보물 상점
        var wandering_merchant = ObjectFinder.Seek ( building , "WanderingMerchant" ).GetComponent<WanderingMerchant> ( );
		wandering_merchant.prop_Level = m_FriendTownInfo.MerchantWandererHouse.Level ;

		// 선술집
        var tavern = ObjectFinder.Seek(building, "Tavern").GetComponent<Tavern>();
		tavern.prop_Level = m_FriendTownInfo.TreasureHallData.Level;


		m_Executor.ExecuteNext ( ) ;
    }

    /// <summary>
    /// 맵 설정
    /// </summary>
    private void SettingMap ( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(910));

        var map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
        // Every map piece gets a tile; a piece whose tile is empty is created with tile id 0,
        // keeping its reverse flag.
        for (int i = 0; i < m_FriendTownInfo.MapPieces.Count; ++i)
        {
            // 타일 로드.
            if (!m_FriendTownInfo.MapPieces[i].IsEmptyTile())
                map.CreateBuilding(BuildingTypes.TILE, m_FriendTownInfo.MapPieces[i].MapPieceIndex, m_FriendTownInfo.MapPieces[i].TileId, m_FriendTownInfo.MapPieces[i].TileReverse);
            else
                map.CreateBuilding(BuildingTypes.TILE, m_FriendTownInfo.MapPieces[i].MapPieceIndex, 0, m_FriendTownInfo.MapPieces[i].TileReverse);

            // 건물 로드
            if (!m_FriendTownInfo.MapPieces[i].IsEmptyBuilding())
            {
                // A building is created only when the piece holds one, using the piece's own
                // building type, id and mirror flag.
                map.CreateBuilding(m_FriendTownInfo.MapPieces[i].BuildingType, m_FriendTownInfo.MapPieces[i].MapPieceIndex, m_FriendTownInfo.MapPieces[i].BuildingId, m_FriendTownInfo.MapPieces[i].BuildingReverse);
            }
        }

        m_Executor.ExecuteNext();
    }

    /// <summary>
    /// 공장 설정
    /// </summary>
    private void SettingFactory ( Execution.Delegate arg_Delegate )
    {
        var map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();

        for (int i = 0; i < m_FriendTownInfo.FactoriesOnMap.Count; ++i)
        {
            map.SetFactoryInfo(m_FriendTownInfo.FactoriesOnMap[i]);
        }

        // Walkability is recalculated once, after every factory has received its info.
        map.CheckTileWalkableAll();
        m_Executor.ExecuteNext();
    }

    /// <summary>
	/// 주택 설정
	/// </summary>
	private void SettingHouse ( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(911));

        var map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
        for (int i = 0; i < m_FriendTownInfo.HousesOnMap.Count; ++i)
        {
			map.SetHouseInfo ( m_FriendTownInfo.HousesOnMap[i] ) ;
        }
        m_Executor.ExecuteNext();
    }

    private void LoadMapAsset(Execution.Delegate arg_Delegate)
    {
        // 오브젝트 애셋 로드
        var map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
        // Loads the object assets after the houses and factories have been given their info in the
        // two previous steps.
        map.LoadObjectAsset();

        // Runs after the houses are placed, because it counts which house objects are active.
        HouseCheckEco();

        // 다음 실행자
        m_Executor.ExecuteNext();
    }
    private void LoadHelpState(Execution.Delegate arg_Delegate)
    {
        // With no friend list there is nothing to ask the server, so the help flag is cleared and
        // the chain moves on at once.
        if(m_MyFriendsList == null)
        {
            m_Help = false;
            m_Executor.ExecuteNext();
            return;
        }
        // Asks the server about help state for the entry at m_SinkNum in m_MyFriendsList; the
        // chain waits here until the response handler runs.
        var request = new FriendUserMandGiveHelpCheckRequest();
        request.FriendUserKey = m_MyFriendsList[m_SinkNum].FriendUserKey;
        request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<FriendUserMandGiveHelpCheckRequest, FriendUserMandGiveHelpCheckResponse>(request,
								   new PacketParserObjectEx<BinaryPacket<FriendUserMandGiveHelpCheckResponse>, PacketBinaryHeader, FriendUserMandGiveHelpCheckResponse>.PacketHandler(
									   response_FriendUserMandGiveHelpCheckResponse));
    }
    #region Packet
    /// <summary>
    /// 돕기 상태 체크 요청에 대한 Response 핸들러
    /// </summary>
    /// <param name="packet"> 돕기 상태 체크 Response 패킷 </param>
    private void response_FriendUserMandGiveHelpCheckResponse(BinaryPacket<FriendUserMandGiveHelpCheckResponse> packet)
    {
        // A result of 0 is success: the transaction serial is taken from the reply and the help
        // flag from IsHelpCheck.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            m_Help = packet.Data.IsHelpCheck;
            m_Executor.ExecuteNext();
        }
        else
        {
            // On any other result the code is logged, help is treated as off, and the chain still
            // advances.
            UnityEngine.Debug.Log("FriendUserMandGiveHelpResponse " + (FriendUserMandGiveHelpCheckResponse.Result)packet.Data.ResultNumber);   
            m_Help = false;
            m_Executor.ExecuteNext();
        }
    }
    #endregion
    /// <summary>
    /// 건물 애니메이션 재생
    /// </summary>
    private void PlayOpenning ( Execution.Delegate arg_Delegate )
    {
        LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(913));
        // PlayOpen advances the executor itself after the UI is set up.
        PlayOpen();
    }

    /// <summary>
    /// 다음 실행자 실행
    /// </summary>
    private void ExcutorNext()
    {
        m_Executor.ExecuteNext();
    }
    #endregion

    /// <summary>
    /// 실행자 초기화
    /// </summary>
    public void Reset()
    {
        m_Executor.Reset();
    }

    #region Private
    /// <summary>
    /// 물건 숨기기
    /// </summary>
    public void InActiveObjects()
    {
        // Houses are scanned only when there is more than one child, so a lone child is left as it
        // is. Each non-TownHall child name must parse as an int house uid; it is used to look up
        // the mandrake id, which is then disabled.
        if (m_Houses.transform.childCount > 1)
        {
            for (int i = 0; i < m_Houses.transform.childCount; i++)
            {
                // 타운홀은 숨기지 않음.
                if (m_Houses.transform.GetChild(i).name != "TownHall")
                {
                    m_Houses.transform.GetChild(i).gameObject.SetActive(false);
                    var getDBtabe = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", "uid=" + int.Parse(m_Houses.transform.GetChild(i).name), false, "mandrakeid");
                    getDBtabe.Step();

                    // [INFO] Disable된 Mandrake는 더 이상 업데이트 하지 않도록 한다.
                    MandrakeManager.Disable(getDBtabe.GetInteger("mandrakeid"));
                    getDBtabe.Release();
                }
            }
        }
        // All factory and decoration children are hidden, with no exception.
        if (m_Factories.transform.childCount != 0)
        {
            for (int i = 0; i < m_Factories.transform.childCount; i++)
            {
                m_Factories.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        if (m_Decoes.transform.childCount != 0)
        {
            for (int i = 0; i < m_Decoes.transform.childCount; i++)
            {
                m_Decoes.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void DestroyObjects()
    {
        // Removes only the objects that are still inactive, meaning those hidden by
        // InActiveObjects and not used again by the friend's town. Object.Destroy takes effect at
        // the end of the frame, so childCount stays stable during these loops.
        for (int i = 0; i < m_Houses.transform.childCount; i++)
        {
            if (m_Houses.transform.GetChild(i).name != "TownHall")
            {
                if(!m_Houses.transform.GetChild(i).gameObject.activeSelf)
                    UnityEngine.Object.Destroy(m_Houses.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < m_Factories.transform.childCount; i++)
        {
            if (!m_Factories.transform.GetChild(i).gameObject.activeSelf)
                UnityEngine.Object.Destroy(m_Factories.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_Decoes.transform.childCount; i++)
        {
            if (!m_Decoes.transform.GetChild(i).gameObject.activeSelf)
                UnityEngine.Object.Destroy(m_Decoes.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Calls CheckEcoPoint(false) on about half of the active houses that come after the last
    /// inactive child.
    /// </summary>
    void HouseCheckEco()
    {
        // 하우스 생성되어있는거 세기
        int houseCount = 0;
        // 활성화 되어있지 않은 마지막 하우스 번호 캐치
        int activeNum = 0;
        // houseCount counts active children, including the TownHall; activeNum ends as the index
        // of the last inactive child, or 0 if none is inactive.
        for (int i = 0; i < m_Houses.transform.childCount; i++)
        {
            if (m_Houses.transform.GetChild(i).gameObject.activeSelf)
            {
                houseCount++;
            }
            else
            {
                activeNum = i;
            }
        }
        // Example: with 10 children, indices 0 to 3 inactive and 4 to 9 active, houseCount is 6
        // and activeNum is 3, so the bound is 6/2 + 3 = 6 and indices 4, 5 and 6 are checked. The
        // division is integer, so 5 active houses give 2.
        for (int i = activeNum; i < m_Houses.transform.childCount; i++)
        {
            if (m_Houses.transform.GetChild(i).gameObject.activeSelf) { 
                if (m_Houses.transform.GetChild(i).name != "TownHall")
                {
                    // 반만큼 생각을 해주자
                    if ((houseCount / 2 ) + activeNum >= i )
                    {
                    m_Houses.transform.GetChild(i).GetComponent<House>().CheckEcoPoint(false);
                    }
                }
            }
        }
    }
    #endregion

    #region Excuted
    /// <summary>
    /// 도시 건설이 끝난 후 적용될 로직
    /// </summary>
    private void PlayOpen ( )
    {
        // UI 자연스럽게 보여주기
		rootview_UserInfo userInfo = ObjectFinder.Seek ( GameObject.Find ( "UI" ) , "rootview_UserInfo" ).GetComponent < rootview_UserInfo > ( );
        userInfo.init();
        rootview_MenuBar menuBar = ObjectFinder.Seek ( GameObject.Find ( "UI" ) , "rootview_MenuBar" ).GetComponent < rootview_MenuBar > ( );
        menuBar.Init();
        userInfo.ViewFriend(true);
        menuBar.ViewFriend(true);
        // The user avatar is set only once until ReSetData clears m_SettingUser.
        if (!m_SettingUser) {
            m_SettingUser = true;
            userInfo.SetUserAvatar(UserInfoManager.m_CharacterIdentity);
        }
        // m_ViewNum picks the source list: 1 for my friends, 2 for search results, 3 for pending
        // requests, with m_SinkNum as the index into it. Any other value leaves m_FriendUserKey
        // and the friend panels unchanged.
        if(m_ViewNum == 1)
        {
            m_FriendUserKey = m_MyFriendsList[m_SinkNum].FriendUserKey;
            userInfo.SettingFriendInfo(m_MyFriendsList, m_SinkNum);
            menuBar.SettingFriendMenu(m_MyFriendsList, m_SinkNum);
        }
        else if(m_ViewNum == 2)
        {
            m_FriendUserKey = m_SearchFriendsList[m_SinkNum].FriendUserKey;
            userInfo.SettingFriendInfo(m_SearchFriendsList, m_SinkNum);
            menuBar.SettingFriendMenu(m_SearchFriendsList, m_SinkNum);
        }
        else if(m_ViewNum == 3)
        {
            m_FriendUserKey = m_HopeFriendsList[m_SinkNum].HopeUserKey;
            userInfo.SettingFriendInfo(m_HopeFriendsList, m_SinkNum);
            menuBar.SettingFriendMenu(m_HopeFriendsList, m_SinkNum);
        }

        // The camera and board sequence runs only when m_FriendInvite is set.
        if(m_FriendInvite)
            StartCoroutine(PlayOpen2());
 
        m_Executor.ExecuteNext ( ) ;
    }
    /// <summary>
    /// 카메라 연출 ( 타운홀 중점으로 바뀌는거 ) 
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayOpen2 ( )
    {
        // Clears the objects left inactive by InActiveObjects, then hides the quest button and
        // quest icons for the visit.
        DestroyObjects();   
		MapManager.EnableQuestButton(false, true);

        MandrakeManager.SetActiveQuestIcon(false);

        // Waits two seconds before the achievement, board and camera work.
        yield return new WaitForSeconds(2.0f);
        #region 업적 09.27
        
        if ( SNSLoginInfo.m_BenderType == VELROVIK.BenderTypes.FACEBOOK_ACCOUNT )
        {
            Social.ReportProgress ( "achievement_visitor" , 100.0d , null ) ;
        }
        #endregion
		var board = GameObject.Find("Board").GetComponent<Board>();
		board.Init();
		board.Setting_Board();

        // 서커스 열차 연출 한번만 시작하도록
        if (m_TrainAni)
        {
            var train = ObjectFinder.Seek(GameObject.Find("Misc"), "Train").GetComponent<Train>();
            train.Train_Ready();
        }
        else
        {
            // 타운홀로 카메라 이동
            var _ObjsLocalPosition = ObjectFinder.Seek ( m_Houses , "TownHall" );
            // Puts the user character 20 units above the TownHall's local position, then focuses
            // the camera on the TownHall.
            ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Characters", "UserCharacter").transform.localPosition = _ObjsLocalPosition.transform.localPosition + new Vector3(0, 20, 0) ;
            // Afterwards the loading screen is closed and the camera is refreshed.
            m_MainCam.FocusToObject ( _ObjsLocalPosition );
            LoadingMonitor.FriendDeactivate();

            // 회색필터 배경 색 바뀜 현상 해결하기 위해 강제로 Camera Size를 업데이트
            m_MainCam.Refresh() ;
        }
    }
    #endregion
}
