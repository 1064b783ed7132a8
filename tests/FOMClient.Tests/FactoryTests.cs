/*
 * Drives factory production and the town hall through their scripts, against a scripted server:
 * registering a product, waiting out its time, collecting it into the inventory, finishing early
 * with cash, refusing a full queue, upgrading the town hall and collecting its coin. Each test
 * first builds, with Scene, Hud and TownHall, the objects the scripts look up by name. It then
 * sets the server's answers with Server.On and calls the script. GameWorld.Step runs frames until
 * a condition holds, and the test then checks the requests in Server.Received. Make walks or
 * creates a path of named children and adds components at its end.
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

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class FactoryTests
	{
		[Fact]
		public void ARegisteredProductWaitsItsTableTimeAndOnceCollectedIsInTheInventory()
		{
			using (var world = new GameWorld())
			{
				Factory factory = Scene(3);
				// The answer gives 4 units of the requested resource id, which is what the final
				// inventory check reads.
				world.Server.On<FactoryMakeItemAcquireRequest>((request, paired) =>
				{
					var answer = (FactoryMakeItemAcquireResponse)paired;
					answer.ChangedResourceItem = new UserItem(9, request.AcquireResourceItem.Id, 4);
					return answer;
				});

				factory.AddQueueItem(1);
				// Registration is done once uidList gets its entry, and the request must carry
				// product 1.
				GameWorld.Step(() => factory.uidList.Count == 1);
				Assert.Equal(1, world.Server.Received.OfType<FactoryMakeItemRegistRequest>().Single().MakeResourceItemId);
				// The completion time should be 55 to 60 seconds ahead. The band allows for the
				// frames stepped since registration.
				Assert.InRange((factory.uidList[0].m_CompleteTime - DateTime.Now).TotalSeconds, 55, 60);

				factory.uidList[0].m_CompleteTime = DateTime.Now;	// the minute goes by
				// With the time passed, the item moves into unCollectedItems, and storing it
				// through Product empties that list again.
				GameWorld.Step(() => factory.unCollectedItems.Count == 1);
				factory.unCollectedItems[0].GetComponent<Product>().Onclick_Store();
				GameWorld.Step(() => factory.unCollectedItems.Count == 0);
				// The answer's 4 units of resource 1 are now in the inventory.
				Assert.Equal(4, InventoryManager.GetResourceAmount(1));
			}
		}

		[Fact]
		public void FinishingWithCashSendsTheCashForTheTimeLeft()
		{
			using (var world = new GameWorld())
			{
				Factory factory = Scene(3);
				// An item of product 2 with 100 seconds left goes straight into the queue, so no
				// registration request is sent for it.
				factory.uidList.Add(new FactoryItemInfo(2, DateTime.Now.AddSeconds(100)));
				ctl_ProduceQueue queue = Queue(factory);
				// Waits until the complete button's label holds a value, that is, until the queue
				// has shown its cash price.
				GameWorld.Step(() => !string.IsNullOrEmpty(Label(queue.gameObject, "[btn_complete]", "lbl_value")));

				queue.Onclick_ProduceNow();
				// The cash finish asks through the confirm box, and confirming it sends the
				// request.
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => factory.unCollectedItems.Count == 1);
				// 100 s left at 30 s a cash
				UserCost sent = world.Server.Received.OfType<FactoryMakeItemCompleteWithCashRequest>().Single().UseCost;
				// At the 30-second rate stated above, 100 seconds make about 3.3 periods. The
				// expected cost of 4 therefore counts the part period as a whole one. The finished
				// item also leaves uidList.
				Assert.Equal((CostTypes.CASH, 4), (sent.CostType, sent.Cost));
				Assert.Empty(factory.uidList);
			}
		}

		[Fact]
		public void RegisteringIntoAFullQueueIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				Factory factory = Scene(2);
				factory.uidList.Add(new FactoryItemInfo(1, DateTime.Now.AddSeconds(60)));
				factory.uidList.Add(new FactoryItemInfo(1, DateTime.Now.AddSeconds(120)));

				// Two items already fill a queue of size 2, so AddQueueItem stops before sending
				// anything and the list keeps its two entries.
				factory.AddQueueItem(2);
				Assert.Empty(world.Server.Received);
				Assert.Equal(2, factory.uidList.Count);
			}
		}

		[Fact]
		public void ATownHallUpgradeStartedAndCompletedRaisesItsLevel()
		{
			using (var world = new GameWorld())
			{
				Scene(3);
				rootview_TownHall view = TownHall();
				GameObject done = ObjectFinder.Seek(GameObject.Find("Objects"), "TownHall", "btn_BuildComplete");
				// The start answer gives one second of upgrade time and a coin balance of 0, so
				// the 1000 coins set by Hud must drop to 0.
				world.Server.On<TownHallUpgradeStartRequest>((request, paired) =>
				{
					var answer = (TownHallUpgradeStartResponse)paired;
					answer.UpgradeTownHallLeftTime = TimeSpan.FromSeconds(1);
					answer.ChangedCurrency = new UserCost(CostTypes.COIN, 0);
					return answer;
				});
				world.Server.On<TownHallUpgradeCompleteRequest>((request, paired) =>
				{
					var answer = (TownHallUpgradeCompleteResponse)paired;
					answer.TownHallLevel = 2;
					// The completion answer gives level 2 and a 12 by 12 map.
					answer.ChangedMapSize = new UserTileSize { Width = 12, Height = 12 };
					return answer;
				});

				view.Upgrade();
				// Waits for both the done button to show and the one second of upgrade time to
				// pass before the hall is clicked.
				GameWorld.Step(() => done.activeSelf && TownHallManager.prop_UpgradeEndTime <= DateTime.Now);
				// The start request carries the level 1 that TownHall() set.
				Assert.Equal(1, world.Server.Received.OfType<TownHallUpgradeStartRequest>().Single().CurrentTownHallLevel);
				Assert.Equal(0, UserInfoManager.prop_Coin);

				// The done button's parent is the hall that carries Townhall. Clicking its main
				// collider sends the single completion request.
				done.transform.parent.GetComponent<Townhall>().Onclick_MainCollider();
				GameWorld.Step(() => TownHallManager.prop_Level == 2);
				Assert.False(TownHallManager.prop_IsUpgrading);
				Assert.Single(world.Server.Received.OfType<TownHallUpgradeCompleteRequest>());
			}
		}

		[Fact]
		public void CollectingTheTownHallIncomeSetsTheAnswersCoin()
		{
			using (var world = new GameWorld())
			{
				Scene(3);
				rootview_TownHall view = TownHall();
				// Zero time left makes the income ready to collect.
				TownHallManager.prop_MakeCoinLeftTime = 0;
				world.Server.On<TownHallAcquireCoinRequest>((request, paired) =>
				{
					var answer = (TownHallAcquireCoinResponse)paired;
					// The answer adds 100 to the coin the client sends. Hud set 1000, so the
					// client should end at 1100.
					answer.ChangedCurrency = new UserCost(CostTypes.COIN, request.CurrentCoin + 100);
					answer.NextMakeCoinLeftTime = TimeSpan.FromMinutes(10);
					return answer;
				});

				view.OnClick_Income();
				GameWorld.Step(() => UserInfoManager.prop_Coin == 1100);
				// The next collection is 10 minutes away, and the 9 to 10 minute band allows for
				// the time stepped.
				Assert.InRange((TownHallManager.prop_MakeCoinEndTime - DateTime.Now).TotalMinutes, 9, 10);
			}
		}

		// ---- the scene's part: the objects the scripts seek

		/// a factory of uid 1 with arg_QueueSize slots, as Prefabs/Seed_Factory is, and the HUD and prefabs its answers touch
		internal static Factory Scene(int arg_QueueSize)
		{
			// Hud runs first, so the inventory, purse and HUD that the answers touch exist before
			// the factory does.
			Hud();

			GameObject product = new GameObject("Product");
			Make(product, "Image", typeof(UISprite));
			Make(product, "LoopImg");
			product.AddComponent<Product>();
			// The product object, with its Image and LoopImg children and the Product component,
			// is registered under the Prefabs/Product path.
			Resources.Register("Prefabs/Product", product);

			GameObject go = new GameObject("Factory");
			foreach (string part in new[] { "Handler", "RegionChecker", "MainCollider_colorized", "PathCollider", "btn_Quest", "Products" })
				Make(go, part);
			Make(go, "LandCollider", typeof(BoxCollider2D));
			Make(go, "AniClip/MainCollider");
			Make(go, "view_BuildInfo/tag_Time", typeof(ctl_Tag));
			// Factory is added only after all its children exist. Uid 1 and the queue size are
			// then set on its info.
			Factory factory = go.AddComponent<Factory>();
			factory.m_Info.m_UID = 1;
			factory.m_Info.m_QueueSize = arg_QueueSize;
			return factory;
		}

		/// the town hall of level 1 on the map (Viewport/Objects/Houses/TownHall), the map, the timer, and its window built
		/// as Prefabs/Rootviews/rootview_TownHall is, then closed
		static rootview_TownHall TownHall()
		{
			// Each town hall test starts from level 1, no upgrade under way, and 600 seconds until
			// the next coin.
			TownHallManager.prop_Level = 1;
			TownHallManager.prop_IsUpgrading = false;
			TownHallManager.prop_MakeCoinLeftTime = 600;
			GameObject viewport = new GameObject("Viewport");
			// Moves the existing Objects root under the new Viewport, so the hall's path
			// Viewport/Objects/Houses/TownHall reuses it instead of making a second Objects.
			GameObject.Find("Objects").transform.SetParent(viewport.transform);
			Make(viewport, "LandCollider_Map", typeof(BoxCollider2D));
			Make(viewport, "Map", typeof(Map));
			GameObject hall = Make(viewport, "Objects/Houses/TownHall");
			// The done button starts hidden, and the end of an upgrade is what shows it.
			Make(hall, "btn_BuildComplete").SetActive(false);
			hall.AddComponent<Townhall>();
			new GameObject("Timer").AddComponent<Timer>();
			new GameObject("AudioManager").AddComponent<AudioManager>();
			// NewManager is initialized only after the map, the hall, the timer and the audio
			// manager exist.
			NewManager.Initilize();

			// The window root is made under UI. rootview_TownHall later goes on its parent, the
			// rootview_TownHall object.
			GameObject root = Make(GameObject.Find("UI"), "rootview_TownHall/Root");
			foreach (string part in new[] { "view_Title/lbl_Normal_TownName", "view_Title/lbl_Normal_LevelValue", "view_Title/img_class", "view_info/[group_eco]/[eco_list]/[list]" })
				Make(root, part);
			Make(root, "view_info/[group_info]", typeof(view_Information));
			Make(root, "view_upgrade_progress", typeof(view_UpgradeWaitInfo));
			foreach (string part in new[] { "[btn_loot]", "lbl_timer", "[group_progress]/lbl_value", "[group_progress]/img_pb_bar" })
				Make(root, "view_product_progress/" + part);
			// The bar is made with the img_ prefix so that Make gives it a UISprite. It is then
			// renamed to pb_bar, the name it has in the window.
			ObjectFinder.Seek(root, "img_pb_bar").name = "pb_bar";
			// view_CoinCollector is added once its children exist.
			Make(root, "view_product_progress", typeof(view_CoinCollector));
			Make(root, "view_info/[group_upgrade]", typeof(view_Upgrade));
			Make(root, "view_townhall_levelcontents", typeof(innerpopup_TownhallLevelContents));
			// The eco scroll is made and hidden first, so scrview_Infinite is added to an inactive
			// object and Unity holds back its Awake until the object is shown.
			Make(root, "view_info/[group_eco]/[eco_scroll]").SetActive(false);
			Make(root, "view_info/[group_eco]/[eco_scroll]", typeof(scrview_Infinite));
			rootview_TownHall view = root.transform.parent.gameObject.AddComponent<rootview_TownHall>();
			// The window is closed after all its components are added.
			view.gameObject.SetActive(false);
			return view;
		}

		/// the production queue of rootview_Factory, shown for arg_Factory
		static ctl_ProduceQueue Queue(Factory arg_Factory)
		{
			GameObject go = new GameObject("view_product_queue");
			Make(go, "[group_left]/[list]", typeof(UIScrollView));
			Make(go, "[group_right]/[list]/[list_group]");
			Make(go, "[group_right]/[list]", typeof(UIScrollView));
			Make(go, "[group_right]/[btn_extend]");
			Make(go, "[group_center]/[complete]/lbl_complete_value");
			Make(go, "[group_center]/[ready]/lbl_ready_value");
			GameObject progress = Make(go, "[group_center]/[product_progress]");
			Make(progress, "[btn_complete]/lbl_value");
			Make(progress, "lbl_lefttime_value");
			Make(progress, "img_pb_bar");
			ctl_ProduceQueue queue = go.AddComponent<ctl_ProduceQueue>();
			// The producing slot is built by Slot, and the ready and completed slots start empty.
			// These are all set before Initialize.
			queue.ProducingSlot = Slot(Make(go, "[group_center]/[producing]"));
			queue.ReadySlots = new List<view_FactoryQueueUnit>();
			queue.CompletedSlots = new view_FactoryCompleteUnit[0];
			queue.Initialize();
			// Show fills the queue from the factory's uidList.
			queue.Show(arg_Factory);
			return queue;
		}

		static view_FactoryQueueUnit Slot(GameObject arg_Go)
		{
			Make(arg_Go, "[on_enable]/img_resource");
			Make(arg_Go, "[on_disable]/lbl_number");
			// An empty path returns arg_Go itself, so the Animator and view_FactoryQueueUnit go on
			// it after its children exist.
			return Make(arg_Go, "", typeof(Animator), typeof(view_FactoryQueueUnit)).GetComponent<view_FactoryQueueUnit>();
		}

		/// a fresh inventory and purse (100 cash, 1000 coin), the resource pool, the HUD the purse refreshes (rootview_UserInfo,
		/// rootview_Cashshop), the quest icons, the amount on the confirm box
		internal static void Hud()
		{
			// Gives a fresh inventory and the purse values that the tests count from.
			InventoryManager.Initialize();
			UserInfoManager.m_Cash = 100;
			UserInfoManager.m_Coin = 1000;
			Undisposables.m_ResourcePool = Make(GameObject.Find("Undisposables"), "ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			// StoreTests.Hud adds the rest of the HUD.
			StoreTests.Hud();
			GameObject ui = GameObject.Find("UI");
			// Adds the amount parts under the lbl_Background_Resource object inside the object
			// loaded from the confirm box path.
			GameObject amount = ObjectFinder.Seek((GameObject)Resources.Load("Prefabs/MessageBoxes/mbox_Window_Confirm"), "lbl_Background_Resource");
			Make(amount, "icon_Normal", typeof(UISprite));
			Make(amount, "spr_Background", typeof(UISprite));
			Make(amount, "lbl_Normal");
			// The empty path puts lbl_Background on the amount object itself, after its children
			// are made.
			Make(amount, "", typeof(lbl_Background));
			Make(ui, "rootview_quest_LeftSide/view_QuestIcons", typeof(UIGrid));
			Make(ui, "rootview_quest_LeftSide/view_QuestNum/lbl_value");
			// The quest side panel is initialized once its grid and number label exist, and before
			// model_NormalQuest.
			Make(ui, "rootview_quest_LeftSide", typeof(rootview_quest_LeftSide)).GetComponent<rootview_quest_LeftSide>().Initialize();
			model_NormalQuest.Initialize();
		}

		/// the path under arg_Root, made where missing; a new node gets the widget its name says (lbl_: label, img_: sprite),
		/// the last one arg_Components
		internal static GameObject Make(GameObject arg_Root, string arg_Path, params Type[] arg_Components)
		{
			GameObject node = arg_Root;
			// RemoveEmptyEntries drops empty segments, so a doubled or trailing slash is ignored
			// and an empty path returns arg_Root itself with the components added to it.
			foreach (string name in arg_Path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				// A name without a slash makes Transform.Find look only at direct children, so
				// each step goes one level down.
				Transform found = node.transform.Find(name);
				if (found == null)
				{
					found = new GameObject(name).transform;
					// Passing false keeps the local transform, so the new node sits at its
					// parent's origin.
					found.SetParent(node.transform, false);
					// Only nodes made here get a widget by their prefix; nodes that already exist
					// are left as they are.
					if (name.StartsWith("lbl_"))
						found.gameObject.AddComponent<UILabel>();
					else if (name.StartsWith("img_"))
						found.gameObject.AddComponent<UISprite>();
				}
				node = found.gameObject;
			}
			// A component already on the node is not added a second time.
			foreach (Type type in arg_Components)
				if (node.GetComponent(type) == null)
					node.AddComponent(type);
			return node;
		}

		internal static string Label(GameObject arg_Root, params string[] arg_Path)
		{
			// Reads the UILabel text of the object that Seek finds along the path.
			return ObjectFinder.Seek(arg_Root, arg_Path).GetComponent<UILabel>().text;
		}
	}
}
