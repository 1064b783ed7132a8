/*
 * Tests the map editor end to end against a fake server: BuildTown registers the prefabs and
 * builds the town scene and editor views a test needs, then each test drives the editor through
 * its public handlers. Placing, OnMap and Decos find or create decos on the map by map index, and
 * PriceOnConfirmBox adds a price area to the confirm box prefab. Each test sets its balances or
 * inventory lists, scripts the server's answer with world.Server.On, clicks through the editor,
 * steps the world until a visible result appears, and then checks both the requests in
 * world.Server.Received and the client's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;
using static FOMClient.Tests.HouseTests;

namespace FOMClient.Tests
{
	/// <summary>
	/// Tests in the xUnit collection "Engine" never run in parallel with each other, which matters
	/// because they share static state such as UserInfoManager, InventoryManager, Undisposables and
	/// the Resources registrations.
	/// </summary>
	[Collection("Engine")]
	public class MapEditorTests
	{
		/// what the town scene holds for the map editor: the map of 16x16 empty tiles, the object groups,
		/// the editor with its bottom bar and right panel, the HUD money labels, the tools
		static rootview_MapEditor BuildTown(GameWorld arg_World)
		{
			// the art bundles the update scene downloads are not in the repo: bundles without the art stand for them
			foreach (string bundle in new[] { "deco_1", "deco_2", "house_101", "tilesets_tk2d" })
				using (var zip = new ZipArchive(File.Create(Path.Combine(PlayerLoopStandIn.PersistentDataPath, bundle + ".unity3d")), ZipArchiveMode.Create))
					zip.CreateEntry("readme.txt");

			// Tile prefab registered under "Prefabs/TileSet_1", with one main collider and three
			// path colliders under it.
			GameObject tile = new GameObject("TileSet_1");
			foreach (string child in new[] { "MainCollider", "PathCollider", "PathCollider_x", "PathCollider_y" })
				Make(tile, child);
			tile.AddComponent<TileSet>();
			tile.AddComponent<tk2dSprite>();
			Resources.Register("Prefabs/TileSet_1", tile);

			// Deco prefab: a handler, a region checker, a land collider and a Spine clip whose
			// main collider follows its bounding box.
			GameObject deco = new GameObject("Deco");
			Make(deco, "Handler", typeof(Handler));
			Make(deco, "RegionChecker", typeof(RegionChecker));
			Make(deco, "LandCollider", typeof(BoxCollider2D));
			Make(deco, "AniClip/MainCollider", typeof(BoundingBoxFollower));
			Make(deco, "AniClip", typeof(SkeletonAnimation), typeof(MeshRenderer));
			deco.AddComponent<Deco>();
			Resources.Register("Prefabs/Deco", deco);

			// Viewport holds the map's land collider and one object group per building kind; tests
			// find decos under Objects/Decoes by name.
			GameObject viewport = Make(null, "Viewport");
			Make(viewport, "LandCollider_Map", typeof(BoxCollider2D));
			foreach (string group in new[] { "Houses", "Factories", "Decoes", "VFXs" })
				Make(viewport, "Objects/" + group);
			Make(viewport, "Objects/Characters/FriendCharacter/aniclip_Front", typeof(SkeletonAnimation));
			Make(viewport, "Objects/Houses/TownHall/btn_BuildComplete");
			Make(viewport, "Objects/Houses/TownHall", typeof(Townhall));
			Make(viewport, "UIFX/VFX");
			// Generate(16) gives a 16x16 map, so tile indices run from 0 to 255; the tile test
			// fills 0 to 249 and then checks all 256.
			Make(viewport, "Map", typeof(Map)).GetComponent<Map>().Generate(16);
			Make(null, "Cameras/cam_Main");
			// An empty built-in effects array, so the audio manager has no clips to index.
			Make(null, "AudioManager", typeof(AudioManager)).GetComponent<AudioManager>().Fx_BuiltIn = new AudioClip[0];
			Make(null, "Undisposables/MakeCity_Friend", typeof(MakeCity_Friend));
			// The pool is stored in Undisposables as well as created, so code that reads
			// Undisposables.m_ResourcePool finds this instance.
			Undisposables.m_ResourcePool = Make(null, "Undisposables/ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			Make(null, "System/Tools/SceneScheduler");
			Make(null, "System/Tools/Purchaser");
			// An empty achievement list, so anything that reads m_Data sees no entries instead of
			// null.
			Make(null, "Tools/Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>().m_Data = new List<rootview_Achievement.AChieve>();

			// the house prefab seeks the scene's camera and friend-visit state when it wakes
			GameObject seed = new GameObject("Seed");
			Make(seed, "Handler", typeof(Handler));
			Make(seed, "RegionChecker", typeof(RegionChecker));
			foreach (string collider in new[] { "LandCollider", "PathCollider", "MainCollider_colorized" })
				Make(seed, collider, typeof(BoxCollider2D));
			Make(seed, "AniClip/MainCollider", typeof(BoundingBoxFollower), typeof(collider_TouchEventSender));
			Make(seed, "AniClip", typeof(SkeletonAnimation), typeof(MeshRenderer));
			Make(seed, "view_BuildInfo/tag_Time", typeof(ctl_Tag));
			Make(seed, "view_BuildInfo", typeof(UIPanel));
			Make(seed, "view_Eco", typeof(UIPanel), typeof(view_HouseEco));
			Make(seed, "btn_Quest");
			seed.AddComponent<House>();
			Resources.Register("Prefabs/Seed", seed);

			// The HUD and editor views go under the world's UI root; tests search for them from
			// world.UI.
			GameObject ui = arg_World.UI;
			GameObject info = Make(ui, "rootview_UserInfo");
			foreach (string label in new[] { "[group_user_info]/lbl_name", "[group_user_info]/lbl_town", "[group_user_info]/lbl_level_value", "[group_inven]/lbl_value", "[group_star]/lbl_value", "[group_coin]/lbl_value" })
				Make(info, label, typeof(UILabel));
			foreach (string icon in new[] { "[group_inven]/img_icon", "[group_star]/img_icon", "[group_coin]/img_icon" })
				Make(info, icon);
			Make(info, "[group_inven]/[pb]", typeof(UIProgressBar));
			Make(info, "[group_user_info]/[pb_exp]", typeof(UIProgressBar));
			Make(info, "[group_user_info]", typeof(view_UserProfile));
			// The labels, icons and progress bars are built before rootview_UserInfo is added and
			// init() is called; the star and coin lbl_value labels are the ones the tests read
			// back.
			info.AddComponent<rootview_UserInfo>().init();

			// Cash shop with four tabs and its own star and coin labels, built the same way:
			// children first, component last.
			GameObject shop = Make(ui, "rootview_Cashshop");
			for (int i = 0; i < 4; i++)
				Make(shop, "Root/view_Tabs/tab_" + i + "/img_Foreground");
			foreach (string path in new[] { "Root/lbl_DescBlack", "Root/view_CashShop", "Root/view_Event/view_empty", "Root/view_Event/view_SlotContainer", "Root/[btn_group]/Btn_StarFree", "Root/[btn_group]/Btn_PointStar" })
				Make(shop, path);
			Make(shop, "Money/[group_star]/lbl_value", typeof(UILabel));
			Make(shop, "Money/[group_coin]/lbl_value", typeof(UILabel));
			shop.AddComponent<rootview_Cashshop>();
			// nor are the VFX prefabs: the player answers the box of the bundle that cannot hold them
			VFXManager.Initialize();
			// Steps the world until the confirm box's label starts with message 7 of
			// StringBeforeDownloadingAssets, so the box being answered is that one and not some
			// other prompt.
			GameWorld.Step(() => arg_World.ConfirmBox.GetComponentInChildren<UILabel>().text.StartsWith(StringBeforeDownloadingAssets.GetMessage(7)));
			arg_World.ConfirmBox.Confirm();
			// NewManager is set up only after the box is confirmed.
			NewManager.Initilize();

			Make(ui, "rootview_Store");
			// The map editor: an option bar with two toggles, a bottom bar and a right panel under
			// view_Contents.
			GameObject editor = Make(ui, "rootview_MapEditor");
			Make(editor, "view_OptionBar/toggle_Transparent", typeof(UIToggle));
			Make(editor, "view_OptionBar/toggle_Colorized", typeof(UIToggle));
			GameObject bottom = Make(editor, "view_Contents/view_bot");
			// The store unit shows either an object (name, value, cost with icon, Spine preview)
			// or a tile (name and sprite).
			GameObject store = Make(bottom, "[group_store]");
			foreach (string label in new[] { "lbl_name", "lbl_value", "[cost]/lbl_value" })
				Make(store, "[group_object]/" + label, typeof(UILabel));
			Make(store, "[group_object]/[cost]/img_icon", typeof(UISprite));
			Make(store, "[group_object]/spine_obj/collider");
			Make(store, "[group_object]/spine_obj", typeof(SkeletonAnimation));
			Make(store, "[group_tile]/lbl_name", typeof(UILabel));
			Make(store, "[group_tile]/img_obj", typeof(UISprite));
			Make(store, "btn_store");
			store.AddComponent<view_MapEditor_StoreUnit>();
			// Each of these groups gets an Animator and a MapEditor_AnimationCallback.
			foreach (string list in new[] { "[group_store]/[group_object]", "[group_store]/[group_tile]", "[group_inven]/[group_mode_object]/[group_list]",
				"[group_inven]/[group_mode_object]/[btn_change_mode]", "[group_inven]/[group_mode_tile]/[btn_change_mode]" })
				Make(bottom, list, typeof(Animator), typeof(MapEditor_AnimationCallback));
			// The [list] containers are made before the view_MapEditor_List components are added
			// to their parents below.
			foreach (string list in new[] { "[list_house]", "[list_factory]", "[list_deco]" })
				Make(bottom, "[group_inven]/[group_mode_object]/[group_list]/" + list + "/[list]");
			Make(bottom, "[group_inven]/[group_mode_object]/[group_list]/[group_store]");
			foreach (string list in new[] { "[list_house]", "[list_factory]", "[list_deco]" })
				Make(bottom, "[group_inven]/[group_mode_object]/[group_list]/" + list, typeof(view_MapEditor_List));
			Make(bottom, "[group_inven]/[group_mode_tile]/[group_list]/[list]");
			Make(bottom, "[group_inven]/[group_mode_tile]/[group_list]", typeof(Animator), typeof(MapEditor_AnimationCallback), typeof(view_MapEditor_List));
			GameObject tab = Make(bottom, "[group_inven]/[group_mode_object]/[group_tab]", typeof(Animator), typeof(MapEditor_AnimationCallback));
			// One tab button each for houses, factories and decos, each with a toggle image, an
			// icon and a label.
			foreach (string button in new[] { "[btn_house]", "[btn_factory]", "[btn_deco]" })
			{
				Make(tab, button + "/img_toggle");
				Make(tab, button + "/img_icon", typeof(UISprite));
				Make(tab, button + "/lbl", typeof(UILabel));
			}
			tab.AddComponent<view_MapEditorTab>();
			bottom.AddComponent<view_MapEditor_Bottom>();
			// The right panel has an inventory list and a store list, each animated like the
			// bottom groups.
			foreach (string group in new[] { "[group_inven]", "[group_store]" })
			{
				Make(editor, "view_Contents/view_right/" + group + "/[list]");
				Make(editor, "view_Contents/view_right/" + group, typeof(Animator), typeof(MapEditor_AnimationCallback), typeof(view_MapEditor_List));
			}
			Make(editor, "view_Contents/view_right", typeof(view_MapEditor_Right));
			Make(editor, "view_Contents", typeof(view_Contents));
			// Initialize comes last, once every view under the editor exists; tests call
			// InstallObject on the returned component.
			rootview_MapEditor mapEditor = editor.AddComponent<rootview_MapEditor>();
			mapEditor.Initialize();
			return mapEditor;
		}

		/// the deco the editor put on the map to be placed (the store's purchase calls InstallObject), dragged to the index
		static Deco Placing(int arg_MapIndex)
		{
			// Finds the deco named "Purchasing" under Objects/Decoes and moves it onto the tile
			// with the given index, so that a following [btn_confirm] places it there.
			Deco deco = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", "Purchasing").GetComponent<Deco>();
			deco.transform.localPosition = deco.GetPosition(arg_MapIndex);
			return deco;
		}

		/// the deco standing on the map under the name its index gives it
		static Deco OnMap(int arg_MapIndex)
		{
			// Returns null when no deco has that name, so tests can wait for a deco to disappear
			// with OnMap(i) == null.
			GameObject deco = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", arg_MapIndex.ToString());
			return deco != null ? deco.GetComponent<Deco>() : null;
		}

		/// decos the town loads onto the map (uid 1: a 1x1 flower pot)
		static void Decos(params int[] arg_MapIndexes)
		{
			// Places one deco of uid 1 at each index, with false as the last argument; each one is
			// found later by its index as its name.
			foreach (int index in arg_MapIndexes)
				GameObject.Find("Map").GetComponent<Map>().CreateBuilding(VELROVIK.BuildingTypes.DECO, index, 1, false);
		}

		/// the price the confirm box prefab shows when there is one to pay: currency icon and amount
		static void PriceOnConfirmBox()
		{
			// Adds lbl_Background_Resource under view_mbox of the loaded confirm box prefab; the
			// sell test reads the price "10" from its lbl_Normal.
			GameObject price = Make(Resources.Load("Prefabs/MessageBoxes/mbox_Window_Confirm") as GameObject, "view_mbox/lbl_Background_Resource");
			Make(price, "icon_Normal", typeof(UISprite));
			Make(price, "lbl_Normal", typeof(UILabel));
			Make(price, "spr_Background", typeof(UISprite));
			price.AddComponent<lbl_Background>();
		}

		/// <summary>
		/// Worked case: cash starts at 50, the request carries a cash cost of 20, and the server
		/// answers 30, so both the stored cash and the HUD star label must read 30.
		/// </summary>
		[Fact]
		public void ADecoSoldOnceForCashStandsOnTheMapWithTheAnsweredCashAndIsRefusedTheSecondTime()
		{
			using (var world = new GameWorld())
			{
				rootview_MapEditor editor = BuildTown(world);
				UserInfoManager.prop_Cash = 50;
				world.Server.On<DecoBuildOnMapFromShopRequest>((request, paired) =>
				{
					// The server fills in the paired response it is given and returns it; only
					// ChangedCurrency is set here.
					var answer = (DecoBuildOnMapFromShopResponse)paired;
					answer.ChangedCurrency = new UserCost(VELROVIK.CostTypes.CASH, 30);
					return answer;
				});

				// deco 3, the rocket: no coin purchase, one cash purchase
				editor.InstallObject(Category.DECO, 3, InstallType.FROM_STORE);
				Placing(40).OnClick_Handler("[btn_confirm]");
				// Waits for the placed deco to appear under the name "40", its map index.
				GameWorld.Step(() => ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", "40") != null);

				var sent = world.Server.Received.OfType<DecoBuildOnMapFromShopRequest>().Single();
				Assert.Equal(40, sent.MapIndex);
				Assert.Equal(VELROVIK.CostTypes.CASH, sent.UseBuyCost.CostType);
				Assert.Equal(20, sent.UseBuyCost.Cost);
				Assert.Equal(3, ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", "40").GetComponent<Deco>().prop_UID);
				Assert.Equal(30, UserInfoManager.prop_Cash);
				Assert.Equal("30", ObjectFinder.Seek(world.UI, "rootview_UserInfo", "[group_star]", "lbl_value").GetComponent<UILabel>().text);

				// Waits for the first "Purchasing" object to go, so that the second InstallObject
				// creates a new one.
				GameWorld.Step(() => ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", "Purchasing") == null);
				editor.InstallObject(Category.DECO, 3, InstallType.FROM_STORE);
				Placing(60).OnClick_Handler("[btn_confirm]");
				GameWorld.Step(() => ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes", "Purchasing") == null);
				// The second confirm at 60 must send no request; one request in total is the only
				// one received.
				Assert.Single(world.Server.Received.OfType<DecoBuildOnMapFromShopRequest>());
			}
		}

		/// <summary>
		/// Worked case: 250 tiles go in a first batch of 200 and a second of 50, with indices 0 to
		/// 249 in order.
		/// </summary>
		[Fact]
		public void StoringAllTilesMovesThemToTheInventoryInBatchesOf200()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				// The tile inventory is cleared so the final count comes only from the answers.
				InventoryManager.m_list_TileInfo.Clear();
				Map map = GameObject.Find("Map").GetComponent<Map>();
				for (int i = 0; i < 250; i++)
					map.SetTileUID(i, 1, false, false);
				int stored = 0;
				world.Server.On<TileSelectMoveInventoryRequest>((request, paired) =>
				{
					var answer = (TileSelectMoveInventoryResponse)paired;
					// stored adds up across batches (200, then 250), and each answer reports that
					// running total; the final count of 250 shows the client takes the answered
					// count as the new total and does not add it on.
					stored += request.MapPieces.Count;
					answer.ChangedTileItem = new List<UserItem> { new UserItem { Id = 1, Count = stored, StorageSlotKey = 7 } };
					return answer;
				});

				ObjectFinder.Seek(world.UI, "view_Contents").GetComponent<view_Contents>().ChangeToTileMode();
				ObjectFinder.Seek(world.UI, "view_bot").GetComponent<view_MapEditor_Bottom>().OnClick_StoreAll();
				world.ConfirmBox.Confirm();
				// Index 249 is the last one filled, so waiting on it waits for both batches.
				GameWorld.Step(() => map.GetTileUID(249) == 0);

				var sent = world.Server.Received.OfType<TileSelectMoveInventoryRequest>().ToList();
				Assert.Equal(new[] { 200, 50 }, sent.Select(x => x.MapPieces.Count));
				Assert.Equal(Enumerable.Range(0, 250), sent.SelectMany(x => x.MapPieces).Select(x => x.MapPieceIndex));
				Assert.Equal(250, InventoryManager.m_list_TileInfo.Single(x => x.m_UID == 1).m_Count);
				Assert.All(Enumerable.Range(0, 256), i => Assert.Equal(0, map.GetTileUID(i)));
			}
		}

		/// <summary>
		/// Two inventory entries with the same house id: the request must use the first slot key,
		/// 7, and only the entry with 8 may remain.
		/// </summary>
		[Fact]
		public void HouseMovedFromTheInventoryOntoTheMapLeavesTheInventoryOnce()
		{
			using (var world = new GameWorld())
			{
				rootview_MapEditor editor = BuildTown(world);
				InventoryManager.m_list_HouseInfo.Clear();
				InventoryManager.m_list_HouseInfo.Add(new HouseInfo { HouseId = 1, Level = 1, StorageSlotKey = 7 });
				InventoryManager.m_list_HouseInfo.Add(new HouseInfo { HouseId = 1, Level = 1, StorageSlotKey = 8 });

				world.Server.On<HouseBuildOnMapFromInventoryRequest>((request, paired) =>
				{
					var answer = (HouseBuildOnMapFromInventoryResponse)paired;
					// A build time of ten minutes left, so the house goes into GROWING_UP, which
					// the test waits for.
					answer.HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = 1, MapStorageSlotKey = 21, BuildCompleteLeftTime = TimeSpan.FromMinutes(10) };
					return answer;
				});

				editor.InstallObject(Category.HOUSE, 1, InstallType.FROM_INVENTORY);
				// The house from the inventory appears under Objects/Houses as "1".
				House house = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "1").GetComponent<House>();
				house.transform.localPosition = house.GetPosition(60);
				house.OnClick_Handler("[btn_confirm]");
				GameWorld.Step(() => house.m_CurrentState == HouseState.GROWING_UP);

				var sent = world.Server.Received.OfType<HouseBuildOnMapFromInventoryRequest>().Single();
				Assert.Equal(60, sent.MapIndex);
				Assert.Equal(7, sent.HouseInventoryStorageSlotKey);
				Assert.Equal(8, InventoryManager.m_list_HouseInfo.Single(x => x.HouseId == 1).StorageSlotKey);
			}
		}

		/// <summary>
		/// Coin 10 is too little for deco 1 from the store: the confirm box shows the refusal text
		/// with key 24, and cancelling it must leave coin at 10 with no request sent.
		/// </summary>
		[Fact]
		public void PlacementWithTooLittleCoinIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				rootview_MapEditor editor = BuildTown(world);
				UserInfoManager.prop_Coin = 10;

				editor.InstallObject(Category.DECO, 1, InstallType.FROM_STORE);
				Placing(40).OnClick_Handler("[btn_confirm]");
				mbox_Window_Confirm box = world.ConfirmBox;

				Assert.Equal(TextConvertor.Load(24), ObjectFinder.Seek(box.gameObject, "lbl_Normal").GetComponent<UILabel>().text);
				box.Cancel();
				Assert.Empty(world.Server.Received.OfType<DecoBuildOnMapFromShopRequest>());
				Assert.Equal(10, UserInfoManager.prop_Coin);
			}
		}

		/// <summary>
		/// Select, rotate, move from 40 to 60, confirm: the single request carries id 1, the old
		/// and new index and IsReverse true, and the deco keeps the new place and the flip.
		/// </summary>
		[Fact]
		public void DecoMovedAndFlippedOnTheMapSendsItsOldAndNewPlace()
		{
			using (var world = new GameWorld())
			{
				rootview_MapEditor editor = BuildTown(world);
				Decos(40);
				Deco deco = OnMap(40);

				deco.OnClick_MainCollider();
				deco.OnClick_Handler("[btn_rotate]");
				deco.transform.localPosition = deco.GetPosition(60);
				deco.OnClick_Handler("[btn_confirm]");
				// prop_CanSelectObject coming back true marks the end of the move.
				GameWorld.Step(() => editor.prop_CanSelectObject);

				var sent = world.Server.Received.OfType<DecoMoveOnMapRequest>().Single();
				Assert.Equal((1, 40, 60, true), (sent.DecoId, sent.CurrentMapIndex, sent.TargetMapIndex, sent.IsReverse));
				Assert.Equal(60, deco.GetMapIndex());
				Assert.True(deco.prop_Flipped);
			}
		}

		/// <summary>
		/// The same moves ended with [btn_cancel] put the deco back at 40 unflipped and allow
		/// selecting again, with no request.
		/// </summary>
		[Fact]
		public void DecoMovedAndFlippedThenCancelledGoesBackWithoutARequest()
		{
			using (var world = new GameWorld())
			{
				rootview_MapEditor editor = BuildTown(world);
				Decos(40);
				Deco deco = OnMap(40);

				deco.OnClick_MainCollider();
				deco.OnClick_Handler("[btn_rotate]");
				deco.transform.localPosition = deco.GetPosition(60);
				deco.OnClick_Handler("[btn_cancel]");

				Assert.Equal(40, deco.GetMapIndex());
				Assert.False(deco.prop_Flipped);
				Assert.True(editor.prop_CanSelectObject);
				Assert.Empty(world.Server.Received.OfType<DecoMoveOnMapRequest>());
			}
		}

		/// <summary>
		/// Worked case: coin 500, the box shows a price of 10, and the server answers 510, which
		/// the stored coin and the HUD coin label must both show; the request carries the coin held
		/// before the sale.
		/// </summary>
		[Fact]
		public void DecoSoldFromTheMapLeavesItWithTheAnsweredCoin()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				PriceOnConfirmBox();
				// the town hall, whose upgrade the eco points of the town decide
				GameObject hall = Make(GameObject.Find("Viewport"), "Objects/Houses/TownHall");
				Make(hall, "btn_BuildComplete");
				hall.AddComponent<Townhall>();
				UserInfoManager.prop_Coin = 500;
				Decos(40);
				world.Server.On<DecoSellFromMapRequest>((request, paired) =>
				{
					var answer = (DecoSellFromMapResponse)paired;
					answer.ChangedCurrency = new UserCost(VELROVIK.CostTypes.COIN, 510);
					return answer;
				});

				OnMap(40).OnClick_MainCollider();
				var pf = Resources.Load("Prefabs/MessageBoxes/mbox_Window_Confirm") as GameObject;
				OnMap(40).OnClick_Handler("btn_Sell");
				Assert.Equal(TextConvertor.Load(1710), ObjectFinder.Seek(world.ConfirmBox.gameObject, "view_mbox", "lbl_Normal").GetComponent<UILabel>().text);
				Assert.Equal("10", ObjectFinder.Seek(world.ConfirmBox.gameObject, "lbl_Background_Resource", "lbl_Normal").GetComponent<UILabel>().text);
				world.ConfirmBox.Confirm();
				// Waits until no deco named "40" remains.
				GameWorld.Step(() => OnMap(40) == null);

				var sent = world.Server.Received.OfType<DecoSellFromMapRequest>().Single();
				Assert.Equal((40, 1, 500), (sent.MapIndex, sent.SellDecoId, sent.CurrentCoin));
				Assert.Equal(510, UserInfoManager.prop_Coin);
				Assert.Equal("510", ObjectFinder.Seek(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value").GetComponent<UILabel>().text);
			}
		}

		/// <summary>
		/// Three decos at 40, 41 and 60 go in a single request, in that order, each as DECO with id
		/// 1; the answer's count equals the number of pieces, so the inventory ends with 3.
		/// </summary>
		[Fact]
		public void StoringAllDecosMovesThemToTheInventory()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				InventoryManager.m_list_DecoInfo.Clear();
				Decos(40, 41, 60);
				world.Server.On<DecoSelectMoveInventoryRequest>((request, paired) =>
				{
					var answer = (DecoSelectMoveInventoryResponse)paired;
					answer.ChangedDecoItem = new List<UserItem> { new UserItem { Id = 1, Count = request.MapPieces.Count, StorageSlotKey = 7 } };
					return answer;
				});
				// Kept as a Transform so the wait below can check that the group is empty.
				Transform decoes = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes").transform;

				view_MapEditor_Bottom bottom = ObjectFinder.Seek(world.UI, "view_bot").GetComponent<view_MapEditor_Bottom>();
				// Switches the bottom bar to the deco inventory before Store All.
				bottom.Inven_Deco();
				bottom.OnClick_StoreAll();
				Assert.Equal(TextConvertor.Load(1712), ObjectFinder.Seek(world.ConfirmBox.gameObject, "lbl_Normal").GetComponent<UILabel>().text);
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => decoes.childCount == 0);

				var sent = world.Server.Received.OfType<DecoSelectMoveInventoryRequest>().Single();
				Assert.Equal(new[] { 40, 41, 60 }, sent.MapPieces.Select(x => x.MapPieceIndex));
				Assert.All(sent.MapPieces, x => Assert.Equal((VELROVIK.BuildingTypes.DECO, 1), (x.BuildingType, x.BuildingId)));
				Assert.Equal(3, InventoryManager.m_list_DecoInfo.Single(x => x.m_UID == 1).m_Count);
			}
		}

		/// <summary>
		/// With no decos on the map, confirming Store All shows the text with key 1714 and sends
		/// nothing.
		/// </summary>
		[Fact]
		public void StoringAllDecosWithNoneOnTheMapSaysSoWithoutARequest()
		{
			using (var world = new GameWorld())
			{
				BuildTown(world);
				view_MapEditor_Bottom bottom = ObjectFinder.Seek(world.UI, "view_bot").GetComponent<view_MapEditor_Bottom>();
				bottom.Inven_Deco();
				bottom.OnClick_StoreAll();
				world.ConfirmBox.Confirm();

				Assert.Equal(TextConvertor.Load(1714), ObjectFinder.Seek(world.ConfirmBox.gameObject, "lbl_Normal").GetComponent<UILabel>().text);
				Assert.Empty(world.Server.Received.OfType<DecoSelectMoveInventoryRequest>());
			}
		}
	}
}
