/*
 * Drives the house raising screen, dessert gifts and eco points through a GameWorld host. Scene
 * objects are built by slash-separated path, a fake server answers each request type through
 * handlers registered on world.Server, and GameWorld.Step pumps frames until a condition holds.
 * OpenUpgrade builds an inactive house, the managers the screen reads and the screen's object
 * tree. Each test then registers answers, calls the screen's click handlers and checks both the
 * requests recorded in Server.Received and the client state left behind. Reward values are
 * compared with the GeneralLogic formulas fed the same inputs, not with fixed numbers, so the
 * assertions follow the formulas and GameSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShareLogic.GameLogic;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;

namespace FOMClient.Tests
{
	/// <summary>
	/// The "Engine" collection makes xUnit run this class one test at a time alongside the other
	/// classes in that collection. This matters because the tests share static managers such as
	/// InventoryManager and UserInfoManager, PlayerPrefs, and objects found by name.
	/// </summary>
	[Collection("Engine")]
	public class HouseTests
	{
		/// the object at the path under arg_Root (made where missing), with the components added to the last one
		internal static GameObject Make(GameObject arg_Root, string arg_Path, params Type[] arg_Components)
		{
			// With a null root, the first segment is looked up scene-wide with GameObject.Find, so
			// existing top-level objects such as "Viewport" or "UI" are reused. Every later
			// segment only searches the children of the object reached so far.
			GameObject current = arg_Root;
			foreach (string name in arg_Path.Split('/'))
			{
				// A child found by name is reused. With no current object, the scene-wide lookup
				// is used, and it only sees active objects. Otherwise nothing is found and the
				// segment is created under current. Example: Make(null, "A/B") with A present but
				// no B finds A globally and creates B as A's child.
				Transform child = current == null ? null : current.transform.Find(name);
				GameObject next = child != null ? child.gameObject : (current == null ? GameObject.Find(name) : null);
				if (next == null)
				{
					next = new GameObject(name);
					if (current != null)
						next.transform.SetParent(current.transform);
				}
				current = next;
			}
			// Components are added on every call, including to an object that already existed, so
			// a second Make with the same type adds another component.
			foreach (Type type in arg_Components)
				current.AddComponent(type);
			return current;
		}

		/// "path=Type,Type" specs under arg_Root; types from the game, the engine and the UI stand-ins
		internal static void Build(GameObject arg_Root, params string[] arg_Specs)
		{
			foreach (string spec in arg_Specs)
			{
				// A spec without "=" gives an empty type list, so only the path is made, as with
				// "btn_Reset" or "spr_Check". "lbl_desc=UILabel" becomes Make(root, "lbl_desc",
				// UILabel).
				string[] parts = spec.Split('=');
				// Each name is looked up in three places in turn: the game assembly holding House
				// by the name as given, then the engine assembly with "UnityEngine." in front,
				// then the engine assembly by the bare name.
				Type[] types = parts.Length < 2 ? new Type[0] : Array.ConvertAll(parts[1].Split(','), arg_Name =>
					typeof(House).Assembly.GetType(arg_Name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + arg_Name) ?? typeof(GameObject).Assembly.GetType(arg_Name));
				Make(arg_Root, parts[0], types);
			}
		}

		/// the house on the map (its own objects are not built: it stays inactive) and the raising screen, opened on it
		static rootview_Upgrade OpenUpgrade(int arg_HouseId, int arg_MandrakeId)
		{
			GameObject go = Make(null, "Viewport/Objects/Houses/house");
			// The object is deactivated before House is added, and Unity does not run Awake on an
			// inactive object.
			go.SetActive(false);
			House house = go.AddComponent<House>();
			// The ready time lies one second in the past, so the mandrake's wait is already over.
			// Storage slot key 7 is the value the tests later expect in the accept and dessert
			// requests.
			house.m_Info = new HouseInfo { HouseId = arg_HouseId, Level = 1, m_MapStorageSlotKey = 7, m_QuestReadyTime = DateTime.Now.AddSeconds(-1) };
			house.MandrakeID = arg_MandrakeId;
			Make(null, "Viewport/Objects/Characters/Mandrakes");
			// LoadingIndicator and AssetResourcePool are placed under the existing "Undisposables"
			// object. Undisposables.m_ResourcePool is pointed at that pool.
			Make(GameObject.Find("Undisposables"), "LoadingIndicator");
			Undisposables.m_ResourcePool = Make(GameObject.Find("Undisposables"), "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			Make(null, "AudioManager", typeof(AudioManager));
			// The manager is initialised before the house's mandrake is added, so its list holds
			// an entry for house.MandrakeID.
			MandrakeManager.Initialize();
			MandrakeManager.m_list_MandInfo.Add(new MandrakeInfo(arg_MandrakeId));

			GameObject screen = Make(GameObject.Find("UI"), "rootview_Upgrade", typeof(Animator));
			// These three views start hidden. The Build call below reuses the same objects and
			// adds their components without activating them.
			foreach (string hidden in new[] { "Root/view_gift", "Root/view_treasuring", "Root/view_waitinfo" })
				Make(screen, hidden).SetActive(false);
			string q = "Root/view_quest/[group_quest]/";
			// Specs are applied in order. A spec naming an existing path only adds components, so
			// "Root/view_waitinfo=view_QuestWaitInfo" lands on the hidden object made just above.
			Build(screen, q + "lbl_desc=UILabel", q + "[window]/frame_Normal=UISprite", q + "[window]/frame_Normal_2=UISprite", q + "[window]/frame_Normal_3=UISprite",
				q + "view_Reward=view_HouseQuestReward", q + "view_Reward/Cell_Coin/lbl_Normal=UILabel", q + "view_Reward/Cell_Desire/lbl_Normal=UILabel",
				q + "view_Reward/Cell_Exp/lbl_Normal=UILabel", q + "btn_TextIcon", q + "btn_Reset", "Root/view_quest/[group_quest]=view_HouseQuestDetail",
				"Root/ctl_Window_Request=ctl_Window_Request", "Root/ctl_Window_Request/portrait=UITexture", "Root/ctl_Window_Request/comment/lbl_Normal_Name=UILabel",
				"Root/ctl_Window_Request/comment/lbl_Normal_Comment=UILabel", "Root/ctl_Window_Request/[btn_change_mode]/img_icon=UISprite",
				"Root/view_waitinfo=view_QuestWaitInfo", "Root/view_waitinfo/lbl_time=UILabel", "Root/view_waitinfo/[btn_immediate]/lbl_cash=UILabel",
				"Root/view_treasuring=view_MandTreasuring", "Root/view_treasuring/[group_arrive_time]/lbl_value=UILabel",
				"Root/view_gift=view_Gift", "Root/[btn_illust]/img_bg=UISprite", "Root/innerpopup_MandrakeLevelContents=innerpopup_MandrakeLevelContents");
			// Four requirement rows, Row_0 to Row_3, each get a resource sprite, count and name
			// labels, two background sprites and a plain check object.
			for (int i = 0; i < 4; i++)
				Build(screen, q + "view_List/Row_" + i + "/spr_Resource=UISprite", q + "view_List/Row_" + i + "/lbl_Count=UILabel", q + "view_List/Row_" + i + "/lbl_Normal=UILabel",
					q + "view_List/Row_" + i + "/frame_bg=UISprite", q + "view_List/Row_" + i + "/spr_Count_bg=UISprite", q + "view_List/Row_" + i + "/spr_Check");
			rootview_Upgrade upgrade = screen.AddComponent<rootview_Upgrade>();
			// Show runs before the house is assigned. AcceptQuest's Reload is what later loads the
			// quest for m_SelectedHouse.
			upgrade.Show();
			upgrade.m_SelectedHouse = house;
			return upgrade;
		}

		/// <summary>
		/// The path is a list of names handed to ObjectFinder.Seek; for example, "Cell_Coin",
		/// "lbl_Normal" reaches the coin reward label. The method returns that UILabel's text.
		/// </summary>
		static string Label(rootview_Upgrade arg_Screen, params string[] arg_Path)
		{
			return ObjectFinder.Seek(arg_Screen.gameObject, arg_Path).GetComponent<UILabel>().text;
		}

		/// the quest a house's mandrake asks for once its wait is over (the screen reloads on it)
		static void AcceptQuest(GameWorld arg_World, rootview_Upgrade arg_Screen, int arg_ResourceId, int arg_Count)
		{
			// The handler gets the request and a paired response object, fills it and returns it.
			// Here the condition is one UserItem asking for arg_Count of resource arg_ResourceId.
			arg_World.Server.On<HouseQuestAcceptRequest>((request, paired) =>
			{
				var answer = (HouseQuestAcceptResponse)paired;
				answer.HouseQuestCondition = new List<UserItem> { new UserItem(0, arg_ResourceId, arg_Count) };
				answer.QuestConditionTag = 1;
				return answer;
			});
			// Reload sends the accept request, and the step loop waits until the house's
			// m_RequirementMustRefresh flag is cleared, which marks the answer as applied.
			arg_Screen.Reload();
			GameWorld.Step(() => !arg_Screen.m_SelectedHouse.m_RequirementMustRefresh);
		}

		[Fact]
		public void AcceptingAHouseQuestAsksTheServerAndShowsTheRewardTheFormulasGive()
		{
			using (var world = new GameWorld())
			{
				rootview_Upgrade upgrade = OpenUpgrade(1, 101);
				AcceptQuest(world, upgrade, 1, 2);

				// Single also asserts that exactly one accept request went out.
				var sent = world.Server.Received.OfType<HouseQuestAcceptRequest>().Single();
				Assert.Equal(1, sent.HouseId);
				Assert.Equal(7, sent.HouseMapStorageSlotKey);
				// The requirement count shown is the 2 the server asked for.
				Assert.Equal(2, upgrade.m_SelectedHouse.m_QuestRequirements[0].Count);
				// house 1: interval 1 h, factor 1.0; lemonade: 12 coin, 7 exp
				Assert.Equal(GeneralLogic.CalculateHouseQuestResourceItemRewardCoin(12, 2, 3600, GameSettings.desirability_quest_coin_value_per_second, 1.0).ToString(), Label(upgrade, "Cell_Coin", "lbl_Normal"));
				Assert.Equal(GeneralLogic.CalculateHouseQuestResourceItemRewardCharacterExp(7, 2, 3600, GameSettings.desirability_quest_exp_value_per_second, 1.0).ToString(), Label(upgrade, "Cell_Exp", "lbl_Normal"));
				Assert.Equal("Could you bring me some lemonade?", Label(upgrade, "lbl_Normal_Comment"));
			}
		}

		[Fact]
		public void CompletingAHouseQuestSendsTheFormulaRewardAndKeepsWhatTheServerGrants()
		{
			using (var world = new GameWorld())
			{
				rootview_Upgrade upgrade = OpenUpgrade(2, 102);
				// Resource 3 is stocked with 5 at storage slot 9; the quest asks for 2, so 3
				// remain after completion.
				InventoryManager.Initialize();
				InventoryManager.SetResource(3, 5, 9);
				UserInfoManager.prop_Coin = 1000;
				UserInfoManager.prop_Exp = 0;
				AcceptQuest(world, upgrade, 3, 2);
				// The handler grants back exactly the coin, character exp, house exp and resources
				// the client sent. This makes the client state after completion equal to the
				// request's own numbers, and it sets the next quest one hour away.
				world.Server.On<HouseQuestCompleteRequest>((request, paired) =>
				{
					var answer = (HouseQuestCompleteResponse)paired;
					answer.AcquiredCurrency = new UserCost(CostTypes.COIN, request.AcquireCoin);
					answer.UsedConditionResourceItems = request.UseConditionResourceItems;
					answer.UserCharcaterIncreaseExp = new UserCharacterIncreaseExp { CharacterLevel = 1, AcquireCharacterExp = request.AcquireCharacterExp, CharacterExp = request.AcquireCharacterExp };
					answer.UserHouseIncreaseExp = new UserHouseIncreaseExp { HouseOnMap = new UserHouseOnMap { HouseId = 2, Level = 1, Exp = request.AcquireHouseExp }, AcquireExp = request.AcquireHouseExp };
					answer.NextQuestAcquireLeftTime = TimeSpan.FromHours(1);
					return answer;
				});
				upgrade.Onclick_Apply();
				// Completion sets m_RequirementMustRefresh again, so the loop waits for it to turn
				// true.
				GameWorld.Step(() => upgrade.m_SelectedHouse.m_RequirementMustRefresh);

				// house 2: interval 2 h, factor 1.2; bread: 33 coin, 15 exp
				var sent = world.Server.Received.OfType<HouseQuestCompleteRequest>().Single();
				Assert.Equal(GeneralLogic.CalculateHouseQuestResourceItemRewardCoin(33, 2, 7200, GameSettings.desirability_quest_coin_value_per_second, 1.2), sent.AcquireCoin);
				Assert.Equal(GeneralLogic.CalculateHouseQuestResourceItemRewardCharacterExp(15, 2, 7200, GameSettings.desirability_quest_exp_value_per_second, 1.2), sent.AcquireCharacterExp);
				Assert.Equal(GeneralLogic.CalculateHouseQuestResourceItemRewardHouseExp(15, 2, 7200, GameSettings.desirability_quest_desire_value_per_second, 1.2), sent.AcquireHouseExp);
				Assert.Equal(9, sent.UseConditionResourceItems[0].StorageSlotKey);
				// Coins start at 1000 and exp at 0, so both end at exactly the amounts granted.
				Assert.Equal(1000 + sent.AcquireCoin, UserInfoManager.prop_Coin);
				Assert.Equal(sent.AcquireCharacterExp, UserInfoManager.prop_Exp);
				Assert.Equal(sent.AcquireHouseExp, upgrade.m_SelectedHouse.m_Info.m_Desirability);
				Assert.Equal(3, InventoryManager.GetResourceAmount(3));
				// A threshold of 59 rather than 60 minutes leaves room for the time the test took
				// between the answer and this check.
				Assert.True(upgrade.m_SelectedHouse.m_Info.m_QuestReadyTime > DateTime.Now.AddMinutes(59));
			}
		}

		[Fact]
		public void CancellingAHouseQuestTheServerSaysIsNotRunningChangesNothing()
		{
			using (var world = new GameWorld())
			{
				rootview_Upgrade upgrade = OpenUpgrade(1, 101);
				// The ready time is kept before the cancel so it can be shown to be untouched.
				DateTime ready = upgrade.m_SelectedHouse.m_Info.m_QuestReadyTime;
				world.Server.On<HouseQuestCancelRequest>((request, paired) =>
				{
					var answer = (HouseQuestCancelResponse)paired;
					// The answer carries an error code and also a one-hour next time, which the
					// client must not apply.
					answer.ResultNumber = (int)ErrorNumbers.HOUSE_QUEST_NOT_RUNNING;
					answer.NextQuestAcquireLeftTime = TimeSpan.FromHours(1);
					return answer;
				});
				upgrade.OnClick_ResetRequest();
				// the download box of the start is still there (nothing ends its hide animation): press the newest
				world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Last().Confirm();
				// First the loop waits for the cancel request. Then it keeps pumping frames for
				// half a second, so any reaction to the answer has had time to show.
				GameWorld.Step(() => world.Server.Received.OfType<HouseQuestCancelRequest>().Any());
				DateTime until = DateTime.Now.AddSeconds(0.5);
				GameWorld.Step(() => DateTime.Now > until);

				Assert.Equal(1, world.Server.Received.OfType<HouseQuestCancelRequest>().Single().HouseId);
				Assert.Equal(ready, upgrade.m_SelectedHouse.m_Info.m_QuestReadyTime);
				// The wait info view is still hidden, so no waiting period was started.
				Assert.False(ObjectFinder.Seek(upgrade.gameObject, "view_waitinfo").activeSelf);
			}
		}

		[Fact]
		public void EcoPointsSumTheTilesAndDecosAndDecideWhetherAHouseLivesOn()
		{
			using (new GameWorld())
			{
				// The Decoes and Houses containers are made empty before Initialize.
				Make(null, "Viewport/Objects/Decoes");
				Make(null, "Viewport/Objects/Houses");
				Map map = Make(null, "Map", typeof(Map)).GetComponent<Map>();
				// A map size of 2 gives four tiles, Tile_0 to Tile_3, with uids 1, 2, 2 and 3.
				map.m_MapSize = 2;
				int[] tiles = { 1, 2, 2, 3 };
				for (int i = 0; i < tiles.Length; i++)
					Make(map.gameObject, "Tile_" + i, typeof(TileSet)).GetComponent<TileSet>().prop_UID = tiles[i];

				EcoPointManager.Initialize();
				Assert.Equal(5 + 10 + 10 + 15, EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.LAND).m_Amount);
				Assert.Equal(10, EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.SUN).m_Amount);
				// With tiles alone, house 1's eco needs are not met. Adding deco 3 raises MOON to
				// 30, which is enough.
				Assert.False(EcoPointManager.HouseEcoPointEnough(1));

				EcoPointManager.Add(BuildingType.DECO, 3);
				Assert.Equal(30, EcoPointManager.GetEcoPointByUid((int)EcoPointManager.Types.MOON).m_Amount);
				Assert.True(EcoPointManager.HouseEcoPointEnough(1));
			}
		}
		/// the dessert list of the raising screen (two cells, the three filters) with a carrot cake (house 1's) and a radish pudding (house 2's) in the bag
		static view_Gift BuildGift(rootview_Upgrade arg_Screen)
		{
			// Consumable 3 has 2 units at slot 11 and consumable 4 has 1 unit at slot 12. Using
			// consumable 4 once therefore removes it from the bag.
			InventoryManager.Initialize();
			InventoryManager.AddItem(ItemCategory.CONSUMABLE, 3, 2, 11);
			InventoryManager.AddItem(ItemCategory.CONSUMABLE, 4, 1, 12);
			string g = "Root/view_gift/";
			Build(arg_Screen.gameObject, "Root/view_ecoinfo", g + "[group_list]=UIScrollView", g + "[group_list]/[list]=UIWrapContent", g + "empty");
			// The scroll view is made vertical before view_Gift is looked up.
			ObjectFinder.Seek(arg_Screen.gameObject, "[group_list]").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			// Two list cells, cell_0 and cell_1, each get a name label, a mandrake face, an item
			// icon with a value label, and an exp label.
			for (int i = 0; i < 2; i++)
				Build(arg_Screen.gameObject, g + "[group_list]/[list]/cell_" + i + "/lbl_item_name=UILabel", g + "[group_list]/[list]/cell_" + i + "/[group_icon]/img_mandface=UISprite",
					g + "[group_list]/[list]/cell_" + i + "/[group_icon]/img_icon=UISprite", g + "[group_list]/[list]/cell_" + i + "/[group_icon]/[value]/lbl_value=UILabel",
					g + "[group_list]/[list]/cell_" + i + "/[group_exp]/lbl_value=UILabel");
			for (int i = 1; i <= 3; i++)
				Build(arg_Screen.gameObject, g + "[filter]/filter_" + i + "/Background=UISprite", g + "[filter]/filter_" + i + "/img=UISprite");
			return ObjectFinder.Seek(arg_Screen.gameObject, "view_gift").GetComponent<view_Gift>();
		}

		static string GiftExp(view_Gift arg_Gift)
		{
			// the cell is named after the dessert it shows
			return ObjectFinder.Seek(FirstCell(arg_Gift), "[group_exp]", "lbl_value").GetComponent<UILabel>().text;
		}

		static GameObject FirstCell(view_Gift arg_Gift)
		{
			// Child 0 of the wrap list is the first cell shown, and after a filter change it shows
			// the first dessert of that filter.
			return ObjectFinder.Seek(arg_Gift.gameObject, "[list]").transform.GetChild(0).gameObject;
		}

		[Fact]
		public void GivingADessertShowsItsExpAndKeepsTheDesirabilityTheServerGives()
		{
			using (var world = new GameWorld())
			{
				rootview_Upgrade upgrade = OpenUpgrade(1, 101);
				view_Gift gift = BuildGift(upgrade);
				AcceptQuest(world, upgrade, 1, 2);
				// The balloon opens the dessert list on the screen.
				upgrade.OnClick_Balloon();
				Assert.True(gift.gameObject.activeSelf);
				// own dessert: its exp as it is; another house's (house 2, normal class): CalculateDessertExp with the normal percent
				Assert.Equal("40", GiftExp(gift));
				// filter_3 brings house 2's dessert to the first cell.
				gift.OnClick_Filter(ObjectFinder.Seek(gift.gameObject, "filter_3"));
				Assert.Equal(GeneralLogic.CalculateDessertExp(50, GameSettings.dessert_normal_percent).ToString(), GiftExp(gift));

				int answers = 0;
				world.Server.On<ConsumableItemUseHouseExpTypeRequest>((request, paired) =>
				{
					var answer = (ConsumableItemUseHouseExpTypeResponse)paired;
					// the first gift fails: the next one must still go
					if (answers++ == 0)
						answer.ResultNumber = (int)ErrorNumbers.CONSUMABLE_ITEM_NOT_ENOUGH;
					// Every answer, the failing one too, reports slot 12 (consumable 4, count 1)
					// used and grants 35 house exp.
					answer.ConsumableItemConsumUnit = new ConsumableItemConsumUnit(new UserItem(12, 4, 1), null);
					answer.HouseIncreaseExp = new UserHouseIncreaseExp { HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = 1, Exp = 35 }, AcquireExp = 35 };
					return answer;
				});
				GameObject cell = FirstCell(gift);
				gift.OnClick_ConsumableItem(cell);
				// The first click fails. The loop waits for its answer, then 0.3 seconds more,
				// before the second click, so the second request goes out after the failure has
				// been handled.
				GameWorld.Step(() => answers == 1);
				DateTime until = DateTime.Now.AddSeconds(0.3);
				GameWorld.Step(() => DateTime.Now > until);
				gift.OnClick_ConsumableItem(cell);
				GameWorld.Step(() => upgrade.m_SelectedHouse.m_Info.m_Desirability == 35);

				var sent = world.Server.Received.OfType<ConsumableItemUseHouseExpTypeRequest>().Last();
				// The four values are: two requests answered, house 1, dessert 4, and the house's
				// storage slot key 7.
				Assert.Equal(new object[] { 2, 1, 4, 7 }, new object[] { answers, sent.HouseId, sent.CurrentConsumableItem.Id, sent.HouseStorageSlotPosition.StorageSlotKey });
				Assert.DoesNotContain(InventoryManager.m_list_Consumable, x => x.Id == 4);
				// Only consumable 3 is left, still with its 2 units.
				Assert.Equal(2, InventoryManager.m_list_Consumable.Single().Count);
			}
		}
	}
}
