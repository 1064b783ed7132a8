/*
 * Tests the wandering merchant's quests and the tavern's treasure expeditions inside a GameWorld
 * with a scripted server. Merchant and Treasure lay out the scene objects and window hierarchies
 * by slash path with Make, prepare the managers and the tavern's load, and return the view under
 * test. Each test then registers handlers whose answers are computed from the request sent, clicks
 * through the view and waits with GameWorld.Step. The refusal tests check that no request reached
 * the server and that the state is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;
using static FOMClient.Tests.FactoryTests;

namespace FOMClient.Tests
{
	/// <summary>
	/// In the Engine collection, so xUnit never runs it in parallel with the town tests that use
	/// the same static managers.
	/// </summary>
	[Collection("Engine")]
	public class TreasureTests
	{
		[Fact]
		public void AMerchantQuestCompletedWithEnoughResourcesTakesThemFromTheInventory()
		{
			using (var world = new GameWorld())
			{
				innerpopup_MerchantQuestDetail detail = Merchant();
				// Resource 1 starts at 5 and the quest asks for 3, so the answer's 5 - used.Count
				// gives 2, the amount the step waits for.
				InventoryManager.SetResource(1, 5, 3);
				world.Server.On<MerchantWandererQuestCompleteRequest>((request, paired) =>
				{
					var answer = (MerchantWandererQuestCompleteResponse)paired;
					UserItem used = request.UseTradeItemList.Single();
					answer.ChangedUseTradeItemList = new List<UserItem> { new UserItem(used.StorageSlotKey, used.Id, 5 - used.Count) };
					// The reward is a currency slot of count 300, which the 1300 coin assertion
					// below includes.
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 300, 0) } };
					return answer;
				});

				detail.Initialize(1);
				detail.Onclick_Complete();
				GameWorld.Step(() => InventoryManager.GetResourceAmount(1) == 2);
				UserItem sent = world.Server.Received.OfType<MerchantWandererQuestCompleteRequest>().Single().UseTradeItemList.Single();
				// The request names slot 3, resource 1 and the quest's 3 as the count used.
				Assert.Equal((3, 1, 3), (sent.StorageSlotKey, sent.Id, sent.Count));
				Assert.Equal(1300, UserInfoManager.prop_Coin);
				Assert.Equal("Bread and embroidery", Label(RootviewDictionary.WanderingMerchant.gameObject, "view_List", "Row_0", "view_Text", "lbl_Normal"));
			}
		}

		[Fact]
		public void AMerchantQuestWithTooFewResourcesIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				innerpopup_MerchantQuestDetail detail = Merchant();
				// With 2 of resource 1 against a need of 3, the row shows (2/3), and the whole
				// Received list stays empty, not only the quest request.
				InventoryManager.SetResource(1, 2, 3);

				detail.Initialize(1);
				detail.Onclick_Complete();
				// A single step lets anything the click queued run before the checks.
				GameWorld.Step(() => true);
				Assert.Empty(world.Server.Received);
				Assert.Equal("(2/3)", Label(detail.gameObject, "Row_0", "lbl_Count"));
			}
		}

		[Fact]
		public void AnExpeditionStartedWithThePickedMandrakesSendsThemAndItsCostAndRuns()
		{
			using (var world = new GameWorld())
			{
				rootview_Treasure view = Treasure(world);
				// The handler subtracts the request's cost from 1000 and answers a 600-second
				// expedition, so a cost of 100 leaves 900 coin and an end time 590 to 600 seconds
				// ahead.
				world.Server.On<TreasureStartRequest>((request, paired) =>
				{
					var answer = (TreasureStartResponse)paired;
					answer.ChangedResultCurrency = new UserCost(CostTypes.COIN, 1000 - request.UseCurrency.Cost);
					answer.ChangedResourceItem = new UserItem();
					answer.UserRunningTreasure = Running(600);
					return answer;
				});
				TreasureInfo info = TreasureManager.GetInfoByUid(1);

				view.Onclick_SelectInfo(info);
				view_TreasureProgress area = view.GetComponentInChildren<view_TreasureProgress>();
				area.Onclick_MandSelector();
				innerpopup_MandSelector selector = area.GetComponentInChildren<innerpopup_MandSelector>();
				// Row_0/Unit_0 is the first unit of the selector's 4 by 5 grid; it stands for
				// mandrake 101, whose house has map slot 7, the only key sent in
				// TreasureHouseMapStroageKeyList.
				selector.Onclick_Unit(ObjectFinder.Seek(selector.gameObject, "Row_0", "Unit_0"));
				selector.Onclick_Select();
				area.Onclick_StartExplore();
				// Starting opens a confirm box, which is confirmed before the step waits for the
				// working list.
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => TreasureManager.GetWorkingList().Count == 1);
				TreasureStartRequest sent = world.Server.Received.OfType<TreasureStartRequest>().Single();
				Assert.Equal((1, CostTypes.COIN, 100), (sent.TreasureId, sent.UseCurrency.CostType, sent.UseCurrency.Cost));
				Assert.Equal(new[] { 7 }, sent.TreasureHouseMapStroageKeyList);
				Assert.Equal(TreasureState.EXPLORING, info.m_State);
				Assert.InRange((info.m_ExploreEndTime - DateTime.Now).TotalSeconds, 590, 600);
				Assert.True(MandrakeManager.GetMandrakeInfoByMandrakeId(101).m_TreasureHunting);
				Assert.Equal(900, UserInfoManager.prop_Coin);
				// (1/3) counts this expedition against the three working rows that Treasure
				// builds.
				Assert.EndsWith("(1/3)", Label(view.gameObject, "view_Working", "lbl_status"));
			}
		}

		[Fact]
		public void AnExpeditionWithoutItsMandrakesIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				rootview_Treasure view = Treasure(world);
				// The confirm boxes are counted first, so the step can wait for one more box to
				// appear instead of a request.
				int boxes = world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Length;

				view.Onclick_SelectInfo(TreasureManager.GetInfoByUid(1));
				view.GetComponentInChildren<view_TreasureProgress>().Onclick_StartExplore();
				GameWorld.Step(() => world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Length > boxes);
				Assert.Empty(world.Server.Received.OfType<TreasureStartRequest>());
				Assert.Equal(TreasureState.AVAILABLE, TreasureManager.GetInfoByUid(1).m_State);
			}
		}

		[Fact]
		public void ACompletedExpeditionGivesTheAnswersRewards()
		{
			using (var world = new GameWorld())
			{
				// Running(0) leaves no time, so treasure 1 loads as COMPLETED.
				rootview_Treasure view = Treasure(world, Running(0));
				world.Server.On<TreasureCompleteRequest>((request, paired) =>
				{
					var answer = (TreasureCompleteResponse)paired;
					// The handler turns each requested slot back into a resource reward with the
					// same slot, id and count.
					answer.RewardUnitList = request.AcquireRewardStorageSlotList.Select(arg_Slot => new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.RESOURCE_INVENTORY, arg_Slot.StorageSlotKey, arg_Slot.Id, arg_Slot.Count, 0) }).ToList();
					return answer;
				});
				TreasureInfo info = TreasureManager.GetInfoByUid(1);
				Assert.Equal(TreasureState.COMPLETED, info.m_State);

				view.Onclick_SelectInfo(info);
				view_TreasureComplete complete = view.GetComponentInChildren<view_TreasureComplete>();
				// The reward cell shows 2, the count of Running's check point.
				Assert.Equal("2", Label(complete.gameObject, "[reward_list]", "lbl_value"));
				complete.Onpopup_RetrieveExplore();
				GameWorld.Step(() => InventoryManager.GetResourceAmount(1) == 2);
				UserStorageSlot sent = world.Server.Received.OfType<TreasureCompleteRequest>().Single().AcquireRewardStorageSlotList.Single();
				// Slot 3, resource 1 and count 2 echo Running's check point.
				Assert.Equal((3, 1, 2), (sent.StorageSlotKey, sent.Id, sent.Count));
				Assert.Equal(TreasureState.AVAILABLE, info.m_State);
				Assert.False(MandrakeManager.GetMandrakeInfoByMandrakeId(101).m_TreasureHunting);
			}
		}

		[Fact]
		public void RewardsThatDoNotFitTheBagAreRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				rootview_Treasure view = Treasure(world, Running(0));
				// Treasure set the bag to 20; lowering it to 1 after loading leaves the check
				// point's reward without room.
				InventoryManager.m_Bag_MaxItemCount = 1;

				view.Onclick_SelectInfo(TreasureManager.GetInfoByUid(1));
				view.GetComponentInChildren<view_TreasureComplete>().Onpopup_RetrieveExplore();
				GameWorld.Step(() => true);
				Assert.Empty(world.Server.Received.OfType<TreasureCompleteRequest>());
				Assert.Equal(TreasureState.COMPLETED, TreasureManager.GetInfoByUid(1).m_State);
			}
		}

		[Fact]
		public void AnExpeditionFinishedWithCashSendsTheCashForTheTimeLeftAndComesHome()
		{
			using (var world = new GameWorld())
			{
				// Running(300) leaves five minutes; the handler subtracts the cash cost from 100,
				// so a cost of 5 gives the 95 the step waits for.
				rootview_Treasure view = Treasure(world, Running(300));
				world.Server.On<TreasureSuccessWithCashRequest>((request, paired) =>
				{
					var answer = (TreasureSuccessWithCashResponse)paired;
					answer.ChangedResultCurrency = new UserCost(CostTypes.CASH, 100 - request.UseCurrency.Cost);
					return answer;
				});
				TreasureInfo info = TreasureManager.GetInfoByUid(1);

				view.Onclick_TreasureHunt();
				ObjectFinder.Seek(view.gameObject, "view_Working", "info_0").GetComponent<view_TreasureWorkingInfo>().Onclick_Main();
				view_TreasureStage stage = view.GetComponentInChildren<view_TreasureStage>();
				// The finish button's label is filled after the stage opens, so the test waits for
				// any text before checking that it reads 5.
				GameWorld.Step(() => !string.IsNullOrEmpty(Label(stage.gameObject, "[btn_complete]", "lbl")));
				Assert.Equal("5", Label(stage.gameObject, "[btn_complete]", "lbl"));
				stage.Onclick_FinishExplore();
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => UserInfoManager.prop_Cash == 95);
				// five minutes left at a minute a cash
				UserCost sent = world.Server.Received.OfType<TreasureSuccessWithCashRequest>().Single().UseCurrency;
				Assert.Equal((CostTypes.CASH, 5), (sent.CostType, sent.Cost));
				// The stage log holds a single subtitle line at this point.
				Assert.Equal("The party sets off.", Label(stage.gameObject, "log_list", "lbl_content"));
				// After the cash answer, the test waits for the state to turn COMPLETED and then
				// expects view_Tamhum_Complete to be active.
				GameWorld.Step(() => info.m_State == TreasureState.COMPLETED, 10f);
				Assert.True(ObjectFinder.Seek(view.gameObject, "view_Tamhum_Complete").activeSelf);
			}
		}

		// ---- the scene's part: the objects the scripts seek

		/// the server's expedition on treasure 1 by the mandrake of house 1, arg_SecondsLeft away, with one check point
		/// that found 2 of resource 1 (slot 3)
		static UserRunningTreasure Running(int arg_SecondsLeft)
		{
			// CompleteLeftTime sets how the loaded expedition stands: 0 loads as COMPLETED, and
			// 300 or 600 leave that many seconds to run.
			UserRunningTreasure running = new UserRunningTreasure { TreasureUid = 1, TreasureCheckPointGroupId = 1, CompleteLeftTime = TimeSpan.FromSeconds(arg_SecondsLeft) };
			// House 1 is the house Treasure builds with map slot 7, the house of mandrake 101.
			running.TreasureHouseIdList.Add(1);
			// The check point's reward slot has type RESOURCE_INVENTORY, slot 3, id 1 and count 2.
			running.TreasureCheckPointList.Add(new UserRunningTreasure.UserTreasureCheckPoint(1, new UserRewardSlot(RewardTypes.RESOURCE_INVENTORY, 3, 1, 2, 0)));
			return running;
		}

		/// the tavern on the map, the house of mandrake 101 (map slot 7), the treasures loaded through the tavern as the town's
		/// start does (arg_Running: the expedition the server has), and the treasure window (Prefabs/Rootviews/rootview_Treasure)
		static rootview_Treasure Treasure(GameWorld arg_World, UserRunningTreasure arg_Running = null)
		{
			Hud();
			// The bag limit starts at 20 here; the bag test lowers it after Treasure returns.
			InventoryManager.m_Bag_MaxItemCount = 20;
			// the map's music bundle, which the update scene downloads, without the music
			using (var zip = new System.IO.Compression.ZipArchive(System.IO.File.Create(System.IO.Path.Combine(Application.persistentDataPath, "bgm_adventure.unity3d")), System.IO.Compression.ZipArchiveMode.Create))
				zip.CreateEntry("Adventure.mp3");
			new GameObject("Timer").AddComponent<Timer>();
			new GameObject("AudioManager", typeof(AudioSource)).AddComponent<AudioManager>().Audio_Init();
			rootview_Methods methods = Make(new GameObject("Tools"), "Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>();
			// The achievement bit list is set before SettingData runs on the methods object.
			methods.m_AchievementCompleteBitList = new SyleRen.BitList(null);
			methods.SettingData();
			GameObject viewport = new GameObject("Viewport");
			// The existing Objects object is moved under a new Viewport, so the paths built below
			// sit at Viewport/Objects as in the scene.
			GameObject.Find("Objects").transform.SetParent(viewport.transform);
			Make(viewport, "Objects/Characters/Mandrakes");
			GameObject houseObject = Make(viewport, "Objects/Houses/house");
			houseObject.SetActive(false);
			House house = houseObject.AddComponent<House>();
			// its own objects are not built (it stays inactive, without its mandrake's quest and eco points)
			house.m_Info = new HouseInfo { HouseId = 1, Level = 1, m_MapStorageSlotKey = 7 };
			MandrakeManager.Initialize();
			// Mandrake 101 is added enabled after Initialize; it is the only mandrake added here.
			MandrakeManager.m_list_MandInfo.Add(new MandrakeInfo(101) { m_Enabled = true });
			GameObject tavernObject = Make(viewport, "Objects/Buildings/Tavern");
			Make(tavernObject, "AniClip", typeof(Spine.Unity.SkeletonAnimation));
			foreach (string part in new[] { "btn_UpgradeComplete", "New", "Complete", "Upgrade" })
				Make(tavernObject, part);
			// Without arg_Running no handler is registered, and the running-list request gets the
			// paired response as the server supplies it.
			if (arg_Running != null)
				arg_World.Server.On<UserGameDataTreasureRunningListRequest>((request, paired) =>
				{
					var answer = (UserGameDataTreasureRunningListResponse)paired;
					answer.RunningTreasureList = new List<UserRunningTreasure> { arg_Running };
					return answer;
				});
			// Tavern.Initialize takes an executor whose single step sets loaded; the step waits
			// for it, so Treasure goes on only after the tavern's load has reached that step.
			bool loaded = false;
			Executor executor = new Executor();
			executor.Add(new Execution(arg_Done => loaded = true));
			tavernObject.AddComponent<Tavern>().Initialize(executor);
			GameWorld.Step(() => loaded);

			// Registered as Prefabs/view_SubtitleUnit with the lbl_content label that the stage
			// log is read from.
			GameObject subtitle = new GameObject("view_SubtitleUnit");
			Make(subtitle, "lbl_title");
			Make(subtitle, "lbl_content");
			subtitle.AddComponent<view_SubtitleUnit>();
			Resources.Register("Prefabs/view_SubtitleUnit", subtitle);

			GameObject root = Make(GameObject.Find("UI"), "rootview_Treasure/Root");
			Make(root, "view_menu");
			Make(root, "view_title");
			GameObject map = Make(root, "view_Map");
			Make(map, "[group_list]", typeof(UIScrollView), typeof(UIPanel));
			Make(map, "[group_list]/[group_list]", typeof(UIWrapContent));
			// The three working rows, info_0 to info_2, are the three of the (1/3) slot count.
			for (int i = 0; i < 3; i++)
			{
				GameObject working = Make(map, "view_Working/[group_list]/info_" + i);
				foreach (string part in new[] { "[enable]/[progress]/lbl_value", "[enable]/[progress]/img_fg", "[enable]/[progress]/img_area", "[complete]/[progress]/img_area", "[enable]/[member]/lbl_value", "[disable]" })
					Make(working, part);
				working.AddComponent<view_TreasureWorkingInfo>();
			}
			Make(map, "view_Working/[group_slot_status]/lbl_status");
			Make(map, "view_Working", typeof(view_TreasureWorkingList));
			map.AddComponent<view_TreasureMap>();

			GameObject area = Make(root, "view_Area");
			foreach (string part in new[] { "[group_desc]/lbl_name", "[group_desc]/[enable]", "[group_desc]/[disable]", "[group_desc]/[level]/lbl_level", "img_area", "lbl_desc" })
				Make(area, "[group_map_desc]/" + part);
			GameObject member = Make(area, "[group_set_member]");
			foreach (string part in new[] { "[group_time]/lbl_time_value", "[group_item]/img_item", "[group_item]/lbl_item", "[group_item]/icon_check", "[group_currency]/img_currency", "[group_currency]/lbl_currency" })
				Make(member, part);
			// type_1 gets five member slots, and type_0 only four because i < 4 skips the fifth.
			for (int i = 0; i < 5; i++)
			{
				if (i < 4)
					Mand(Make(member, "[group_set_member]/[type_0]/slot_" + i), "icon_mand");
				Mand(Make(member, "[group_set_member]/[type_1]/slot_" + i), "icon_mand");
			}
			GameObject selector = Make(area, "[group_add_member]");
			Make(selector, "[window]/[selected_num]/lbl_value");
			Make(selector, "[window]/scrview", typeof(UIScrollView)).GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			// A 4 by 5 grid of selector units: Row_0 to Row_3, each holding Unit_0 to Unit_4.
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 5; j++)
				{
					GameObject unit = Make(selector, string.Format("[window]/scrview/view_List/Row_{0}/Unit_{1}", i, j));
					Mand(unit, "img_mand");
					Make(unit, "[enable]/img_bg");
					Make(unit, "[enable]/Sprite", typeof(UISprite));
					unit.AddComponent<view_MandSelectorUnit>();
				}
			Make(selector, "[window]/scrview/view_List", typeof(UIWrapContent));
			selector.AddComponent<innerpopup_MandSelector>();
			area.AddComponent<view_TreasureProgress>();

			GameObject stage = Make(root, "view_Tamhum_Detail");
			foreach (string part in new[] { "[group_Indicator]/[event_desc]/lbl_value", "[Title]/lbl_Name", "[group_stage]/[group_stage]/img_bg_0", "[group_stage]/[group_stage]/img_bg_1" })
				Make(stage, part);
			Make(stage, "[group_Indicator]/[event_gauge]", typeof(UIProgressBar));
			Make(stage, "[group_Indicator]/[event_desc]/[btn_complete]/lbl", typeof(UILabel));
			Make(stage, "[Title]/[btn_close]", typeof(UIButton));
			Make(stage, "[group_log]/log_list", typeof(UIGrid));
			Make(stage, "[group_log]", typeof(UIScrollView));
			for (int i = 0; i < 5; i++)
			{
				Make(stage, "[group_Indicator]/[event_point]/point_" + i + "/[item]/img_item");
				// Each of the five stage mandrakes gets a SkeletonDataAsset created in memory.
				Make(stage, "[group_mandrakes]/mand_" + i, typeof(Spine.Unity.SkeletonAnimation)).GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
				Mand(Make(stage, "[group_members]/member_" + i), "img_mand");
				Make(stage, "[group_dialogue]/bubble_" + i + "/img_mand");
				Make(stage, "[group_dialogue]/bubble_" + i + "/lbl_dialogue");
			}
			stage.AddComponent<view_TreasureStage>();

			GameObject complete = Make(root, "view_Tamhum_Complete");
			Make(complete, "img_area");
			Make(complete, "[group_title]/lbl_desc");
			for (int i = 0; i < 4; i++)
			{
				Make(complete, "[group_reward]/[reward_list]/cell_" + i + "/img_item_icon");
				Make(complete, "[group_reward]/[reward_list]/cell_" + i + "/[value]/lbl_value");
			}
			complete.AddComponent<view_TreasureComplete>();
			// Each view's component is added while the view is still active, so its Awake has run
			// before all five panels are hidden here.
			foreach (GameObject part in new[] { area, stage, complete, map, selector })
				part.SetActive(false);

			// NewManager is initialized before rootview_Treasure is attached to the object above
			// Root and its Initialize runs.
			NewManager.Initilize();
			rootview_Treasure view = root.transform.parent.gameObject.AddComponent<rootview_Treasure>();
			view.Initialize();
			return view;
		}

		/// a mandrake's face (arg_Face), rank stars and class icon, as the member slots and selector units have them
		static void Mand(GameObject arg_Slot, string arg_Face)
		{
			Make(arg_Slot, arg_Face, typeof(UISprite));
			Make(arg_Slot, "[group_class]/img_icon");
			for (int i = 0; i < 5; i++)
				Make(arg_Slot, "[group_rank]/img_star_" + i);
		}

		/// the merchant on the map with quests 1 and 2, and his window (Prefabs/Rootviews/rootview_WanderingMerchant)
		/// opened on the detail of a quest
		static innerpopup_MerchantQuestDetail Merchant()
		{
			Hud();
			new GameObject("Timer").AddComponent<Timer>();
			rootview_Methods methods = Make(new GameObject("Tools"), "Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>();
			methods.m_AchievementCompleteBitList = new SyleRen.BitList(null);
			methods.SettingData();
			GameObject viewport = new GameObject("Viewport");
			GameObject.Find("Objects").transform.SetParent(viewport.transform);
			// m_UidList is set right after WanderingMerchant is added, before the window is built
			// and initialized.
			Make(viewport, "Objects/Buildings/WanderingMerchant", typeof(WanderingMerchant)).GetComponent<WanderingMerchant>().m_UidList = new List<int> { 1, 2 };

			GameObject root = Make(GameObject.Find("UI"), "rootview_WanderingMerchant/Root");
			foreach (string part in new[] { "view_Upgrading/btn_TextIcon/lbl_Normal", "view_Upgrading/lbl_desc", "view_Request/lbl_Normal_Time", "view_NotArrived/lbl_Normal_Time" })
				Make(root, part);
			Make(root, "view_Upgrading/[group_progress]/pb_bar", typeof(UISprite));
			// Three request rows for the window's list; the detail further down gets four resource
			// rows.
			for (int i = 0; i < 3; i++)
			{
				GameObject row = Make(root, "view_Request/view_List/Row_" + i);
				foreach (string part in new[] { "view_Completed", "view_Process/Cell_0/lbl_Normal", "view_Process/view_Text/lbl_Normal" })
					Make(row, part);
				Make(row, "view_Process/Cell_0/spr_reward", typeof(UISprite));
			}
			GameObject detail = Make(root, "innerpopup_MerchantQuestDetail/Root");
			foreach (string part in new[] { "view_Reward/Cell_0/lbl_Normal", "btn_TextIcon" })
				Make(detail, part);
			foreach (string part in new[] { "view_Reward/Cell_0/spr_Resource", "[window]/frame_Normal", "[window]/frame_Normal_2", "[window]/frame_Normal_3" })
				Make(detail, part, typeof(UISprite));
			Make(detail, "Label", typeof(UILabel));
			for (int i = 0; i < 4; i++)
			{
				GameObject row = Make(detail, "view_List/Row_" + i);
				Make(row, "lbl_Normal");
				Make(row, "lbl_Count");
				Make(row, "spr_Check");
				foreach (string part in new[] { "spr_Resource", "spr_Count_bg", "frame_bg" })
					Make(row, part, typeof(UISprite));
			}
			// The window component goes on rootview_WanderingMerchant and the detail component on
			// innerpopup_MerchantQuestDetail, each the parent of its Root. The detail is attached
			// after the window is initialized, and the tests call its Initialize themselves.
			rootview_WanderingMerchant view = root.transform.parent.gameObject.AddComponent<rootview_WanderingMerchant>();
			view.Initialize();
			return detail.transform.parent.gameObject.AddComponent<innerpopup_MerchantQuestDetail>();
		}
	}
}
