/*
 * Drives the town scene's load and building flows inside a GameWorld whose server answers are
 * scripted per test. BuildTown lays out the scene's object tree and registers prefabs and art
 * bundles under persistentDataPath. LoadMap answers the three map requests and feeds the answers
 * through a sschd_City whose host stays inactive. StartTown instead adds an active sschd_City so
 * its whole chain runs, with OneOfEach and LaterSteps supplying the answers and objects its later
 * steps read. Each test builds its own world in a using block, acts on the town's components and
 * waits with GameWorld.Step on a condition it can observe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using UnityEngine;
using Xunit;

namespace FOMClient.Tests
{
	/// <summary>
	/// Being in the Engine collection keeps xUnit from running these tests in parallel with the
	/// other classes marked so, which matters because they share static managers and scene-wide
	/// lookups such as GameObject.Find.
	/// </summary>
	[Collection("Engine")]
	public class TownTests
	{
		/// <summary>
		/// Creates a named object carrying the given components and parents it under arg_Parent
		/// when that is not null. Returning the child lets calls nest: Add(Add(a, "x"), "y") builds
		/// a/x/y and hands back y. With a null parent the object stays at the scene root, where
		/// GameObject.Find reaches it by name.
		/// </summary>
		static GameObject Add(GameObject arg_Parent, string arg_Name, params Type[] arg_Types)
		{
			GameObject go = new GameObject(arg_Name, arg_Types);
			if (arg_Parent != null)
				go.transform.SetParent(arg_Parent.transform);
			return go;
		}

		/// a house (or factory) as its prefab holds it: the objects House.Awake and Factory.Awake seek (inactive until set up, so Awake sees m_IsTownHall)
		static GameObject HouseObject(GameObject arg_Parent, string arg_Name, bool arg_TownHall, bool arg_Factory = false)
		{
			GameObject go = Add(arg_Parent, arg_Name);
			// Children added under an inactive parent are inactive in the hierarchy too, so their
			// own Awake also waits for the caller's SetActive(true), by which time every child
			// below exists.
			go.SetActive(false);
			Add(go, "Handler", typeof(Handler));
			Add(go, "RegionChecker", typeof(RegionChecker));
			Add(go, "LandCollider", typeof(BoxCollider2D));
			Add(go, "PathCollider", typeof(BoxCollider2D));
			Add(go, "MainCollider_colorized", typeof(BoxCollider2D));
			GameObject clip = Add(go, "AniClip", typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer));
			Add(clip, "MainCollider", typeof(collider_TouchEventSender), typeof(Spine.Unity.BoundingBoxFollower));
			// btn_Quest gets an Animator and a child named button, which holds the four state
			// objects the loop adds.
			GameObject quest = Add(Add(go, "btn_Quest", typeof(Animator)), "button");
			foreach (string button in new[] { "[buildcomplete]", "[complete]", "[normal]", "[accept]" })
				Add(quest, button);
			GameObject info = Add(go, "view_BuildInfo", typeof(UIPanel));
			Add(Add(info, "tag_Time", typeof(ctl_Tag)), "lbl_Text", typeof(UILabel));
			Add(Add(info, "tbtn_BuildNow"), "lbl_Text", typeof(UILabel));
			Add(go, "view_Eco", typeof(UIPanel), typeof(view_HouseEco));
			Add(go, "btn_BuildComplete");
			Add(go, "Products");
			// Factories and decos stop here without a House component; the caller adds Factory or
			// Deco itself before activating the object.
			if (arg_Factory)
				return go;
			// Townhall is added only when arg_TownHall is true, and in this file only the TownHall
			// object under Houses is built that way.
			go.AddComponent<House>().m_IsTownHall = arg_TownHall;
			if (arg_TownHall)
				go.AddComponent<Townhall>();
			return go;
		}

		/// the objects scene 4_GamePlay holds that the town chain seeks
		static void BuildTown(GameWorld arg_World)
		{
			// Undisposables is looked up rather than created here; the resource pool, loading
			// monitor and landscape objects are parented under it.
			GameObject undis = GameObject.Find("Undisposables");
			// The top bar's children are built first and rootview_UserInfo is attached last, so
			// the icon and [pb_exp] objects already exist when the component is added.
			GameObject info = Add(arg_World.UI, "rootview_UserInfo");
			foreach (string group in new[] { "[group_inven]", "[group_coin]", "[group_star]" })
				Add(Add(info, group), "img_icon");
			Add(Add(info, "[group_user_info]"), "[pb_exp]");
			info.AddComponent<rootview_UserInfo>();
			Add(arg_World.UI, "rootview_MenuBar", typeof(rootview_MenuBar));
			Add(undis, "MakeCity_Friend", typeof(MakeCity_Friend));
			// The pool is kept in the static Undisposables.m_ResourcePool as well as in the tree;
			// LoadMap calls Initialize_Char on it through that field.
			Undisposables.m_ResourcePool = Add(undis, "ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			GameObject monitor = Add(undis, "LoadingMonitor");
			Add(monitor, "img_Background", typeof(UITexture));
			Add(monitor, "lbl_CurrentTaskDescription", typeof(UILabel));
			Add(monitor, "indicator_Loading", typeof(UISprite));
			Add(undis, "LoadingIndicator");
			Add(undis, "Landscape");
			// Fx_BuiltIn is set to an empty array before Audio_Init runs on the same AudioManager,
			// which is found again by name at the scene root.
			Add(null, "AudioManager", typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager>().Fx_BuiltIn = new AudioClip[0];
			GameObject.Find("AudioManager").GetComponent<AudioManager>().Audio_Init();
			Add(Add(null, "Cameras"), "cam_Main", typeof(Camera), typeof(tk2dCamera), typeof(cam_Main));

			// The tile prefab, with its four collider children, is registered under
			// Prefabs/TileSet_1 before the Map component is created and Generate(8) runs.
			GameObject viewport = Add(null, "Viewport");
			Add(Add(viewport, "LandCollider_Map", typeof(BoxCollider2D)), "RandomIndicator");
			GameObject tile = new GameObject("TileSet_1", typeof(TileSet), typeof(tk2dSprite));
			foreach (string child in new[] { "MainCollider", "PathCollider", "PathCollider_x", "PathCollider_y" })
				Add(tile, child);
			Resources.Register("Prefabs/TileSet_1", tile);
			Add(viewport, "Map", typeof(Map)).GetComponent<Map>().Generate(8);
			GameObject objects = Add(viewport, "Objects");
			Add(objects, "VFXs");
			Add(Add(viewport, "UIFX"), "VFX");
			// Houses, Factories, Decoes and BasicFactories start as empty containers; the only
			// object BuildTown itself puts under Houses is the town hall, at its end.
			GameObject houses = Add(objects, "Houses");
			Add(objects, "Factories");
			Add(objects, "Decoes");
			Add(objects, "BasicFactories");
			GameObject buildings = Add(objects, "Buildings");
			// Tavern and WanderingMerchant get the same three children before their own components
			// are added; the merchant's component comes only after its Merchant child and both
			// Routes points exist.
			foreach (string building in new[] { "Tavern", "WanderingMerchant" })
			{
				GameObject go = Add(buildings, building);
				Add(go, "AniClip", typeof(Spine.Unity.SkeletonAnimation));
				Add(go, "btn_UpgradeComplete");
				Add(go, "Upgrade");
			}
			buildings.transform.Find("Tavern").gameObject.AddComponent<Tavern>();
			GameObject merchant = buildings.transform.Find("WanderingMerchant").gameObject;
			Add(merchant, "Merchant", typeof(Merchant));
			Add(Add(merchant, "Routes"), "MerchantFromPoint");
			Add(merchant.transform.Find("Routes").gameObject, "MerchantToPoint");
			merchant.AddComponent<WanderingMerchant>();
			Add(null, "Timer", typeof(Timer));
			GameObject characters = Add(objects, "Characters");
			GameObject user = Add(characters, "UserCharacter");
			Add(user, "aniclip_Front", typeof(Spine.Unity.SkeletonAnimation));
			user.AddComponent<UserCharacter>();
			Add(characters, "Walkers");
			Add(characters, "Mandrakes");
			// The Dandelion component sits on the Exchange child, one level below the object named
			// Dandelion.
			Add(Add(objects, "Dandelion"), "Exchange", typeof(Dandelion));

			GameObject tools = Add(Add(null, "System"), "Tools");
			Add(tools, "GlobalTouchEventHandler", typeof(globaltouchenvethandler_City));
			Add(tools, "MailRefreshLooper", typeof(MailRefreshLooper));
			Add(tools, "Rootview_Methods", typeof(rootview_Methods));
			Add(null, "AStar", typeof(AstarPath));
			Add(null, "FCM", typeof(FCM));
			Add(null, "Board", typeof(Board));
			Add(null, "Balloons");
			Add(Add(null, "Misc"), "Train", typeof(Train));
			Add(null, "ObjectsReference", typeof(ObjectsReference));
			// Encrypts "1001/uuid-1001" into LoginStuff.enc under persistentDataPath, the same id
			// and uuid that LoadMap later passes to NetworkManager.SetUserInfo.
			Cryptonizer.Encrypt("1001/uuid-1001", Application.persistentDataPath, "LoginStuff.enc", "useruuid");
			Resources.Register("Prefabs/Landscape", new GameObject("Landscape"));

			// the mandrake a house puts in the town, and a deco on the map
			GameObject mandrake = new GameObject("Mandrake", typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer), typeof(BehaviorDesigner.Runtime.BehaviorTree));
			Add(Add(mandrake, "QuestIndicator"), "MainIcon", typeof(UISprite));
			Add(mandrake, "TalkIndicator");
			Add(mandrake, "HelpIcon");
			GameObject talk = Add(Add(mandrake, "TalkBox"), "view_npctalk");
			Add(talk, "lbl_desc", typeof(UILabel));
			Add(talk, "img_npc_icon", typeof(UISprite));
			// The talk box is made inactive before TalkBoxManager is added, so that component's
			// Awake waits until the box is shown; the Mandrake component itself is added only
			// after the prefab is registered.
			talk.transform.parent.gameObject.SetActive(false);
			talk.transform.parent.gameObject.AddComponent<TalkBoxManager>();
			Resources.Register("Prefabs/Mandrakes/Mandrake", mandrake);
			mandrake.AddComponent<Mandrake>();
			GameObject walker = new GameObject("Walker", typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer), typeof(Walker));
			Add(Add(Add(walker, "TalkBox"), "view_npctalk"), "lbl_desc", typeof(UILabel));
			Add(walker.transform.Find("TalkBox/view_npctalk").gameObject, "img_npc_icon", typeof(UISprite));
			// The walker's talk box is likewise left inactive, with its label and icon in place.
			walker.transform.Find("TalkBox").gameObject.SetActive(false);
			Resources.Register("Prefabs/Walker", walker);
			// The deco reuses the house layout without a House component, gets Deco and is
			// activated before it is registered as Prefabs/Deco.
			GameObject deco = HouseObject(null, "Deco", false, true);
			deco.AddComponent<Deco>();
			deco.SetActive(true);
			Resources.Register("Prefabs/Deco", deco);
			// Only the mandrake bundle holds an asset, 1_Stand_SkeletonData.asset; the deco and
			// music bundles are written as archives with no entries, and the loading-screen
			// archive below holds a single Background.png entry with no bytes, since CreateEntry
			// alone writes none.
			SpineBundle("deco_1.unity3d");
			SpineBundle("_asset_mandrake_.unity3d", "1_Stand_SkeletonData");
			SpineBundle("bgm_morning.unity3d");
			// the loading screen's art: its background and the indicator's atlas
			using (var zip = new System.IO.Compression.ZipArchive(System.IO.File.Create(System.IO.Path.Combine(Application.persistentDataPath, "_asset_loadingmonitor.unity3d")), System.IO.Compression.ZipArchiveMode.Create))
				zip.CreateEntry("Background.png");
			Resources.Register("_asset_loadingIndicator", new GameObject("_asset_loadingIndicator", typeof(UIAtlas)));
			// Only the town hall is parented and made active here; Seed and Seed_Factory stay at
			// the scene root and are activated before being registered, so their Awake has already
			// run.
			HouseObject(houses, "TownHall", true).SetActive(true);
			GameObject seed = HouseObject(null, "Seed", false);
			GameObject factory = HouseObject(null, "Seed_Factory", false, true);
			factory.AddComponent<Factory>();
			seed.SetActive(true);
			factory.SetActive(true);
			Resources.Register("Prefabs/Seed", seed);
			Resources.Register("Prefabs/Seed_Factory", factory);
		}

		/// an art bundle the patch server would have sent: Spine data assets by name
		static void SpineBundle(string arg_File, params string[] arg_Assets)
		{
			// File.Create overwrites any file of that name, and disposing the archive writes the
			// zip directory, so each call leaves a complete bundle; with no asset names the
			// archive has no entries.
			using (var zip = new System.IO.Compression.ZipArchive(System.IO.File.Create(System.IO.Path.Combine(Application.persistentDataPath, arg_File)), System.IO.Compression.ZipArchiveMode.Create))
			{
				// Each entry, named asset plus ".asset", holds a one-line JSON object whose $type
				// names Spine.Unity.SkeletonDataAsset.
				foreach (string asset in arg_Assets)
				{
					using (var writer = new System.IO.StreamWriter(zip.CreateEntry(asset + ".asset").Open()))
						writer.Write("{\"$type\": \"Spine.Unity.SkeletonDataAsset\"}");
				}
			}
		}

		/// the scheduler of scene 4_GamePlay, not started: the map's requests are sent as LoadTileMap, LoadHouses, LoadFactories send them;
		/// the answers hold the houses and the map pieces given, and factory 1 at map index 49
		static void LoadMap(GameWorld arg_World, UserHouseOnMap[] arg_Houses, params UserMapPiece[] arg_Pieces)
		{
			// Each handler fills the paired response it is given instead of building a new one:
			// the map pieces are arg_Pieces plus the fixed factory piece, the houses are
			// arg_Houses as passed, and factory 1 always gets storage slot 6.
			arg_World.Server.On<UserGameDataMapPieceRequest>((request, paired) =>
			{
				var answer = (UserGameDataMapPieceResponse)paired;
				answer.MapPieces = new List<UserMapPiece>(arg_Pieces) { new UserMapPiece(49, 1, false, BuildingTypes.FACTORY, 1, false) };
				return answer;
			});
			arg_World.Server.On<UserGameDataHouseOnMapRequest>((request, paired) =>
			{
				var answer = (UserGameDataHouseOnMapResponse)paired;
				answer.HousesOnMap = new List<UserHouseOnMap>(arg_Houses);
				return answer;
			});
			arg_World.Server.On<UserGameDataFactoryOnMapRequest>((request, paired) =>
			{
				var answer = (UserGameDataFactoryOnMapResponse)paired;
				answer.FactoriesOnMap = new List<UserFactoryOnMap> { new UserFactoryOnMap { FactoryId = 1, MapStorageSlotKey = 6 } };
				return answer;
			});
			// The host is deactivated before sschd_City is added, so the scheduler's Awake and
			// Start do not run; only the response methods passed to the sends below drive it.
			GameObject host = new GameObject("sschd_City");
			host.SetActive(false);
			sschd_City city = host.AddComponent<sschd_City>();
			// The executor holds three steps that only count; the final GameWorld.Step spins until
			// answered reaches 3, so LoadMap returns only after all three counting steps have run.
			city.m_Executor = new Executor();
			int answered = 0;
			for (int i = 0; i < 3; i++)
				city.m_Executor.Add(new Execution(arg_Next => answered++));
			// what the chain's earlier steps (MakeResourcePool, Initialize, LoadUserInfo) have set up
			Undisposables.m_ResourcePool.Initialize_Char();
			UserInfoManager.Initialize();
			InventoryManager.Initialize();
			model_NormalQuest.Initialize();
			MandrakeManager.Initialize();
			// SetUserInfo gives the network manager the same id and uuid written to
			// LoginStuff.enc, and it is called before any Send.
			NetworkManager network = Undisposables.m_NetworkManager;
			network.SetUserInfo(1001, "uuid-1001");
			// Each Send takes the matching sschd_City response method as its callback, so the
			// answers reach the scheduler.
			network.Send<UserGameDataMapPieceRequest, UserGameDataMapPieceResponse>(new UserGameDataMapPieceRequest(), city.response_UserGameDataMapPieceResponse);
			network.Send<UserGameDataHouseOnMapRequest, UserGameDataHouseOnMapResponse>(new UserGameDataHouseOnMapRequest(), city.response_UserGameDataHouseOnMapResponse);
			network.Send<UserGameDataFactoryOnMapRequest, UserGameDataFactoryOnMapResponse>(new UserGameDataFactoryOnMapRequest(), city.response_UserGameDataFactoryOnMapResponse);
			GameWorld.Step(() => answered == 3);
		}

		/// <summary>
		/// Looks a house up by id through HouseManager; the tests treat the result as the House
		/// placed on the map.
		/// </summary>
		static House HouseOnMap(int arg_HouseId)
		{
			return HouseManager.GetHouseInfo(arg_HouseId);
		}

		[Fact]
		public void MapAnswersPutTilesHousesAndFactoriesAtTheirMapIndex()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				LoadMap(world, new[] { new UserHouseOnMap { HouseId = 2, Level = 1, MapStorageSlotKey = 4 } },
					new UserMapPiece(5, 3, true, BuildingTypes.NONE, 0, false), new UserMapPiece(10, 1, false, BuildingTypes.MANDRAKE_HOUSE, 2, false));

				Map map = GameObject.Find("Map").GetComponent<Map>();
				// Piece (5, 3, true, ...) puts tile 3, flipped, at index 5, and piece (10, 1,
				// false, MANDRAKE_HOUSE, 2, false) puts house 2 at index 10. The house's slot key
				// 4 comes from the house answer, while the factory's index 49 and slot 6 come from
				// LoadMap's fixed entries.
				Assert.Equal(3, map.GetTileUID(5));
				Assert.True(map.GetTileFlipped(5));
				House house = HouseOnMap(2);
				Assert.Equal(10, house.GetMapIndex());
				// A house stands one tile height below the tile position of its index: for index
				// 10, GetTilePositionByIndex(10) plus Vector2.down times Map.m_TileHeight.
				Assert.Equal(map.GetTilePositionByIndex(10) + Vector2.down * Map.m_TileHeight, (Vector2)house.transform.localPosition);
				Assert.Equal(4, house.m_Info.m_MapStorageSlotKey);
				// The house answer sets no IsBuildState, so the house comes up NORMAL, not
				// GROWING_UP as in the build test.
				Assert.Equal(HouseState.NORMAL, house.m_CurrentState);
				Factory factory = GameObject.Find("Viewport").transform.Find("Objects/Factories/1").GetComponent<Factory>();
				Assert.Equal(49, factory.GetMapIndex());
				Assert.Equal(6, factory.m_Info.m_MapStorageSlotKey);
			}
		}

		[Fact]
		public void AMovedHouseFreesItsOldCellsAndAMoveOntoATakenCellIsRefused()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				LoadMap(world, new[] { new UserHouseOnMap { HouseId = 1, Level = 1 }, new UserHouseOnMap { HouseId = 2, Level = 1 } },
					new UserMapPiece(16, 1, false, BuildingTypes.MANDRAKE_HOUSE, 1, false), new UserMapPiece(30, 1, false, BuildingTypes.MANDRAKE_HOUSE, 2, false));
				House first = HouseOnMap(1), second = HouseOnMap(2);
				// The map editor view is only a bare named object under world.UI, added before the
				// confirm clicks.
				Add(world.UI, "rootview_MapEditor");
				// what selecting it in the editor keeps: where it stood, which way it faced
				second.m_Info.m_MapIndex = 30;
				second.m_SideBeforeChanged = second.m_Side;

				// house 1 (2x2 from index 16) takes 16, 17, 25 and 26: house 2 may not stand on 26
				second.transform.localPosition = second.GetPosition(26);
				second.OnClick_Handler("[btn_confirm]");
				// A refused confirm sends nothing, so no HouseMoveOnMapRequest has reached the
				// server.
				Assert.Empty(world.Server.Received.OfType<HouseMoveOnMapRequest>());

				second.transform.localPosition = second.GetPosition(35);
				second.OnClick_Handler("[btn_confirm]");
				// The accepted move is read only after the step sees it arrive; the request
				// carries the house id 2, the old index 30 and the new index 35.
				GameWorld.Step(() => world.Server.Received.OfType<HouseMoveOnMapRequest>().Any());
				HouseMoveOnMapRequest sent = world.Server.Received.OfType<HouseMoveOnMapRequest>().Single();
				Assert.Equal(new[] { 2, 30, 35 }, new[] { sent.HouseId, sent.CurrentMapIndex, sent.TargetMapIndex });

				// the cells house 2 left are free for house 1
				first.transform.localPosition = first.GetPosition(30);
				// Index 35, now under house 2, is refused for house 1 in turn.
				Assert.True(first.m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow());
				first.transform.localPosition = first.GetPosition(35);
				Assert.False(first.m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow());
			}
		}

		[Fact]
		public void AHouseBuildCompleteAsksTheServerAndTurnsTheHouseBuilt()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				LoadMap(world, new[] { new UserHouseOnMap { HouseId = 2, Level = 1, MapStorageSlotKey = 3, IsBuildState = true } },
					new UserMapPiece(10, 1, false, BuildingTypes.MANDRAKE_HOUSE, 2, false));
				House house = HouseOnMap(2);
				// IsBuildState true loads the house as GROWING_UP, and the step waits for
				// m_GrowingStep to reach 3 before the tap.
				Assert.Equal(HouseState.GROWING_UP, house.m_CurrentState);
				GameWorld.Step(() => house.m_GrowingStep == 3);

				// The handler is registered just before the tap; its answer holds house 2 at level
				// 1 with its next quest ten minutes away.
				world.Server.On<HouseBuildCompleteRequest>((request, paired) =>
				{
					var answer = (HouseBuildCompleteResponse)paired;
					answer.ChangedHouseOnMap = new UserHouseOnMap { HouseId = 2, Level = 1, NextQuestAcquireLeftTime = TimeSpan.FromMinutes(10) };
					return answer;
				});
				house.OnClick_MainCollider();
				GameWorld.Step(() => house.m_CurrentState == HouseState.NORMAL);
				HouseBuildCompleteRequest sent = world.Server.Received.OfType<HouseBuildCompleteRequest>().Single();
				// House id 2 and storage slot 3 are the values of the house answer given to
				// LoadMap.
				Assert.Equal(new[] { 2, 3 }, new[] { sent.HouseId, sent.HouseMapStorageSlotKey });
			}
		}

		/// scene 4_GamePlay with its scheduler, run as the host runs it, the basic-data answer holding arg_Result
		static sschd_City StartTown(GameWorld arg_World, int arg_Result)
		{
			// arg_Result becomes the answer's ResultNumber: the chain tests pass 0, and the
			// failure test passes 1. Level 3, coin 1234 and cash 56 are read back from
			// UserInfoManager in the chain test, and the map size uses the same 8 as Generate(8)
			// in BuildTown.
			arg_World.Server.On<UserGameDataBasicRequestV2>((request, paired) =>
			{
				var answer = (UserGameDataBasicResponseV2)paired;
				answer.ResultNumber = arg_Result;
				answer.Level = 3;
				answer.Coin = 1234;
				answer.Cash = 56;
				answer.TownHall = new UserTownHallData { Level = 1 };
				answer.MapSize = new UserTileSize(8, 8);
				answer.MapPiecePageCount = 1;
				return answer;
			});
			BuildTown(arg_World);
			// Unlike LoadMap's, this scheduler sits on an active object, so its Awake and Start
			// run and it drives the chain itself.
			return new GameObject("sschd_City").AddComponent<sschd_City>();
		}

		[Fact]
		public void TownChainRunsToItsLastStepFillingTheUserTheMapAndTheInventory()
		{
			using (var world = new GameWorld())
			{
				// UserItem(5, 2, 7) is slot 5, resource 2, count 7, read back later as
				// GetResourceAmount(2) == 7.
				world.Server.On<UserGameDataResourceInventoryRequest>((request, paired) =>
				{
					var answer = (UserGameDataResourceInventoryResponse)paired;
					answer.ResourceItems = new List<UserItem> { new UserItem(5, 2, 7) };
					return answer;
				});
				// StartTown, OneOfEach and LaterSteps all run before this test's first
				// GameWorld.Step.
				StartTown(world, 0);
				OneOfEach(world);
				LaterSteps(world);
				// the last step (PlayOpenning) sets the train running
				Spine.Unity.SkeletonAnimation train = GameObject.Find("Train").transform.Find("AnimationClip").GetComponent<Spine.Unity.SkeletonAnimation>();
				GameWorld.Step(() => train.state.GetCurrent(0)?.ToString() == "running");
				// the opening run ends: the loading screen is down, the main camera on
				GameWorld.Step(() => !ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingMonitor").activeSelf);
				Assert.True(GameObject.Find("cam_Main").GetComponent<Camera>().enabled);

				Assert.Equal(new[] { 3, 1234, 56 }, new[] { UserInfoManager.prop_Level, UserInfoManager.prop_Coin, UserInfoManager.prop_Cash });
				// The coin 1234 shows with a thousands separator on the [group_coin] label that
				// LaterSteps added.
				Assert.Equal("1,234", GameObject.Find("rootview_UserInfo").transform.Find("[group_coin]/lbl_value").GetComponent<UILabel>().text);
				Assert.Equal(7, InventoryManager.GetResourceAmount(2));
				Map map = GameObject.Find("Map").GetComponent<Map>();
				Assert.Equal(3, map.GetTileUID(5));
				Assert.Equal(10, HouseOnMap(2).GetMapIndex());

				// the bench's eco points let house 2's mandrake out; a tap opens its sudden event, the next one (no quest left) its talk
				Mandrake radi = GameObject.Find("Mandrakes").GetComponentInChildren<Mandrake>();
				Assert.Equal(102, radi.prop_UID);
				MandTalkManager.Refresh();
				// A tap is a press followed by a release on the same handler; the first one is
				// answered by a SuddenEventOpenRequest for event 2.
				radi.onpress_MainHandler(true);
				radi.onpress_MainHandler(false);
				GameWorld.Step(() => MandTalkManager.GetSuddenEventOpened(2));
				Assert.Equal(2, world.Server.Received.OfType<SuddenEventOpenRequest>().Single().EventOpenId);
				// the player answers the boxes of the art bundles that are not served
				while (!ESCWindowCloser.NothingPopedUp())
					world.ConfirmBox.Confirm();
				// With the event already opened, the second tap shows the talk box, whose text is
				// one of two lines.
				radi.onpress_MainHandler(true);
				radi.onpress_MainHandler(false);
				Assert.Contains(ObjectFinder.Seek(radi.gameObject, "TalkBox", "lbl_desc").GetComponent<UILabel>().text, new[] { "Hmm... is it nap time yet?", "A quiet day is a good day." });

				// the walkers of the data walk the road; a tap on one shows one of its lines
				Walker[] walkers = GameObject.Find("Walkers").GetComponentsInChildren<Walker>();
				Assert.Equal(2, walkers.Length);
				walkers[0].OnClick_Talk();
				GameWorld.Step(() => !string.IsNullOrEmpty(ObjectFinder.Seek(walkers[0].gameObject, "lbl_desc").GetComponent<UILabel>().text));
			}
		}

		/// answers to the steps after the inventory that hold one of each list
		static void OneOfEach(GameWorld arg_World)
		{
			// Each list answer holds exactly one element. The map answer repeats LoadMap's pieces
			// and adds a deco piece, id 2 at index 30.
			arg_World.Server.On<CashShopEventListRequest>((request, paired) =>
			{
				var answer = (CashShopEventListResponse)paired;
				answer.CashShopEventProductList = new List<UserCashShopEventProduct> { new UserCashShopEventProduct { CashShopProductUid = 9999 } };
				return answer;
			});
			arg_World.Server.On<UserGameDataConsumableItemInventoryListRequest>((request, paired) =>
			{
				var answer = (UserGameDataConsumableItemInventoryListResponse)paired;
				answer.ConsumableItemInventoryList = new List<UserItem> { new UserItem(1, 2, 1) };
				return answer;
			});
			arg_World.Server.On<UserGameDataBasicFactoryRequest>((request, paired) =>
			{
				var answer = (UserGameDataBasicFactoryResponse)paired;
				answer.BasicFactories = new List<UserBasicFactoryData> { new UserBasicFactoryData { BasicFactoryId = 99 } };
				return answer;
			});
			arg_World.Server.On<FriendUserHopeListViewRequest>((request, paired) =>
			{
				var answer = (FriendUserHopeListViewResponse)paired;
				answer.UserFriendHopeList = new List<UserFriendHopeList> { new UserFriendHopeList() };
				return answer;
			});
			arg_World.Server.On<FriendUserMyFriendRequest>((request, paired) =>
			{
				var answer = (FriendUserMyFriendResponse)paired;
				answer.MyFriendList = new List<UserFriendMyFriendList> { new UserFriendMyFriendList() };
				return answer;
			});
			arg_World.Server.On<FriendUserMandAcceptHelpCheckListRequest>((request, paired) =>
			{
				var answer = (FriendUserMandAcceptHelpCheckListResponse)paired;
				answer.FriendMandAcceptHelpList = new List<UserFriendMandAcceptHelpList> { new UserFriendMandAcceptHelpList() };
				return answer;
			});
			arg_World.Server.On<UserGameDataAchievementListRequest>((request, paired) =>
			{
				var answer = (UserGameDataAchievementListResponse)paired;
				answer.AchievementList = new List<AchievementItem> { new AchievementItem() };
				return answer;
			});
			arg_World.Server.On<OptionStateRequest>((request, paired) =>
			{
				var answer = (OptionStateResponse)paired;
				answer.LoginList = new List<BenderTypes> { BenderTypes.NONE };
				return answer;
			});
			arg_World.Server.On<UserGameDataHouseGachaFreeCoolDownListRequest>((request, paired) =>
			{
				var answer = (UserGameDataHouseGachaFreeCoolDownListResponse)paired;
				answer.HouseGachaFreeCoolDownSlotList = new List<UserCoolDownSlotData> { new UserCoolDownSlotData(999, TimeSpan.Zero) };
				return answer;
			});
			arg_World.Server.On<UserGameDataMapPieceRequest>((request, paired) =>
			{
				var answer = (UserGameDataMapPieceResponse)paired;
				answer.MapPieces = new List<UserMapPiece> { new UserMapPiece(5, 3, true, BuildingTypes.NONE, 0, false), new UserMapPiece(10, 1, false, BuildingTypes.MANDRAKE_HOUSE, 2, false), new UserMapPiece(49, 1, false, BuildingTypes.FACTORY, 1, false), new UserMapPiece(30, 1, false, BuildingTypes.DECO, 2, false) };
				return answer;
			});
			arg_World.Server.On<UserGameDataHouseOnMapRequest>((request, paired) =>
			{
				var answer = (UserGameDataHouseOnMapResponse)paired;
				answer.HousesOnMap = new List<UserHouseOnMap> { new UserHouseOnMap { HouseId = 2, Level = 1, MapStorageSlotKey = 4 } };
				return answer;
			});
			arg_World.Server.On<UserGameDataFactoryOnMapRequest>((request, paired) =>
			{
				var answer = (UserGameDataFactoryOnMapResponse)paired;
				answer.FactoriesOnMap = new List<UserFactoryOnMap> { new UserFactoryOnMap { FactoryId = 1, MapStorageSlotKey = 6 } };
				return answer;
			});
			arg_World.Server.On<UserGameDataNormalQuestCompleteListRequest>((request, paired) =>
			{
				var answer = (UserGameDataNormalQuestCompleteListResponse)paired;
				answer.CompleteQuestBook = new List<long> { 1 << 2 };	// quest 3, Radi's, is done
				return answer;
			});
			arg_World.Server.On<UserGameDataNormalQuestRunningListRequest>((request, paired) =>
			{
				var answer = (UserGameDataNormalQuestRunningListResponse)paired;
				// Quest 2 is running with a single completion condition at state 0.
				answer.RunningQuestList = new List<UserRunningQuest> { new UserRunningQuest { QuestId = 2, CompleteConditionState = new List<int> { 0 } } };
				return answer;
			});
		}

		/// the objects the steps after the inventory read: the top bar, the menu bar and the train
		static void LaterSteps(GameWorld arg_World)
		{
			GameObject balloon = new GameObject("Balloon", typeof(BalloonPresent));
			Add(balloon, "Label", typeof(UILabel));
			Resources.Register("Prefabs/Balloon", balloon);
			// the top bar (rootview_UserInfo.init) and the menu bar (rootview_MenuBar.Init)
			GameObject info = GameObject.Find("rootview_UserInfo");
			GameObject profile = info.transform.Find("[group_user_info]").gameObject;
			profile.AddComponent<view_UserProfile>();
			profile.transform.Find("[pb_exp]").gameObject.AddComponent<UIProgressBar>();
			foreach (string label in new[] { "lbl_name", "lbl_town", "lbl_level_value" })
				Add(profile, label, typeof(UILabel));
			Add(profile, "img_class", typeof(UISprite));
			foreach (string group in new[] { "[group_inven]", "[group_coin]", "[group_star]" })
				Add(info.transform.Find(group).gameObject, "lbl_value", typeof(UILabel));
			Add(info.transform.Find("[group_inven]").gameObject, "[pb]", typeof(UIProgressBar));
			Add(info, "[btn_photo_mode]");
			Add(info, "[group_SuddenEvent]");
			// FriendCharacter is made inactive when created; its aniclip_Front child is added
			// through a fresh lookup under Characters.
			Add(GameObject.Find("Characters"), "FriendCharacter").SetActive(false);
			Add(GameObject.Find("Characters").transform.Find("FriendCharacter").gameObject, "aniclip_Front", typeof(Spine.Unity.SkeletonAnimation));
			GameObject menu = GameObject.Find("rootview_MenuBar");
			GameObject town = Add(menu, "view_UserTown", typeof(Animator));
			Add(Add(town, "[group_center]"), "[btn_show_menu]");
			Add(town, "[group_right]");
			GameObject left = Add(town, "[group_left]");
			// Both the friend and the mail badges start inactive.
			Add(Add(left, "[btn_friend]"), "lbl_Badge").SetActive(false);
			Add(Add(left, "[btn_mail]"), "lbl_Badge").SetActive(false);
			Add(left, "[btn_achieve]");
			foreach (string view in new[] { "rootview_MapEditor", "rootview_Store", "rootview_Inventory" })
				Add(arg_World.UI, view);
			GameObject friends = Add(menu, "view_FriendMenu");
			Add(friends, "img_shadow", typeof(TweenPosition));
			Add(friends, "[group_default]");
			Add(friends, "[btn_friend_list]");
			Add(Add(friends, "[group_friend_list]", typeof(UIScrollView)), "[group_list]", typeof(UIWrapContent));
			// The train's AnimationClip goes under the Train that BuildTown placed under Misc; the
			// tests wait for its track 0 to play running.
			Add(GameObject.Find("Train"), "AnimationClip", typeof(Spine.Unity.SkeletonAnimation));
		}

		[Fact]
		public void ANewAccountBootsItsTownToTheOpeningAndOpensAnEmptyFriendListAndMailbox()
		{
			using (var world = new GameWorld())
			{
				// Without OneOfEach, the later list requests get the paired responses as the
				// server supplies them, and the test waits only for the train to run.
				StartTown(world, 0);
				LaterSteps(world);
				Spine.Unity.SkeletonAnimation train = GameObject.Find("Train").transform.Find("AnimationClip").GetComponent<Spine.Unity.SkeletonAnimation>();
				GameWorld.Step(() => train.state.GetCurrent(0)?.ToString() == "running");

				rootview_Friends friends = FriendTests.FriendsWindow();
				friends.Open();
				// The step waits for [view_myfriend] to turn active; with no friends, the
				// empty-list group is expected to be showing.
				GameObject my = ObjectFinder.Seek(friends.gameObject, "[view_myfriend]");
				GameWorld.Step(() => my.activeSelf);
				Assert.True(ObjectFinder.Seek(my, "[group_list_empty]").activeSelf);

				MailTests.MailboxPrefab();
				GameObject.Find("rootview_MenuBar").GetComponent<rootview_MenuBar>().OnClick_Mail();
				// Unity names instantiated copies with a (Clone) suffix, so the mailbox is sought
				// under UI as rootview_Mailbox(Clone).
				Assert.True(ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Mailbox(Clone)", "view_Empty").activeSelf);
			}
		}

		[Fact]
		public void AFailedBasicDataAnswerStopsTheTownChainWithMessage1080()
		{
			using (var world = new GameWorld())
			{
				StartTown(world, 1);
				// The expected text is message 1080 from TextConvertor with " (2)" appended; the
				// step waits until a confirm box under UI shows exactly that.
				string message = TextConvertor.Load(1080) + " (2)";
				GameWorld.Step(() => world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Any(arg_Box => ObjectFinder.Seek(arg_Box.gameObject, "view_mbox", "lbl_Normal").GetComponent<UILabel>().text == message));
				// After the box appears, two seconds of real time pass, and the assertion expects
				// no UserDeviceMiscRequest to have been received in that time.
				var watch = System.Diagnostics.Stopwatch.StartNew();
				GameWorld.Step(() => watch.Elapsed.TotalSeconds > 2);
				Assert.Empty(world.Server.Received.OfType<UserDeviceMiscRequest>());
			}
		}
	}
}
