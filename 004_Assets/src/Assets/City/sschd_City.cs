/*
 * Runs the city scene's start-up. Start queues about thirty load steps on an Executor in a fixed
 * order, and each step advances the queue by calling ExecuteNext. A step either finishes at once
 * or sends a server request; its response handler copies the result into static managers or scene
 * components, stores the returned TransactionSerial for the next request, and only then advances.
 * In the handlers shown, a failed response logs or shows a message box and does not advance, so
 * loading stops there. Separately, pause and resume credit basic factories with production made
 * while the app was away, and event products are filtered, downloaded and cached on disk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene component whose Start begins loading. Most scene objects are found by hierarchy path
/// through ObjectFinder.Seek each time they are needed, rather than kept in fields.
/// </summary>
public class sschd_City : MonoBehaviour {
	/// <summary>
	/// One event product row, read by SetEventList from the CashShop_NormalType or
	/// CashShop_RecordType local table. The yes/no flags are kept as strings; only is_enable is
	/// tested, against "Y". uid is matched against the server's event list and also selects bit
	/// uid-1 of the buy-record bit list.
	/// </summary>
	public class Data {
		public int uid;
		public string is_enable;
		public string is_event;
		public string is_unlimited_buy;
		public string cost_type;
		public int cost_amount;
		/// <summary>
		/// Filled from the android_price column, not from a column named cost_format.
		/// </summary>
		public string cost_format;
		public string reward_currency_type;
		public int reward_currency_amount;
		public string reward_item;
		/// <summary>
		/// sprite_name and thumb_name are file stems: LoadEventTexture builds "&lt;name&gt;.png"
		/// from them both for the download URL and for the cache file.
		/// </summary>
		public string sprite_name;
		public string thumb_name;
		public string push;
	}

	/// <summary>
	/// Load-step queue, built once by SettingMyTown and reset on later runs. It is also handed to
	/// Tavern, WanderingMerchant, MailRefreshLooper and FCM, which end their steps by advancing it.
	/// </summary>
	public Executor m_Executor;
	public Executor m_ReturnExecutor;
	/// <summary>
	/// Number of map-piece pages, taken from the basic user-data response; tile loading requests
	/// pages 0 through this count minus one.
	/// </summary>
	int m_TilePageCount;
	/// <summary>
	/// Page index sent by the next tile request. It goes up by one per response and returns to 0
	/// when SettingMyTown runs again.
	/// </summary>
	int m_CurrentTilePageCount;
	/// <summary>
	/// Set by the first successful event-list response. It is never cleared in this class, so
	/// SetEventList runs only once for the life of this object.
	/// </summary>
	bool m_Next;

	//for check pause timer
	System.TimeSpan m_PauseTime;
	/// <summary>
	/// Wall-clock ticks saved at pause and at resume; their difference is the time away used to
	/// credit factory output.
	/// </summary>
	System.TimeSpan m_ResumeTime;

	/// <summary>
	/// Cached in Awake from the friend component under Undisposables.
	/// </summary>
	MakeCity_Friend m_Friend;
	[HideInInspector]
	public List<VELROVIK.ShareDataFormat.UserCashShopEventProduct> m_ServerEventList;
	[HideInInspector]
	public SyleRen.BitList m_CashBuyRecord;
	[HideInInspector]
	public SyleRen.BitList IllustData;
	[HideInInspector]
	public List<Data> m_Event = new List<Data>();
	[HideInInspector]
	public List<string> m_EventImg = new List<string>();
	[HideInInspector]
	public List<UITexture> m_EventThumb = new List<UITexture>();
	[HideInInspector]
	public List<VELROVIK.ShareDataFormat.UserBasicFactoryData> BasicFactories = new List<VELROVIK.ShareDataFormat.UserBasicFactoryData>();

	void Awake()
	{
		// Searches the persistent Undisposables object for the friend component once, before Start
		// runs.
		m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
	}

	void Start()
	{
		// The morning background music starts before loading, so it plays behind the loading
		// screen.
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.MORNING);
		SettingMyTown();
	}

	/// <summary>
	/// Pause saves the time and closes the basic-factory reward view. Resume works out how many
	/// items each running basic factory finished while away and moves its next-item time to match.
	/// </summary>
	void OnApplicationPause(bool arg_Flag)
	{
		if(arg_Flag)
		{
			DebugHelper.Log("Pause");
			// Wrapped as a TimeSpan so the resume branch can subtract the two times directly.
			m_PauseTime = new System.TimeSpan(System.DateTime.Now.Ticks);

			// Looks through the UI root's direct children for an instantiated basic-factory view,
			// matching by name substring.
			GameObject tObject = ObjectFinder.Seek(GameObject.Find("UI"));
			bool hasRewardUI = false;
			for (int i = 0; i < tObject.transform.childCount; i++)
			{
				if(tObject.transform.GetChild(i).name.Contains("rootview_BasicFactory"))
				{
					hasRewardUI = true;
					break;
				}
			}

			if (hasRewardUI)
			{
				hasRewardUI = false;
				// Looks the view up again by its exact clone name and hides it only if it is
				// active.
				GameObject t = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_BasicFactory(Clone)");
				if(t.activeSelf)
				{
					t.GetComponent<rootview_BasicFactory>().Hide();
				}
			}
		}
		else
		{
			DebugHelper.Log("Resume");
			m_ResumeTime = new System.TimeSpan(System.DateTime.Now.Ticks);
			// Skipped until response_BasicFactory has filled the list, so a pause during loading
			// credits nothing.
			if(BasicFactories.Count != 0)
			{
				// Child i under BasicFactories stands for the factory whose BasicFactoryId is i+1.
				Transform tObjects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories").transform;
				for (int i = 0; i < tObjects.childCount; i++)
				{
					for (int j = 0; j < BasicFactories.Count; j++)
					{
						if(BasicFactories[j].BasicFactoryId == i+1)
						{
							// Time the app was away.
							System.TimeSpan tPauseResumeTime = m_ResumeTime - m_PauseTime;
							// Time the factory component still had left on its current item,
							// compared with the time away.
							System.TimeSpan tPauseLeftTime = tObjects.GetChild(i).GetComponent<BasicFactory>().cTime;
							// Only credits factories whose current item would have finished during
							// the pause. Otherwise nothing changes and the component's own timer
							// continues.
							if(tPauseLeftTime < tPauseResumeTime)
							{
								// Items made while away. Example: away 100 s, 10 s left, 60 s per
								// item: (100-10)/60 = 1 whole item after the current one, plus 1
								// for the current one, so 2.
								int tCount = (int)((tPauseResumeTime - tPauseLeftTime).TotalSeconds / BasicFactories[j].OneOfMakeItemTime.TotalSeconds) + 1;
								// Progress already made on the next item: in the same example 90 %
								// 60 = 30 s, so that item is due 60-30 = 30 s from now.
								System.TimeSpan tLeftTime = System.TimeSpan.FromSeconds((tPauseResumeTime - tPauseLeftTime).TotalSeconds % BasicFactories[j].OneOfMakeItemTime.TotalSeconds);
								// The component's list is indexed by j here. response_BasicFactory
								// gives every component the same list object, so index j names the
								// same factory in both lists.
								int tResult = tCount + tObjects.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].CompletedResourceItemCount;

								// The total is capped at MaxMakeStorage. A negative sum is also
								// replaced by the cap.
								if(tObjects.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].MaxMakeStorage < tResult || tResult < 0) tResult = tObjects.GetChild(i).GetComponent<BasicFactory>().BasicFactories[j].MaxMakeStorage;
								tObjects.GetChild(i).GetComponent<BasicFactory>().ResetCount(tResult);
								tObjects.GetChild(i).GetComponent<BasicFactory>().aTime = System.DateTime.Now.Add(BasicFactories[j].OneOfMakeItemTime - tLeftTime);
								// Stops searching once a matching factory has been credited.
								break;
							}
						}
					}
				}
			}
		}
	}

	void OnApplicationQuit()
	{
		DebugHelper.Log("Quit");
	}

	/// <summary>
	/// Starts or restarts the load sequence. Order matters: asset bundles and the local DB come
	/// before anything that reads them, and LoadUserInfo sets m_TilePageCount before LoadTileMap
	/// pages through it. LoadEventList fills m_Event before LoadEventImage reads it, and
	/// PlayOpenning runs last.
	/// </summary>
	public void SettingMyTown()
	{
		ESCWindowCloser.MakeEmpty();
		// The loading monitor and its image are set up only on the first entry to the game scene;
		// later runs just show it again.
		if (Undisposables.m_GameSceneisFirst)
		{
			LoadingMonitor.Initialize();
			LoadingMonitor.ChangeLoadingImageFromAsset();
		}
		LoadingMonitor.Activate();
		if(m_Executor == null)
		{
			// Steps given an oncomplete_ method report through the arg_Delegate they receive.
			// Steps given null call m_Executor.ExecuteNext themselves, or from their response
			// handler, or pass the executor to a component that does.
			m_Executor = new Executor();
			m_Executor.Add(new Execution(this.LoadAssetBundles, this.oncomplete_LoadAssetBundles));
			// Its completion is oncomplete_LoadLocalDB, which LoadLocalDB passes straight to
			// LocalDBManager, not to the Execution.
			m_Executor.Add(new Execution(this.LoadLocalDB, null));
			m_Executor.Add(new Execution(this.MakeResourcePool, null));
			m_Executor.Add(new Execution(this.Initialize, this.oncomplete_Initialize));
			m_Executor.Add(new Execution(this.InitializeNetworkManager, null));
			m_Executor.Add(new Execution(this.LoadUserInfo, null));
			m_Executor.Add(new Execution(this.SaveUserInfo, null));
			m_Executor.Add(new Execution(this.LoadLandscape, null));
			m_Executor.Add(new Execution(this.LoadInventory, this.oncomplete_LoadInventory));
			m_Executor.Add(new Execution(this.LoadEventList, null));
			m_Executor.Add(new Execution(this.LoadEventImage, null));
			m_Executor.Add(new Execution(this.LoadConsumableList, null));
			m_Executor.Add(new Execution(this.LoadBasicFactory, null));
			m_Executor.Add(new Execution(this.LoadFriendsList, null));
			m_Executor.Add(new Execution(this.LoadTileMap, null));
			m_Executor.Add(new Execution(this.LoadHouses, null));
			m_Executor.Add(new Execution(this.LoadFactories, null));
			m_Executor.Add(new Execution(this.LoadMapAsset, null));
			m_Executor.Add(new Execution(this.CheckGacha, null));
			m_Executor.Add(new Execution(this.LoadEcoPoints, null));
			m_Executor.Add(new Execution(this.LoadTreasure, null));
			m_Executor.Add(new Execution(this.LoadWanderingMerchant, null));
			m_Executor.Add(new Execution(this.LoadQuestInfo, this.oncomplete_LoadQuestInfo));
			m_Executor.Add(new Execution(this.CheckAchievement, null));
			m_Executor.Add(new Execution(this.LoadIllust, null));
			m_Executor.Add(new Execution(this.LoadMailbox, null));
			m_Executor.Add(new Execution(this.InitializePush, null));
			m_Executor.Add(new Execution(this.CheckHelpList, null));
			m_Executor.Add(new Execution(this.CheckDandelion, null));
			m_Executor.Add(new Execution(this.CheckMinigame, null));
			m_Executor.Add(new Execution(this.PlayOpenning, null));
		}
		else
		{
			// On a re-run the same queue is reused after Reset, and tile paging starts again at
			// page 0.
			m_Executor.Reset();
			m_CurrentTilePageCount = 0;
		}
		// Starts the first queued step. Each later step starts only when the one before it
		// advances the queue.
		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Clears the material slots of the landscape's left and right background sprites.
	/// </summary>
	public void ReleseBackGround()
	{
		GameObject landscape = ObjectFinder.Seek(GameObject.Find("Undisposables"), "Landscape", "Landscape");
		tk2dSprite tBackGroundLeft = ObjectFinder.Seek(landscape, "Background_Left").GetComponent<tk2dSprite>();
		tk2dSprite tBackGroundRight = ObjectFinder.Seek(landscape, "Background_Right").GetComponent<tk2dSprite>();

		// The left renderer's material count bounds the loop for both sides, so the right one must
		// have at least as many slots.
		for (int i = 0; i < tBackGroundLeft.GetComponent<MeshRenderer>().materials.Length; i++)
		{
			tBackGroundLeft.GetComponent<MeshRenderer>().materials[i] = null;
			tBackGroundRight.GetComponent<MeshRenderer>().materials[i] = null;
		}
	}

	/// <summary>
	/// Asks the server for current event products. It is called from the buy-record response, so
	/// m_CashBuyRecord is already set when SetEventList later runs.
	/// </summary>
	public void CheckEventList()
	{
		VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest, VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse>(tPacket, this.response_CashShopEventListResponse);
	}

	/// <summary>
	/// Advances only when arg_Result is true; a false result leaves the queue stopped at this step.
	/// </summary>
	public void oncomplete_Initialize(bool arg_Result, params object[] arg_Params)
	{
		LogMessage.Print("Initializing complete.");
		if(arg_Result == true)
		{
			m_Executor.ExecuteNext();
		}
	}

	/// <summary>
	/// Advances only on success. Failures arrive through onerror_LoadAssetBundles instead.
	/// </summary>
	public void oncomplete_LoadAssetBundles(bool arg_Result, params object[] arg_Params)
	{
		LogMessage.Print("Assetbundle loading complete.");
		if(arg_Result == true)
		{
			m_Executor.ExecuteNext();
		}
	}

	/// <summary>
	/// Called by LocalDBManager.Initialize. Like the others, it advances only on a true result.
	/// </summary>
	public void oncomplete_LoadLocalDB(bool arg_Result, params object[] arg_Params)
	{
		LogMessage.Print("Assetbundle loading complete.");
		if(arg_Result == true)
		{
			m_Executor.ExecuteNext();
		}
	}

	/// <summary>
	/// Runs once the inventory has loaded and sets up the systems that read it. It advances
	/// whatever the result.
	/// </summary>
	public void oncomplete_LoadInventory(bool arg_Result, params object[] arg_Params)
	{
		DebugHelper.Log("LoadInvenotry complete");
		QuestConditionValidator.Initialize();
		NewManager.Initilize();
		VFXManager.Initialize();
		// MapManager is set up only once, even when the sequence runs again.
		if(!MapManager.m_Init)
		{
			MapManager.Initialize();
		}
		m_Executor.ExecuteNext();
	}

	public void oncomplete_LoadMapInfo(packet_recv_fake_RequestMapInfo arg_Packet)
	{
		DebugHelper.Log("MapInfo load");
		m_Executor.ExecuteNext();
	}

	public void oncomplete_LoadTileMap(packet_recv_fake_RequestMapTile arg_Packet)
	{
		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Advances after the quest load whatever the result.
	/// </summary>
	public void oncomplete_LoadQuestInfo(bool arg_Result, params object[] arg_Params)
	{
		m_Executor.ExecuteNext();
	}

	#region [ onerror... ]
	/// <summary>
	/// Error path for the asset-bundle step. It shows a message box and does not advance, so
	/// loading ends here.
	/// </summary>
	public void onerror_LoadAssetBundles(string arg_Message)
	{
		LogMessage.Print(arg_Message);
		MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (1)");
	}
	#endregion

	/// <summary>
	/// Handles the event-product list during loading and in the hourly CheckList loop.
	/// </summary>
	public void response_CashShopEventListResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse.Result.SUCCESS)
		{
			DebugHelper.Log("CashShopEventListResponse.Result.SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// The stored list is replaced on every success, but only the first success rebuilds
			// m_Event.
			m_ServerEventList = packet.Data.CashShopEventProductList;

			if (!m_Next)
			{
				m_Next = true;
				SetEventList();
			}
			// Advancing here is what ends the LoadEventList step, which started with the
			// buy-record request.
			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
		}
	}

	/// <summary>
	/// Stores the collection-book bits and advances; a failure is only logged.
	/// </summary>
	public void response_UserGameDataCollectBookResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			DebugHelper.Log("UserGameDataCollectBookResponse.Result.SUCCESS");

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			IllustData = packet.Data.IllustBookBitList;

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
		}
	}

	/// <summary>
	/// Spreads the basic user data across UserInfoManager, TownHallManager, the tavern, the
	/// wandering merchant and the user character, then advances.
	/// </summary>
	public void response_UserGameDataResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2> packet)
	{
		DebugHelper.Log("* UserGameDataBasicResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2.Result)packet.Data.ResultNumber);
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.prop_Cash = packet.Data.Cash;
			UserInfoManager.prop_Coin = packet.Data.Coin;
			UserInfoManager.prop_Level = packet.Data.Level;
			UserInfoManager.prop_Exp = packet.Data.Exp;
			UserInfoManager.m_NickName = packet.Data.NickName;
			UserInfoManager.m_TownName = packet.Data.TownName;
			UserInfoManager.m_Introduce = packet.Data.SelfIntroduce;
			UserInfoManager.m_Achievement = packet.Data.AchievemenChoice;

			MandTalkManager.SetList(packet.Data.SuddenEventOpenBitList);
			// Logs only the first four bits of the sudden-event list.
			for (int i = 0; i < 4; i++)
			{
				DebugHelper.Log(string.Format("SuddenEventOpenBitList {0} >> {1}", i, packet.Data.SuddenEventOpenBitList.IsEnable(i)));
			}

			// MALE picks one localized text and any other value picks the other.
			UserInfoManager.m_Gender = packet.Data.Gender == VELROVIK.CharacterGender.MALE ? TextConvertor.Load(1216) : TextConvertor.Load(1215);

			// Maps the server's avatar parts onto CharacterIdentity: FaceAccesory becomes
			// m_SkinNum_Glasses and Gear becomes m_SkinNum_Weapon.
			CharacterIdentity tIdentitys = new CharacterIdentity();
			tIdentitys.m_Personality = packet.Data.PersonalityType;
			tIdentitys.m_SkinNum_Dress = packet.Data.Avata.Dress;
			tIdentitys.m_SkinNum_Hair = packet.Data.Avata.Hair;
			tIdentitys.m_SkinNum_Face = packet.Data.Avata.Face;
			tIdentitys.m_SkinNum_Glasses = packet.Data.Avata.FaceAccesory;
			tIdentitys.m_SkinNum_Hat = packet.Data.Avata.Hat;
			tIdentitys.m_SkinNum_Weapon = packet.Data.Avata.Gear;
			Debug.Log("id.m_SkinNum_Dress : " + tIdentitys.m_SkinNum_Dress);
			Debug.Log("id.m_SkinNum_Hair : " + tIdentitys.m_SkinNum_Hair);
			Debug.Log("id.m_SkinNum_Face : " + tIdentitys.m_SkinNum_Face);
			Debug.Log("id.m_SkinNum_Glasses : " + tIdentitys.m_SkinNum_Glasses);
			Debug.Log("id.m_SkinNum_Hat : " + tIdentitys.m_SkinNum_Hat);
			Debug.Log("id.m_SkinNum_Weapon : " + tIdentitys.m_SkinNum_Weapon);
			UserInfoManager.m_CharacterIdentity = tIdentitys;

			TownHallManager.prop_Level = packet.Data.TownHall.Level;
			TownHallManager.prop_SkinLevel = packet.Data.TownHall.SeledtedUid;
			TownHallManager.prop_IsUpgrading = packet.Data.TownHall.IsUpgrading;
			// Seconds are cut down to whole numbers: 90.7 s is stored as 90.
			TownHallManager.prop_UpgradeLeftTime = (int)packet.Data.TownHall.UpgradeLeftTime.TotalSeconds;
			TownHallManager.prop_MakeCoinLeftTime = (int)packet.Data.TownHall.MakeCoinLeftTime.TotalSeconds;

			// LoadTownHall runs after every town-hall property above is set, and the map is
			// resized to the server's width and height.
			TownHallManager.LoadTownHall();
			TownHallManager.RefreshMap(packet.Data.MapSize.Width, packet.Data.MapSize.Height);

			Tavern tav = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern").GetComponent<Tavern>();
			tav.prop_Level = packet.Data.TreasureHall.Level;
			tav.prop_Upgrading = packet.Data.TreasureHall.IsUpgrading;
			// End times are the local clock at receipt plus the time left, so they count from when
			// this packet was handled.
			tav.prop_UpgradeEndTime = System.DateTime.Now + packet.Data.TreasureHall.UpgradeLeftTime;

			WanderingMerchant wan = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant").GetComponent<WanderingMerchant>();
			wan.prop_Level = packet.Data.MerchantWandererHouse.Level;
			wan.prop_Upgrading = packet.Data.MerchantWandererHouse.IsUpgrading;
			wan.prop_UpgradeEndTime = System.DateTime.Now + packet.Data.MerchantWandererHouse.UpgradeLeftTime;

			// Read by response_UserGameDataMapPieceResponse to decide when tile paging is
			// finished.
			m_TilePageCount = packet.Data.MapPiecePageCount;
			DebugHelper.Log("* Load UserInfo complete *");
			DebugHelper.Log("* m_TilePageCount : " + packet.Data.MapPiecePageCount);
			
			// The character is set up only after m_CharacterIdentity has been assigned.
			ObjectFinder.Seek(GameObject.Find("Objects"), "Characters", "UserCharacter").GetComponent<UserCharacter>().Initialized();
			// Once set, later runs of LoadUserInfo skip decrypting the login file.
			UserInfoManager.m_Init = true;
			DebugHelper.Log("LoadUserInfo complete");
			m_Executor.ExecuteNext();
		}
		else
		{
			Debug.Log("UserGameDataBasicResponseV2 " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (2)");
		}
	}

	/// <summary>
	/// Builds one page of map pieces, then either requests the next page or finishes the tile step.
	/// </summary>
	public void response_UserGameDataMapPieceResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse> packet)
	{
		DebugHelper.Log("* UserGameDataMapPieceResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse.Result)packet.Data.ResultNumber);
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse.Result.SUCCESS)
		{
			Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			for (int i = 0; i < packet.Data.MapPieces.Count; i++)
			{
				// A tile is always created for each piece; an empty tile slot is created with id 0
				// so the map index is still filled.
				if(!packet.Data.MapPieces[i].IsEmptyTile())
				{
					map.CreateBuilding(VELROVIK.BuildingTypes.TILE, packet.Data.MapPieces[i].MapPieceIndex, packet.Data.MapPieces[i].TileId, packet.Data.MapPieces[i].TileReverse);
				}
				else
				{
					map.CreateBuilding(VELROVIK.BuildingTypes.TILE, packet.Data.MapPieces[i].MapPieceIndex, 0, packet.Data.MapPieces[i].TileReverse);
				}

				// A building is added only when the piece holds one, using its own type, id and
				// reverse flag.
				if(!packet.Data.MapPieces[i].IsEmptyBuilding())map.CreateBuilding(packet.Data.MapPieces[i].BuildingType, packet.Data.MapPieces[i].MapPieceIndex, packet.Data.MapPieces[i].BuildingId, packet.Data.MapPieces[i].BuildingReverse);
			}
		}
		else
		{
			Debug.Log("UserGameDataMapPieceResponse " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (14)");
		}

		// Runs after both branches, so a failed page also moves on. Example: with 3 pages, pages
		// 0, 1 and 2 are requested; after page 2, 2 >= 3-1, so walkability is checked once and the
		// queue advances. With a count of 0 or 1, paging ends after page 0.
		if (m_CurrentTilePageCount >= m_TilePageCount - 1)
		{
			Map map2 = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
			// Walkability is computed once, after all pages have placed their tiles and buildings.
			map2.CheckTileWalkableAll();

			m_Executor.ExecuteNext();
		}
		else
		{
			m_CurrentTilePageCount++;
			// Requests the next page directly; LoadTileMap never reads its delegate, so null is
			// acceptable.
			LoadTileMap(null);
		}
	}

	/// <summary>
	/// Applies the house data to buildings already placed by tile loading, then advances.
	/// </summary>
	public void response_UserGameDataHouseOnMapResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse> packet)
	{
		DebugHelper.Log("* UserGameDataHouseOnMapResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse.Result)packet.Data.ResultNumber);
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse.Result.SUCCESS)
		{
			Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			for (int i = 0; i < packet.Data.HousesOnMap.Count; i++)
			{
				map.SetHouseInfo(packet.Data.HousesOnMap[i]);
			}

			m_Executor.ExecuteNext();
		}
		else
		{
			Debug.Log("UserGameDataHouseOnMapResponse " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (14)");
		}
	}

	/// <summary>
	/// Applies factory data to the placed map, then rebuilds pathfinding.
	/// </summary>
	public void response_UserGameDataFactoryOnMapResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse> packet)
	{
		DebugHelper.Log("* UserGameDataFactoryOnMapResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse.Result)packet.Data.ResultNumber);
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse.Result.SUCCESS)
		{
			Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			for (int i = 0; i < packet.Data.FactoriesOnMap.Count; i++)
			{
				map.SetFactoryInfo(packet.Data.FactoriesOnMap[i]);
			}

			// The A* graph is rescanned after every factory is placed, so paths account for all
			// map objects.
			GameObject.Find("AStar").GetComponent<AstarPath>().Scan();

			m_Executor.ExecuteNext();
		}
		else
		{
			Debug.Log("UserGameDataFactoryOnMapResponse " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (15)");
		}
	}
	
	/// <summary>
	/// Stores how many friend requests are waiting, then chains an HTTP request for the friend
	/// list. The LoadFriendsList step ends only when that second response arrives.
	/// </summary>
	private void response_FriendUserHopeListViewResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			MakeCity_Friend MakeCityFriend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
			MakeCityFriend.m_HopeCount = packet.Data.UserFriendHopeList.Count;

			GameObject Badge = ObjectFinder.Seek(GameObject.Find("rootview_MenuBar"), "view_UserTown", "[group_left]", "[btn_friend]", "lbl_Badge");
			// The menu badge is only turned on here, never off, when the list is not empty.
			if(packet.Data.UserFriendHopeList.Count != 0)
			{
				Badge.SetActive(true);
			}

			VELROVIK.ClientServerPacket.ToServer.FriendUserMyFriendRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.FriendUserMyFriendRequest();
			tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			// Sent with the serial just stored from this response.
			Undisposables.m_NetworkManager.HttpSend<VELROVIK.ClientServerPacket.ToServer.FriendUserMyFriendRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse>("FriendMyFriendList", tPacket, this.response_FriendUserMyFriendResponse);
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (13)");
		}
	}

	/// <summary>
	/// Stores the dandelion point totals and the next reset time on the exchange object, then
	/// advances.
	/// </summary>
	private void response_DandelionPointCheckResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse.Result.SUCCESS)
		{
			Debug.Log("DandelionPointCheckResponse Success");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			UserInfoManager.m_DandelionCount = packet.Data.Point;

			Dandelion tDandelion = ObjectFinder.Seek(GameObject.Find("Objects"), "Dandelion", "Exchange").GetComponent<Dandelion>();
			tDandelion.m_InitTime = packet.Data.NextInitTime;
			tDandelion.m_RemainPoint = packet.Data.RemainPoint;

			Debug.Log("Dandelion = " + packet.Data.Point + " / " + tDandelion.m_InitTime + " / " + tDandelion.m_RemainPoint);

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (24)");
		}
	}

	/// <summary>
	/// Stores achievement completion bits and the progress counters for five achievement types,
	/// then refreshes the achievements view.
	/// </summary>
	void response_UserGameDataAchievementListResponse (SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			rootview_Methods tMethods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
			tMethods.m_AchievementCompleteBitList = packet.Data.AchievementCompleteBitList;

			Debug.Log("aaa packet.Data.AchievementList.Count = " + packet.Data.AchievementList.Count);
			for (int i = 0; i < packet.Data.AchievementList.Count; i++)
			{
				Debug.Log("aaa Type = " + packet.Data.AchievementList[i].AchievementItemType);
				// Types not listed here are ignored, and their counters keep their current values.
				switch (packet.Data.AchievementList[i].AchievementItemType) 
				{
				case VELROVIK.AchievementItemTypes.TREASURE :
					UserInfoManager.m_TreasureCount = packet.Data.AchievementList[i].Count;
					break;
				case VELROVIK.AchievementItemTypes.DECO_BUY :
					UserInfoManager.m_DecoBuyCount = packet.Data.AchievementList[i].Count;
					break;
				case VELROVIK.AchievementItemTypes.MERCHANTWANDERER_QUEST_COMPLETE :
					UserInfoManager.m_WanderQuestCount = packet.Data.AchievementList[i].Count;
					break;
				case VELROVIK.AchievementItemTypes.FRIEND_GUEST_BOOK_WRITE :
					UserInfoManager.m_FriendGuestBookCount = packet.Data.AchievementList[i].Count;
					break;
				case VELROVIK.AchievementItemTypes.FRIEND_MAND_HELP :
					UserInfoManager.m_FriendHelpCount = packet.Data.AchievementList[i].Count;
					break;
				}
			}

			// SettingData and IsNew run after every counter has been updated.
			tMethods.SettingData();
			tMethods.IsNew();

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (20)");
		}
	}

    /// <summary>
    /// Receives the unwrapped packet from HttpSend. It stores the friend list and advances; a
    /// failure is only logged.
    /// </summary>
    private void response_FriendUserMyFriendResponse(VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse packet)
    {
        if(packet.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse.Result.SUCCESS)
        {
            MakeCity_Friend tMakeCity_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
            tMakeCity_Friend.m_MyFriendsList = packet.MyFriendList;
            m_Executor.ExecuteNext();
        }
        else
        {
            Debug.Log(((VELROVIK.ClientServerPacket.ToClient.FriendUserMyFriendResponse.Result)packet.ResultNumber));
        }
    }

	/// <summary>
	/// Replaces the help balloons: old ones are destroyed and one new balloon per accepted help
	/// entry is placed at a random spot.
	/// </summary>
	public void response_FriendUserMandAcceptHelpCheckListResponse(VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse packet)
	{
		DebugHelper.Log("* FriendUserMandAcceptHelpCheckListResponse : " + (VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse.Result)packet.ResultNumber);
		if(packet.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse.Result.SUCCESS)
		{
			List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> tHelpList = packet.FriendMandAcceptHelpList;

			// Seeded with the current millisecond (0 to 999), so the layout changes from run to
			// run.
			System.Random tRandom = new System.Random(System.DateTime.Now.Millisecond);
			Transform tTrans = ObjectFinder.Seek(GameObject.Find("Balloons")).transform;
			foreach (Transform tran in tTrans)
			{
				// Destroy takes effect at the end of the frame, so removing children while looping
				// over the transform does not change this loop.
				Destroy(tran.gameObject);
			}
			
			for (int i = 0; i < tHelpList.Count; i++)
			{
				GameObject tMandPerform = (GameObject)Instantiate(Resources.Load("Prefabs/Balloon"));
				tMandPerform.transform.parent = tTrans;
				tMandPerform.GetComponent<BalloonPresent>().m_HelpList = tHelpList[i];
				ObjectFinder.Seek(tMandPerform, "Label").GetComponent<UILabel>().text = tHelpList[i].FriendNickName;
				// Random.Next excludes its upper bound, so x falls in [-800, 800) and y in [-600,
				// 300) local units.
				int tRandomX = tRandom.Next(-800, 800);
				int tRandomY = tRandom.Next(-600, 300);
				tMandPerform.transform.localPosition = new Vector3(tRandomX, tRandomY);
			}
			// Empties the list object from the packet. Each balloon was given its own entry before
			// this.
			tHelpList.Clear();
			tHelpList = null;

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (23)");
		}
	}

	#region BasicFactory
	/// <summary>
	/// Stores the basic-factory list, sets each factory object's build animation and starts the
	/// factories that have server data.
	/// </summary>
	void response_BasicFactory(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse.Result.SUCCESS)
		{
			BasicFactories = packet.Data.BasicFactories;
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			Transform tObjects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories").transform;
			for (int i = 0; i < tObjects.childCount; i++)
			{
				// The second child of each factory object holds its Spine animation, which is
				// reset to "Building" for every child, whether or not it has server data.
				Spine.Unity.SkeletonAnimation tAnimation = tObjects.GetChild(i).GetChild(1).GetComponent<Spine.Unity.SkeletonAnimation>();
				tAnimation.AnimationName = "Building";
				tAnimation.Initialize(true);

				for (int j = 0; j < BasicFactories.Count; j++)
				{
					// Only a child whose index+1 matches a BasicFactoryId gets the list, has its
					// output checked, starts its timer and has its button turned on.
					if(BasicFactories[j].BasicFactoryId == i+1)
					{
						tObjects.GetChild(i).GetComponent<BasicFactory>().BasicFactories = BasicFactories;
						tObjects.GetChild(i).GetComponent<BasicFactory>().CheckProduct();
						tObjects.GetChild(i).GetComponent<BasicFactory>().StartTime();
						tObjects.GetChild(i).GetComponent<BasicFactory>().ActiveButton(true);
						break;
					}
				}
			}

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (12)");
		}
	}

	/// <summary>
	/// Same refresh as response_BasicFactory, except that it does not start timers, turn on buttons
	/// or advance the queue.
	/// </summary>
	void response_ResumeBasicFactory(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse.Result.SUCCESS)
		{
			BasicFactories = packet.Data.BasicFactories;
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			Transform tObjects = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories").transform;
			for (int i = 0; i < tObjects.childCount; i++)
			{
				Spine.Unity.SkeletonAnimation tAnimation = tObjects.GetChild(i).GetChild(1).GetComponent<Spine.Unity.SkeletonAnimation>();
				tAnimation.AnimationName = "Building";
				tAnimation.Initialize(true);

				for (int j = 0; j < BasicFactories.Count; j++)
				{
					if(BasicFactories[j].BasicFactoryId == i+1)
					{
						tObjects.GetChild(i).GetComponent<BasicFactory>().BasicFactories = BasicFactories;
						tObjects.GetChild(i).GetComponent<BasicFactory>().CheckProduct();
						break;
					}
				}
			}
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
		}
	}
	#endregion

	/// <summary>
	/// Stores the consumable inventory and turns on the gacha-ticket new icon when an item's local
	/// row has a NULL enable_mand_id.
	/// </summary>
	void response_UserGameDataConsumableItemInventoryListResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			InventoryManager.m_list_Consumable = packet.Data.ConsumableItemInventoryList;

			for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
			{
				// Each item is looked up in the local ConsumableItem table by its Id.
				SQLiteQuery rs_Consum = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", InventoryManager.m_list_Consumable[i].Id), false, new string[] { "*" });
				rs_Consum.Step();
				if (rs_Consum.IsNULL("enable_mand_id"))
				{
					Debug.Log("ConsumableItem  uid = "+rs_Consum.GetInteger("uid"));
					NewManager.SetNewIcon(NewManager.Type.GACHA_TICKET, true);
					rs_Consum.Release();
					// The first match is enough to show the icon, so the scan stops there. The
					// query is released on both the match path and the normal path.
					break;
				}
				rs_Consum.Release();
			}
			InventoryManager.m_MaxSlot_Consumable = packet.Data.MaxConsumableItemInventorySlot;
			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log("* UserGameDataMapPieceResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (11)");
		}
	}

	/// <summary>
	/// Confirms the device info sent by SaveUserInfo and advances.
	/// </summary>
	public void response_UserDeviceMiscResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse.Result.SUCCESS)
		{
			DebugHelper.Log("UserDeviceMiscResponse.Result.SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_Executor.ExecuteNext();
		}
		else
		{
			Debug.Log(packet.Data.ResultNumber);
		}
	}

	/// <summary>
	/// Stores the purchase bits, then requests the event list. The queue advances only from that
	/// second response.
	/// </summary>
	public void response_CashShopBuyRecordListResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse.Result.SUCCESS)
		{
			DebugHelper.Log("UserGameDataCashShopBuyRecordListResponse.Result.SUCCESS");
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_CashBuyRecord = packet.Data.CashShopBuyRecordBookBitList;
			CheckEventList();
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (10)");
		}
	}

	/// <summary>
	/// Applies push and login-link options, starts a Google Play sign-in if that account type is
	/// linked, and hands the executor to FCM. ExecuteNext is not called here.
	/// </summary>
	public void response_OptionStateResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.OptionStateResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.OptionStateResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			rootview_Methods tMethods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
			// The server sends an ignore flag, so the push setting is its inverse.
			tMethods.m_Push = !packet.Data.IsIgnorePush;
			tMethods.m_OptionBenderTypes = packet.Data.LoginList;

			for (int i = 0; i < tMethods.m_OptionBenderTypes.Count; i++)
			{
				// The first GOOGLE_PLUS_ACCOUNT entry sets the login type and starts one
				// authentication.
				if(tMethods.m_OptionBenderTypes[i] == VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT)
				{
					SNSLoginInfo.m_BenderType = VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT;
					SNSHelper.Authenticate(VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT, this.LoginResult);
					break;
				}
			}

			FCM fcm = GameObject.Find("FCM").GetComponent<FCM>();
			fcm.SendToken(m_Executor);
			// The topic registration follows the same push setting.
			fcm.RegistTopic(!packet.Data.IsIgnorePush);
		}
		else
		{
			DebugHelper.Log("result : " + ((VELROVIK.ClientServerPacket.ToClient.OptionStateResponse.Result)packet.Data.ResultNumber));
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (21)");
		}
	}

	/// <summary>
	/// Sign-in callback for the authentication above; it only logs the outcome.
	/// </summary>
	void LoginResult(bool success, VELROVIK.BenderTypes type, string token)
	{
		DebugHelper.Log("[[[FOM]]]"+type + " : Login " + success);
		if(success)
		{
			Debug.Log("Google Login Success");
		}
		else
		{
			Debug.Log("Google Login Fail");
		}
	}

	/// <summary>
	/// Turns on the free-gacha new icon when a free-cooldown slot's cooldown has run out.
	/// </summary>
	void response_UserGameDataHouseGachaFreeCoolDownListResponse(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse> packet)
	{
		if(packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse.Result.SUCCESS)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			rootview_Methods tMethods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
			tMethods.m_CoolDownSlotData = packet.Data.HouseGachaFreeCoolDownSlotList;
			// The number of rows in HouseGachaShop limits which slots are checked.
			SQLiteQuery table1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", "1=1", false, new string[] { "count(uid) count" });
			table1.Step();
			int count = table1.GetInteger("count");
			table1.Release();
			for (int i = 0; i < tMethods.m_CoolDownSlotData.Count; i++)
			{
				// Only slots with SlotId <= count are looked up. With 5 rows, slot 5 is checked
				// and slot 6 is skipped.
				if ((count + 1) > tMethods.m_CoolDownSlotData[i].SlotId)
				{
					SQLiteQuery rs = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseGachaShop", string.Format("uid={0}", tMethods.m_CoolDownSlotData[i].SlotId), false, new string[] { "*" });
					rs.Step();
					// Slots whose row has free_cooldown_slot 0 are ignored.
					if (rs.GetInteger("free_cooldown_slot") != 0)
					{
						// Comes down to CoolDownLeftTime, apart from the small gap between the two
						// DateTime.Now reads, so zero or less means the cooldown is over.
						System.TimeSpan tLeftTime = System.DateTime.Now.Add(tMethods.m_CoolDownSlotData[i].CoolDownLeftTime) - System.DateTime.Now;
						if (tLeftTime.TotalSeconds <= 0)
						{
							NewManager.SetNewIcon(NewManager.Type.GACHA_FREE, true);
							rs.Release();
							break;
						}
					}
					rs.Release();
				}
			}

			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log("* UserGameDataMapPieceResponse : " + (VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse.Result)packet.Data.ResultNumber);
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1080) + " (16)");
		}
	}

	#region mono coroutine...
	/// <summary>
	/// Drops loaded Spine data and builds the character resources, advancing from the
	/// Initialize_Char callback.
	/// </summary>
	void MakeResourcePool(Execution.Delegate arg_Delegate)
	{
		Undisposables.m_ResourcePool.UnloadSpineData();
		Undisposables.m_ResourcePool.Initialize_Char(delegate()
		{
			m_Executor.ExecuteNext();
		});
	}

	/// <summary>
	/// Resets the ObjectFinder lookup table and the core managers, creates the mandrake walkers and
	/// reports success.
	/// </summary>
	void Initialize(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("Initialize");
		ObjectFinder.ClearObjectLookupTable();
		UserInfoManager.Initialize();
		GameSettings.Initialize();
		InventoryManager.Initialize();
		DebugHelper.Log("Initialize InventoryManager");
		model_NormalQuest.Initialize();
		DebugHelper.Log("Initialize model_NoramlQuest");
		MandrakeManager.Initialize();
		// Walkers are created after MandrakeManager.Initialize.
		MandrakeManager.CreateWalkers();

		arg_Delegate(true);
	}

	/// <summary>
	/// Sets up asset bundles once per process. Later runs skip straight to the next step without
	/// calling arg_Delegate.
	/// </summary>
	void LoadAssetBundles(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("LoadAssetBundles.");
		AssetBundleManager tObject = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		if(!tObject.m_Init)
		{
			// The first callback is empty, the second reports success, and the third sends the
			// message to onerror_LoadAssetBundles, which stops loading.
			tObject.Initialize(() => 
			{
			}, 
			() => 
			{
				arg_Delegate(true);
			}, 
			(arg_Message) => 
			{
				onerror_LoadAssetBundles(arg_Message);
			});
		}
		else
		{
			m_Executor.ExecuteNext();
		}
	}

	/// <summary>
	/// Loads the local DB once. If it is already loaded, it advances directly.
	/// </summary>
	void LoadLocalDB(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("LoadLocalDB");
		if(!LocalDBManager.m_LoadCompleted)
		{
			LocalDBManager.Initialize(this.oncomplete_LoadLocalDB);
		}
		else
		{
			m_Executor.ExecuteNext();
		}
	}

	/// <summary>
	/// Sets up the network manager once per process and advances in either case.
	/// </summary>
	void InitializeNetworkManager(Execution.Delegate arg_Delegate)
	{
		if(!Undisposables.m_NetworkManager.m_Init)
		{
			Undisposables.m_NetworkManager.Initialize();
		}
		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Places a new landscape prefab under Undisposables/Landscape at the local origin, then
	/// resizes the main camera and the touch handler.
	/// </summary>
	void LoadLandscape(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("LoadLandscape." + "     " + LocalDBManager.m_LoadCompleted);
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(901));
		
		GameObject tParentGO = ObjectFinder.Seek(GameObject.Find("Undisposables"), "Landscape");
		
		GameObject tMainGO = (GameObject)Instantiate(Resources.Load("Prefabs/Landscape"));
		tMainGO.transform.SetParent( tParentGO.transform );
		tMainGO.transform.localPosition = Vector3.zero;

		cam_Main camMain = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>();
		// SetSize on the camera and the touch handler runs after the landscape exists.
		camMain.SetSize();

		globaltouchenvethandler_City touchHandler = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>();
		touchHandler.SetSize();

		m_Executor.ExecuteNext();
	}
	
	/// <summary>
	/// Passes arg_Delegate to InventoryManager, which reports back through it.
	/// </summary>
	void LoadInventory(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(902));
		InventoryManager.LoadInventory(arg_Delegate);
	}

	/// <summary>
	/// Requests the map-piece page at m_CurrentTilePageCount. It is called by the queue for page 0
	/// and by the response handler for later pages.
	/// </summary>
	void LoadTileMap(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(903));
		VELROVIK.ClientServerPacket.ToServer.UserGameDataMapPieceRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataMapPieceRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		tPacket.PageIndex = m_CurrentTilePageCount;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataMapPieceRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataMapPieceResponse>(tPacket, this.response_UserGameDataMapPieceResponse);
		DebugHelper.Log("* UserGameDataMapPieceRequest sent * page " + m_CurrentTilePageCount);
	}
	
	void LoadHouses(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(904));
		VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseOnMapRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseOnMapRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseOnMapRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseOnMapResponse>(tPacket, this.response_UserGameDataHouseOnMapResponse);
		DebugHelper.Log("* UserGameDataHouseOnMapRequest sent *");
	}

	/// <summary>
	/// Loads map object assets right away and advances.
	/// </summary>
	void LoadMapAsset(Execution.Delegate arg_Delegate)
	{
		Map map = ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
		map.LoadObjectAsset();

		m_Executor.ExecuteNext();
	}
	
	void LoadFactories(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(905));
		VELROVIK.ClientServerPacket.ToServer.UserGameDataFactoryOnMapRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataFactoryOnMapRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataFactoryOnMapRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataFactoryOnMapResponse>(tPacket, this.response_UserGameDataFactoryOnMapResponse);
		DebugHelper.Log("* UserGameDataFactoryOnMapRequest sent *");
	}

	/// <summary>
	/// Requests the collection book; its response advances the queue.
	/// </summary>
	void LoadIllust(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserGameDataCollectBookRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataCollectBookRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataCollectBookRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataCollectBookResponse>(tPacket, this.response_UserGameDataCollectBookResponse);
	}

	/// <summary>
	/// Tavern.Initialize is given the executor and advances it when done.
	/// </summary>
	void LoadTreasure(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(906));
		Tavern tLion = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern").GetComponent<Tavern>();
		tLion.Initialize(m_Executor);
	}

	/// <summary>
	/// The wandering merchant likewise advances the queue itself.
	/// </summary>
	void LoadWanderingMerchant(Execution.Delegate arg_Delegate)
	{
		WanderingMerchant pig = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant").GetComponent<WanderingMerchant>();
		pig.Initialize(m_Executor);
	}

	/// <summary>
	/// Sets up eco points, then runs the house eco-point check with true, then advances.
	/// </summary>
	void LoadEcoPoints(Execution.Delegate arg_Delegate)
	{
		Debug.Log("LoadEcoPoints");
		EcoPointManager.Initialize();
		GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint(true);
		m_Executor.ExecuteNext();
	}

	void CheckGacha(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseGachaFreeCoolDownListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseGachaFreeCoolDownListRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataHouseGachaFreeCoolDownListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataHouseGachaFreeCoolDownListResponse>(tPacket, this.response_UserGameDataHouseGachaFreeCoolDownListResponse);
	}

	void LoadBasicFactory(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicFactoryRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicFactoryRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicFactoryRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicFactoryResponse>(tPacket, this.response_BasicFactory);
	}

	void CheckHelpList(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("CheckHelpList");
		VELROVIK.ClientServerPacket.ToServer.FriendUserMandAcceptHelpCheckListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.FriendUserMandAcceptHelpCheckListRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.HttpSend<VELROVIK.ClientServerPacket.ToServer.FriendUserMandAcceptHelpCheckListRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserMandAcceptHelpCheckListResponse>("FriendAcceptHelpCheckList", tPacket, this.response_FriendUserMandAcceptHelpCheckListResponse);
	}
	
	/// <summary>
	/// Sends the minigame check and advances without waiting for its result.
	/// </summary>
	void CheckMinigame(Execution.Delegate arg_Delegate)
	{
        MinigameManager.request_MiniGameCheckRequest();
        m_Executor.ExecuteNext();
	}
	
	/// <summary>
	/// Requests dandelion points; the response fills the exchange object and advances.
	/// </summary>
	void CheckDandelion(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("CheckDandelion");
		VELROVIK.ClientServerPacket.ToServer.DandelionPointCheckRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.DandelionPointCheckRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.DandelionPointCheckRequest, VELROVIK.ClientServerPacket.ToClient.DandelionPointCheckResponse>(tPacket, this.response_DandelionPointCheckResponse);
	}

	void CheckAchievement(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("CheckAchievement");
		VELROVIK.ClientServerPacket.ToServer.UserGameDataAchievementListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataAchievementListRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataAchievementListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataAchievementListResponse>(tPacket, this.response_UserGameDataAchievementListResponse);
	}

	void LoadFriendsList(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.FriendUserHopeListViewRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.FriendUserHopeListViewRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.FriendUserHopeListViewRequest, VELROVIK.ClientServerPacket.ToClient.FriendUserHopeListViewResponse>(tPacket, this.response_FriendUserHopeListViewResponse);
	}

	/// <summary>
	/// Reads the saved login from LoginStuff.enc the first time, then requests the basic user data.
	/// </summary>
	void LoadUserInfo(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("LoadUserInfo");
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(907));
		
		string dir    = Application.persistentDataPath+"/";
		string fn = "LoginStuff.enc";

		// With no saved login file the step returns without advancing, so loading stops here.
		if(!Cryptonizer.IsFileExist(dir + "/" + fn))
		{
			DebugHelper.Log("**********************");
			DebugHelper.Log("* User data not found !!! *");
			DebugHelper.Log("**********************");
			return;
		}
		if (!UserInfoManager.m_Init)
		{
			string password = "useruuid";
			// The decrypted text is "userkey/uuid": "12345/abc" gives key 12345 and uuid "abc". A
			// key that is not a number makes long.Parse throw.
			string userdata = Cryptonizer.Decrypt(dir, fn, password);
			long userkey = long.Parse(userdata.Split('/')[0]);
			string useruuid = userdata.Split('/')[1];
			UserInfoManager.m_UserKey = userkey;
			DebugHelper.Log(string.Format("userkey : [{0}]", userkey));
			Undisposables.m_NetworkManager.SetUserInfo(userkey, useruuid);
		}
		
		VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicRequestV2 tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicRequestV2();
		// This request is sent with serial 0; the serial from its response is used by the requests
		// that follow.
		tPacket.TransactionSerial = 0;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataBasicRequestV2, VELROVIK.ClientServerPacket.ToClient.UserGameDataBasicResponseV2>(tPacket, this.response_UserGameDataResponse);
		DebugHelper.Log("* UserGameDataBasicRequestV2 sent *");
	}

	/// <summary>
	/// Sends device info once the advertising ID is known; response_UserDeviceMiscResponse
	/// advances.
	/// </summary>
	void SaveUserInfo(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserDeviceMiscRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.UserDeviceMiscRequest);
		// The serial is read when the step starts, before the asynchronous callback runs.
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Application.RequestAdvertisingIdentifierAsync((id, enabled, error) => {
			request.DeviceType = VELROVIK.DeviceTypes.ANDROID;
			// Defaults to "NONE" and is replaced by the ID only when no error came back.
			request.Adid = "NONE";
			if (string.IsNullOrEmpty(error))
			{
				request.Adid = id;
			}
			Debug.Log("ADID : " + request.Adid);
			request.LanguageNumber = (int)UserInfoManager.m_Language;
			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserDeviceMiscRequest, VELROVIK.ClientServerPacket.ToClient.UserDeviceMiscResponse>(request, this.response_UserDeviceMiscResponse);
		});
	}

	/// <summary>
	/// First of two requests in the event step: the purchase record, then the event list.
	/// </summary>
	void LoadEventList(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserGameDataCashShopBuyRecordListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.UserGameDataCashShopBuyRecordListRequest();
		tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataCashShopBuyRecordListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataCashShopBuyRecordListResponse>(tPacket, this.response_CashShopBuyRecordListResponse);
	}

	void LoadConsumableList(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.UserGameDataConsumableItemInventoryListRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.UserGameDataConsumableItemInventoryListRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.UserGameDataConsumableItemInventoryListRequest, VELROVIK.ClientServerPacket.ToClient.UserGameDataConsumableItemInventoryListResponse>(request, this.response_UserGameDataConsumableItemInventoryListResponse);
	}

	/// <summary>
	/// With no events, it advances directly; otherwise LoadEventTexture advances when it ends.
	/// </summary>
	void LoadEventImage(Execution.Delegate arg_Delegate)
	{
		if (m_Event.Count == 0)
		{
			m_Executor.ExecuteNext();
			return;
		}

		StartCoroutine(LoadEventTexture());
	}

	/// <summary>
	/// Passes arg_Delegate so that oncomplete_LoadQuestInfo runs when quests are loaded.
	/// </summary>
	void LoadQuestInfo(Execution.Delegate arg_Delegate)
	{
		LoadingMonitor.ChangeCurrentTaskDescription(TextConvertor.Load(908));
		model_NormalQuest.LoadQuestInfo(arg_Delegate);
	}

	/// <summary>
	/// Sets up the user-info and menu-bar views, then hands the executor to MailRefreshLooper,
	/// which advances it.
	/// </summary>
	void LoadMailbox(Execution.Delegate arg_Delegate)
	{
		GameObject tRootview_UserInfo = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo");
		tRootview_UserInfo.GetComponent<rootview_UserInfo>().init();
		GameObject tRootview_MenuBar = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar");
		tRootview_MenuBar.GetComponent<rootview_MenuBar>().Init();
		MailRefreshLooper tLooper = ObjectFinder.Seek(GameObject.Find("System"), "Tools", "MailRefreshLooper").GetComponent<MailRefreshLooper>();
		tLooper.Initialize(m_Executor);
		// Clears the locals only; the views stay in the scene.
		tRootview_UserInfo = tRootview_MenuBar = null;
	}

	/// <summary>
	/// Requests option state; its handler passes the executor on to FCM.
	/// </summary>
	void InitializePush(Execution.Delegate arg_Delegate)
	{
		VELROVIK.ClientServerPacket.ToServer.OptionStateRequest request;
		request = default(VELROVIK.ClientServerPacket.ToServer.OptionStateRequest);
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.OptionStateRequest, VELROVIK.ClientServerPacket.ToClient.OptionStateResponse>(request, this.response_OptionStateResponse);
	}

	/// <summary>
	/// Final step: reports the beginning achievement for Google Play users, sets up the board,
	/// dandelion exchange and train, and advances past the end of the queue.
	/// </summary>
	void PlayOpenning(Execution.Delegate arg_Delegate)
	{
		DebugHelper.Log("Play openning!");

		if (SNSLoginInfo.m_BenderType == VELROVIK.BenderTypes.GOOGLE_PLUS_ACCOUNT)
		{
			// Progress 100 marks the achievement as fully complete.
			Social.ReportProgress("achievement_beginning_town_manager", 100f, null);
		}
		GameObject.Find("Board").GetComponent<Board>().Init();
		ObjectFinder.Seek(GameObject.Find("Dandelion"), "Exchange").GetComponent<Dandelion>().Init();
		GameObject tTrain = ObjectFinder.Seek(GameObject.Find("Misc"), "Train");
		tTrain.GetComponent<Train>().Train_Ready();
		Spine.Unity.SkeletonAnimation tAnimation = ObjectFinder.Seek(tTrain, "AnimationClip").GetComponent<Spine.Unity.SkeletonAnimation>();
		// The train's running animation loops from its start on track 0.
		tAnimation.state.SetAnimation(0, "running", true).time = 0f;

		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Same login decryption as LoadUserInfo, but with no file check and without storing m_UserKey.
	/// </summary>
	void SetupAccountInfo()
	{
		string dir    = Application.persistentDataPath+"/";
		string fn = "LoginStuff.enc";
		string password = "useruuid";
		string userdata = Cryptonizer.Decrypt(dir, fn, password);
		long userkey = long.Parse(userdata.Split('/')[0]);
		string useruuid = userdata.Split('/')[1];
		Undisposables.m_NetworkManager.SetUserInfo(userkey, useruuid);
		DebugHelper.Log(string.Format("userkey : [{0}]", userkey));
	}

	/// <summary>
	/// Rebuilds m_Event from both event tables, keeping enabled rows that the server lists and that
	/// have not been bought.
	/// </summary>
	public void SetEventList()
	{
		m_Event.Clear();

		SQLiteQuery rs = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_NormalType", "tab_type = 'event'", false, new string[] { "*" });
		while(rs.Step())
		{
			Data data = new Data();
			data.cost_amount = rs.GetInteger("cost_amount");
			data.cost_type = rs.GetString("cost_type");
			// Prices are read from the Android price column.
			data.cost_format = rs.GetString("android_price");
			data.is_enable = rs.GetString("is_enable");
			data.is_event = rs.GetString("is_event");
			data.is_unlimited_buy = rs.GetString("is_unlimited_buy");
			data.reward_currency_amount = rs.GetInteger("reward_currency_amount");
			data.reward_currency_type = rs.GetString("reward_currency_type");
			data.reward_item = rs.GetString("reward_item");
			data.sprite_name = rs.GetString("sprite_name");
			data.uid = rs.GetInteger("uid");
			data.thumb_name = rs.GetString("thumb_name");
			data.push = rs.GetString("push");
			if (data.is_enable == "Y")
			{
				for(int i=0; i<m_ServerEventList.Count; i++)
				{
					// Example: a row with uid 3 is kept only if the server lists product 3 and bit
					// 2 of the purchase record is clear. Contains compares references (Data
					// overrides no Equals), so it only stops this same row being added twice when
					// the server lists a uid more than once.
					if(m_ServerEventList[i].CashShopProductUid == data.uid && !m_CashBuyRecord.IsEnable(data.uid - 1) && !m_Event.Contains(data))
					{
						m_Event.Add(data);
					}
				}
			}
		}

		// The record-type table goes through the same filter, and its rows are added after the
		// normal-type rows.
		SQLiteQuery rs1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CashShop_RecordType", "tab_type = 'event'", false, new string[] { "*" });
		while(rs1.Step())
		{
			Data data = new Data();
			data.cost_amount = rs1.GetInteger("cost_amount");
			data.cost_type = rs1.GetString("cost_type");
			data.cost_format = rs1.GetString("android_price");
			data.is_enable = rs1.GetString("is_enable");
			data.is_event = rs1.GetString("is_event");
			data.is_unlimited_buy = rs1.GetString("is_unlimited_buy");
			data.reward_currency_amount = rs1.GetInteger("reward_currency_amount");
			data.reward_currency_type = rs1.GetString("reward_currency_type");
			data.reward_item = rs1.GetString("reward_item");
			data.sprite_name = rs1.GetString("sprite_name");
			data.uid = rs1.GetInteger("uid");
			data.thumb_name = rs1.GetString("thumb_name");
			data.push = rs1.GetString("push");
			if (data.is_enable == "Y")
			{
				for(int i=0; i<m_ServerEventList.Count; i++)
				{
					Debug.Log("CashShopProductUid = " + m_ServerEventList[i].CashShopProductUid);
					if(m_ServerEventList[i].CashShopProductUid == data.uid && !m_CashBuyRecord.IsEnable(data.uid - 1) && !m_Event.Contains(data))
					{
						m_Event.Add(data);
					}					
				}
			}
		}

		// Both queries are released only after both loops finish.
		rs.Release();
		rs1.Release();

		Debug.Log("@ m_EventList count = " + m_ServerEventList.Count + " / m_Event.Count = " + m_Event.Count);
	}
	#endregion

	/// <summary>
	/// For each event, loads its main image and thumbnail from the language cache folder or the
	/// resource server, caches new downloads, deletes cached images of past events and saves the
	/// current names.
	/// </summary>
	IEnumerator LoadEventTexture()
	{
		Debug.Log("LoadEventTexture");
		// A comma-separated list of the image names saved by the last run, used below to find
		// stale cache files.
		string events = UnityEngine.PlayerPrefs.GetString("Event");
		string[] eventList = null;
		if (events != null) {
			eventList = events.Split(',');
		}
		for (int i = 0; i < m_Event.Count; i++)
		{
			UITexture TargetTexture = new UITexture();
			string cached_dirname = string.Format("{0}/{1}", Application.persistentDataPath, UserInfoManager.m_Language);
			string cached_filaname = string.Format("{0}/{1}.png", cached_dirname, m_Event[i].sprite_name);

			// The platform segment is removed from the resource URL: with base "X/P" and platform
			// P the result is "X/Event/<language>/<name>.png".
			string download_url = string.Format("{0}/{1}",
			                                    Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/" + Undisposables.m_NetworkManager.m_Platform, ""),
			                                    "Event");
			download_url = string.Format("{0}/{1}/{2}.png", download_url, UserInfoManager.m_Language, m_Event[i].sprite_name);
			Debug.Log(download_url);
			if (!System.IO.Directory.Exists (cached_dirname)) {
				System.IO.Directory.CreateDirectory (cached_dirname);
			}

			WWW www;
			// A cached file is read from disk; only missing files are downloaded.
			if (System.IO.File.Exists (cached_filaname))
			{
				www = new WWW("file:///" + (cached_filaname));
			}
			else
			{
				www = new WWW(download_url);
			}

			float sum = 0.0f;
			float timeout = 30.0f;
			// Waits frame by frame until the load is done, reports an error, or 30 s of frame time
			// has passed.
			while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < timeout)
			{
				sum += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}

			// On timeout the request is disposed and nothing is added for this image.
			if (sum >= timeout)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(42));
				www.Dispose();
			}
			else if (!string.IsNullOrEmpty(www.error))
			{
				string simple_message = null;
				// A 404 message differs depending on whether a cache file exists for this name.
				switch (www.error.Trim ()) {
				case "404 Not Found":
					if (System.IO.File.Exists (cached_filaname)) {
						simple_message = StringBeforeDownloadingAssets.GetMessage (41);
					} else {
						simple_message = StringBeforeDownloadingAssets.GetMessage (12);
					}
					break;
				default:
					simple_message = string.Format("{0}\n{1}", StringBeforeDownloadingAssets.GetMessage(7), www.error);
					break;
				}
				MessageBoxManager.ShowSimpleCheckBox(simple_message);
			}
			else
			{
				byte[] wwwSize = www.texture.EncodeToPNG();
				if(TargetTexture.mainTexture == null)
					TargetTexture.mainTexture = new Texture2D((int)www.texture.width, (int)www.texture.height);
				// The loaded texture is used as-is, and LoadImageIntoTexture fills it again.
				TargetTexture.mainTexture = www.texture;
				www.LoadImageIntoTexture(TargetTexture.mainTexture as Texture2D);

				yield return new WaitForEndOfFrame();

				// Only new downloads are written to the cache, as PNG, after waiting one frame.
				if (!System.IO.File.Exists (cached_filaname))
				{
					byte[] bytes = (TargetTexture.mainTexture as Texture2D).EncodeToPNG();
					System.IO.File.WriteAllBytes (cached_filaname, bytes);
				}
				TargetTexture.mainTexture.name = m_Event[i].sprite_name;
				// The cache path, not the texture, is stored for main images.
				m_EventImg.Add(cached_filaname);
			}
			TargetTexture = null;

			// The thumbnail goes through the same cache-or-download, timeout and error handling as
			// the main image.
			UITexture TargetTexture2 = new UITexture();
			cached_dirname = string.Format("{0}/{1}", Application.persistentDataPath, UserInfoManager.m_Language);
			cached_filaname = string.Format("{0}/{1}.png", cached_dirname, m_Event[i].thumb_name);
			
			download_url = string.Format("{0}/{1}",
			                                    Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/" + Undisposables.m_NetworkManager.m_Platform, ""),
			                                    "Event");
			download_url = string.Format("{0}/{1}/{2}.png", download_url, UserInfoManager.m_Language, m_Event[i].thumb_name);
			Debug.Log(download_url);
			if (!System.IO.Directory.Exists (cached_dirname)) {
				System.IO.Directory.CreateDirectory (cached_dirname);
			}
			
			if (System.IO.File.Exists (cached_filaname))
			{
				www = new WWW("file:///" + (cached_filaname));
			}
			else
			{
				www = new WWW(download_url);
			}
			
			sum = 0.0f;
			while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < timeout)
			{
				sum += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			if (sum >= timeout)
			{
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(42));
				www.Dispose();
			}
			else if (!string.IsNullOrEmpty(www.error))
			{
				string simple_message = null;
				switch (www.error.Trim ()) {
				case "404 Not Found":
					if (System.IO.File.Exists (cached_filaname)) {
						simple_message = StringBeforeDownloadingAssets.GetMessage (41);
					} else {
						simple_message = StringBeforeDownloadingAssets.GetMessage (12);
					}
					break;
				default:
					simple_message = string.Format("{0}\n{1}", StringBeforeDownloadingAssets.GetMessage(7), www.error);
					break;
				}
				MessageBoxManager.ShowSimpleCheckBox(simple_message);
			}
			else
			{
				byte[] wwwSize = www.texture.EncodeToPNG();
				if(TargetTexture2.mainTexture == null)
					TargetTexture2.mainTexture = new Texture2D((int)www.texture.width, (int)www.texture.height);
				TargetTexture2.mainTexture = www.texture;
				www.LoadImageIntoTexture(TargetTexture2.mainTexture as Texture2D);
				
				yield return new WaitForEndOfFrame();
				
				if (!System.IO.File.Exists (cached_filaname))
				{
					byte[] bytes = (TargetTexture2.mainTexture as Texture2D).EncodeToPNG();
					System.IO.File.WriteAllBytes (cached_filaname, bytes);
				}
				TargetTexture2.mainTexture.name = m_Event[i].thumb_name;
				// The UITexture holding the thumbnail is stored.
				m_EventThumb.Add(TargetTexture2);
			}
			TargetTexture2 = null;
		}

		// Old names still used by a current event are marked "new"; the cached file of any other
		// old name is deleted. Example: saved "a,b,c" with one event using a and b deletes c.png.
		if (eventList != null)
		{
			for (int j = 0; j < eventList.Length; j++)
			{
				for (int k = 0; k < m_Event.Count; k++)
				{
				    if (eventList[j] == m_Event[k].sprite_name || eventList[j] == m_Event[k].thumb_name)
	                {
	                    eventList[j] = "new";
	                }
	            }

				if (eventList[j] != "new")
				{
					string path = string.Format("{0}/{1}/{2}.png", Application.persistentDataPath, UserInfoManager.m_Language, eventList[j]);
					if (System.IO.File.Exists(path))
					{
						System.IO.File.Delete(path);
					}
				}
			}
		}

		// Writes sprite and thumbnail names in pairs: events (s1,t1) and (s2,t2) give
		// "s1,t1,s2,t2".
		System.Text.StringBuilder sb = new System.Text.StringBuilder();		
		for (int i = 0; i < m_Event.Count; i++)
		{
			sb.Append(m_Event[i].sprite_name);
			sb.Append(",");
			sb.Append(m_Event[i].thumb_name);
			if (i < m_Event.Count - 1)
			{
				sb.Append(",");
			}
		}
		UnityEngine.PlayerPrefs.DeleteKey("Event");
		UnityEngine.PlayerPrefs.SetString("Event", sb.ToString());

		// Advances after every event is processed, including events whose images failed to load.
		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Requests the event list again every 3600 s while the network manager is not blocked. Each
	/// successful response also calls ExecuteNext.
	/// </summary>
	IEnumerator CheckList()
	{
		while (true)
		{
			if(Undisposables.m_NetworkManager.m_Block == false)
			{
				VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest tPacket = new VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest();
				tPacket.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.CashShopEventListRequest, VELROVIK.ClientServerPacket.ToClient.CashShopEventListResponse>(tPacket, this.response_CashShopEventListResponse);
			}
			yield return new WaitForSeconds(3600);
		}
	}
}
