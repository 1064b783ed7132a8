using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;
using static FOMClient.Tests.HouseTests;

namespace FOMClient.Tests
{
	/// <summary>
	/// Classes in the same xUnit collection do not run in parallel with each other, which matters
	/// because the managers touched here are static.
	/// </summary>
	[Collection("Engine")]
	public class ShopTests
	{
		/// the HUD UserInfoManager.Refresh redraws: star and coin labels, profile, bag
		internal static void BuildHud(GameWorld arg_World)
		{
			Make(null, "Undisposables/MakeCity_Friend", typeof(MakeCity_Friend));
			Make(null, "Undisposables/LoadingIndicator").SetActive(false);
			Make(null, "Objects/Characters/FriendCharacter/aniclip_Front", typeof(SkeletonAnimation));
			GameObject hud = Make(arg_World.UI, "rootview_UserInfo", typeof(rootview_UserInfo));
			GameObject profile = Make(hud, "[group_user_info]", typeof(view_UserProfile));
			foreach (string label in new[] { "lbl_name", "lbl_town", "lbl_level_value" })
				Make(profile, label, typeof(UILabel));
			Make(profile, "[pb_exp]", typeof(UIProgressBar));
			Make(hud, "[group_inven]/lbl_value", typeof(UILabel));
			Make(hud, "[group_inven]/[pb]", typeof(UIProgressBar));
			Make(hud, "[btn_photo_mode]");
			Make(hud, "[group_SuddenEvent]");
			Make(hud, "[group_star]/lbl_value", typeof(UILabel));
			Make(hud, "[group_coin]/lbl_value", typeof(UILabel));
			hud.GetComponent<rootview_UserInfo>().init();
		}

		/// presses OK (or cancel) on the newest message box and ends its hide animation
		internal static void Answer(GameWorld arg_World, bool arg_OK = true)
		{
			mbox_Window_Confirm box = null;
			// Steps frames until some confirm box exists. LastOrDefault takes the one added last,
			// which is the newest when several are open.
			GameWorld.Step(() => (box = arg_World.UI.GetComponentsInChildren<mbox_Window_Confirm>().LastOrDefault()) != null);
			if (arg_OK)
				box.Confirm();
			else
				box.Cancel();
			// SendMessage calls EndHideAnimation by name, so the box finishes hiding now instead
			// of waiting for an animation to end.
			box.SendMessage("EndHideAnimation");
		}

		/// the cash shop under "UI" with one product slot, the town's scheduler (not started) and the purchaser (Unity IAP
		/// keeps its store for good: only the in-app test starts one)
		static GameObject BuildCashShop(GameWorld arg_World, bool arg_Purchaser = false)
		{
			GameObject tools = Make(null, "System/Tools");
			GameObject scheduler = Make(tools, "SceneScheduler");
			// The scheduler object is made inactive before its component is added, so the
			// component is not started.
			scheduler.SetActive(false);
			scheduler.AddComponent<sschd_City>();
			// Without the flag an empty type array gives a bare Purchaser object, so the shop
			// finds the path but no store is created.
			Make(tools, "Purchaser", arg_Purchaser ? new[] { typeof(Purchaser) } : new Type[0]);
			BuildHud(arg_World);

			GameObject shop = Make(arg_World.UI, "rootview_Cashshop", typeof(rootview_Cashshop));
			GameObject root = Make(shop, "Root");
			Make(root, "lbl_DescBlack");
			for (int i = 0; i < 4; i++)
			{
				GameObject tab = Make(root, "view_Tabs/tab_" + i, typeof(UIButton));
				Make(tab, "img_Foreground");
				Make(tab, "lbl_Title", typeof(UILabel));
				Make(tab, "img_Background", typeof(UISprite));
			}
			Make(root, "view_Event/view_empty");
			Make(root, "view_Event/view_SlotContainer");
			Make(root, "view_Event", typeof(view_Event));
			Make(root, "[btn_group]/Btn_StarFree");
			Make(root, "[btn_group]/Btn_PointStar");
			Make(shop, "Money/[group_star]/lbl_value", typeof(UILabel));
			Make(shop, "Money/[group_coin]/lbl_value", typeof(UILabel));
			GameObject view = Make(root, "view_CashShop");
			Make(view, "Arrow_R");
			Make(view, "Arrow_L");
			// Only one product slot exists. The shop renames it to the product shown, which the
			// tests read as the product id.
			GameObject slot = Make(view, "view_SlotContainer/slot");
			foreach (string label in new[] { "lbl_RewardAmount", "lbl_desc", "[group_title]/lbl_name", "btn_Purchase/lbl_Price", "lbl_Time" })
				Make(slot, label, typeof(UILabel));
			foreach (string sprite in new[] { "img_Item", "img_State1", "img_State2", "img_icon" })
				Make(slot, sprite, typeof(UISprite));
			Make(slot, "btn_Purchase/img_icon");
			slot.AddComponent<view_CashShopSection>();
			view.AddComponent<view_CashShop>();
			return slot;
		}

		static T Sent<T>(GameWorld arg_World)
		{
			// Returns the latest request of that type the server got, or the default when none was
			// sent.
			return arg_World.Server.Received.OfType<T>().LastOrDefault();
		}

		[Fact]
		public void BuyingCoinsWithStarsSendsTheProductAndSetsTheBalances()
		{
			using (var world = new GameWorld())
			{
				GameObject slot = BuildCashShop(world);
				// Starting balances are 100 stars (prop_Cash) and 1000 coins. The reply's result
				// list sets the final values: 90 stars and 2000 coins.
				UserInfoManager.prop_Cash = 100;
				UserInfoManager.prop_Coin = 1000;
				world.Server.On<CashShopBuyProductRequest>((request, paired) =>
				{
					var answer = (CashShopBuyProductResponse)paired;
					answer.ChangeCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, -10), new UserCost(CostTypes.COIN, 1000) };
					answer.ChangedResultCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, 90), new UserCost(CostTypes.COIN, 2000) };
					return answer;
				});
				// Switching to the coin tab fills the slot with product 2, priced at 10 stars.
				world.UI.GetComponentInChildren<rootview_Cashshop>().ChangeTab(CashCategory.COIN);
				Assert.Equal("2", slot.name);
				Assert.Equal("10", FactoryTests.Label(slot, "btn_Purchase", "lbl_Price"));

				// Clicking the item opens a confirm box, and Answer presses OK on it, which sends
				// the purchase.
				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				Answer(world);
				GameWorld.Step(() => UserInfoManager.prop_Coin == 2000);

				var sent = Sent<CashShopBuyProductRequest>(world);
				Assert.Equal(2, sent.CashShopProductId);
				Assert.Equal(10, sent.UseCurrency.Cost);
				Assert.Equal(1000, sent.AcquireCurrency.Cost);
				Assert.Equal(90, UserInfoManager.prop_Cash);
				// The HUD label shows the coin balance with a group separator, so 2000 reads
				// "2,000".
				Assert.Equal("2,000", FactoryTests.Label(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value"));

				// the server refuses the next one: too few stars
				world.Server.On<CashShopBuyProductRequest>((request, paired) =>
				{
					var answer = (CashShopBuyProductResponse)paired;
					answer.ResultNumber = 5100;
					return answer;
				});
				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				Answer(world);
				// The test expects result number 5100 to come back as a confirm box reading "Not
				// enough stars.".
				GameWorld.Step(() => Scene.Text(world.ConfirmBox.gameObject, "lbl_Normal") == "Not enough stars.");
			}
		}

		[Fact]
		public void ARealMoneyPurchaseIsRefusedUnpaidAndSendsTheReceiptOncePaid()
		{
			using (var world = new GameWorld())
			{
				GameObject slot = BuildCashShop(world, true);
				UserInfoManager.prop_Cash = 100;
				// The reply adds 10 stars, bringing the balance to 110, and carries one empty
				// reward unit.
				world.Server.On<CashShopBuyCashInAppProductRequestV2>((request, paired) =>
				{
					var answer = (CashShopBuyCashInAppProductResponseV2)paired;
					answer.ChangeCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, 10) };
					answer.ChangedResultCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, 110) };
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit() };
					return answer;
				});
				world.UI.GetComponentInChildren<rootview_Cashshop>().ChangeTab(CashCategory.STAR);
				Assert.Equal("1", slot.name);
				// The star tab shows product 1, whose price label is formatted as "1,200".
				Assert.Equal("1,200", FactoryTests.Label(slot, "btn_Purchase", "lbl_Price"));
				int frames = 0;
				// Lets at least four frames pass so the Purchaser can finish starting the store
				// before a purchase is tried.
				GameWorld.Step(() => ++frames > 3);	// the purchaser starts the store

				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				// No payment is queued, so confirming leads to a failure box. Answering it closes
				// the box, and the server must not have received anything.
				Answer(world);
				Assert.Equal("The purchase failed.", FactoryTests.Label(world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Last().gameObject, "lbl_Normal"));
				Answer(world);
				Assert.Empty(world.Server.Received);

				// PurchasingStandIn pays the next purchase with this receipt token and order id.
				// Both must appear in the request sent to the server.
				PurchasingStandIn.PayNextPurchase("token-1", "GPA.0001");
				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				Answer(world);
				GameWorld.Step(() => UserInfoManager.prop_Cash == 110);

				var sent = Sent<CashShopBuyCashInAppProductRequestV2>(world);
				Assert.Equal("token-1", sent.ReceiptToken);
				Assert.Equal("GPA.0001", sent.OrderId);
				Assert.Equal(1, sent.CashShopProductId);
				Assert.Equal(10, sent.AcquireCurrency.Cost);
			}
		}

		/// the dandelion exchange screen (prefab Prefabs/Rootviews/rootview_Dandelion) and the exchange on the map with
		/// arg_RemainPoint points left today, which the player taps
		static rootview_Dandelion TapDandelion(GameWorld arg_World, int arg_RemainPoint)
		{
			// The resource pool, the Objects container, the exchange on the map and the character
			// groups are built first, as things the screen may look up.
			Undisposables.m_ResourcePool = Make(null, "Undisposables/ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			GameObject objects = Make(null, "Viewport/Objects");
			Dandelion exchange = Make(objects, "Dandelion/Exchange", typeof(Dandelion)).GetComponent<Dandelion>();
			Make(objects, "Characters/Mandrakes");
			Make(objects, "Characters/Walkers");
			GameObject view = new GameObject("rootview_Dandelion");
			Make(view, "Root/layer2/img_present", typeof(Animator), typeof(UISprite));
			Make(view, "Root/layer2/[window]/img_present_bg", typeof(Animator));
			Make(view, "Root/layer2/[window]/DandelionCount", typeof(UILabel));
			Make(view, "Root/layer2/[window]/BoxCount", typeof(UILabel));
			Make(view, "Root/layer1/lbl_Normal_Comment", typeof(UILabel));
			// Registering the template under this path lets the exchange's click load it; the
			// screen then appears under UI as a "(Clone)".
			Resources.Register("Prefabs/Rootviews/rootview_Dandelion", view);
			view.AddComponent<rootview_Dandelion>().m_Illust = Make(view, "Root/illust", typeof(UITexture)).GetComponent<UITexture>();
			// Clearing Initialized makes Initialize run again, so the settings come from this
			// world's data and not from an earlier test.
			GameSettings.Initialized = false;	// the settings of this world's data, as the update scene reads them
			GameSettings.Initialize();

			// The remaining points are set before the click, because the screen they feed is built
			// during OnClick_MainCollider.
			exchange.m_RemainPoint = arg_RemainPoint;
			exchange.OnClick_MainCollider();
			return ObjectFinder.Seek(arg_World.UI, "rootview_Dandelion(Clone)").GetComponent<rootview_Dandelion>();
		}

		[Fact]
		public void ADandelionTradeSpendsThePointsAndAddsTheReward()
		{
			using (var world = new GameWorld())
			{
				UserInfoManager.m_DandelionCount = 25;
				UserInfoManager.prop_Coin = 0;
				world.Server.On<DandelionTradeRequest>((request, paired) =>
				{
					var answer = (DandelionTradeResponse)paired;
					answer.Point = 15;
					answer.RemainPoint = 3;
					// The reward is a currency slot, and the assertion below expects it to add 500
					// coins.
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 500, 0) } };
					return answer;
				});
				rootview_Dandelion dandelion = TapDandelion(world, 3);
				// With 25 points held, the screen shows 2 boxes to open.
				Assert.Equal("Boxes to open: 2", dandelion.m_OpenBoxCount.text);

				dandelion.OnClick_Present();
				// The reply's Point of 15 becomes the new count. The screen then shows 1 box and
				// passes RemainPoint 3 back to the exchange on the map.
				GameWorld.Step(() => UserInfoManager.m_DandelionCount == 15);
				Assert.Equal("Boxes to open: 1", dandelion.m_OpenBoxCount.text);
				Assert.Equal(500, UserInfoManager.prop_Coin);
				Assert.Equal(3, GameObject.Find("Objects").GetComponentInChildren<Dandelion>().m_RemainPoint);
			}
		}

		[Fact]
		public void WithTheDandelionEventOffTheScreenStillCountsTheBoxesOfTheTradePoint()
		{
			using (var world = new GameWorld())
			{
				// This updates the local database so the dandelion content is marked inactive
				// ('n') before the screen opens.
				LocalDBManager.GetQueryResult(QueryBuilder.Style.UPDATE, "ActiveContents", "content='dandelion'", false, "active", "n", "1").Step();
				UserInfoManager.m_DandelionCount = 25;
				rootview_Dandelion dandelion = TapDandelion(world, 0);
				// With no points left today and the event off, 25 points still show 2 boxes.
				Assert.Equal("Boxes to open: 2", dandelion.m_OpenBoxCount.text);
			}
		}
	
		/// the art bundles are not served: bundles without the art stand for them
		internal static void ArtBundles()
		{
			// Each named bundle becomes a zip file with a .unity3d extension in the persistent
			// data path. It holds one empty entry and no art.
			foreach (string bundle in new[] { "_asset_mandrake_", "_asset_gacha", "_asset_resourcesicon", "_asset_ui_house_100", "_asset_ui_house_200", "_asset_mandface" })
				using (var zip = new ZipArchive(File.Create(Path.Combine(PlayerLoopStandIn.PersistentDataPath, bundle + ".unity3d")), ZipArchiveMode.Create))
					zip.CreateEntry("readme.txt");
		}

		/// the gacha prefab the menu bar loads (machines 101 and 103 in the list, the draw and result views), the HUD and
		/// cash shop a purchase redraws, the methods object that keeps the cool-down slots, the timer, the audio and the resource pool
		static GameObject BuildGacha(GameWorld arg_World)
		{
			ArtBundles();
			BuildCashShop(arg_World);
			// InventoryManager's lists are static and outlive a GameWorld, so they are emptied
			// before each gacha test counts houses in them.
			InventoryManager.m_list_HouseInfo.Clear();	// GameWorld keeps a list an earlier world filled
			InventoryManager.m_list_Consumable.Clear();
			Undisposables.m_ResourcePool = Make(null, "Undisposables/ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			Make(null, "System/Tools/Rootview_Methods", typeof(rootview_Methods));
			Make(null, "Timer", typeof(Timer));
			NewManager.Initilize();
			Make(null, "AudioManager", typeof(AudioSource), typeof(AudioManager));
			GameObject gacha = new GameObject("rootview_Gacha");
			// The template is inactive, so its components do not start. Only the clone made by the
			// menu bar runs.
			gacha.SetActive(false);
			GameObject view = Make(gacha, "Root/view_Gacha");
			foreach (string direction in new[] { "Direction_Normal", "Direction_Premium", "Direction_Five" })
				Make(view, direction + "/DirectionSpine", typeof(SkeletonAnimation));
			for (int i = 0; i < 3; i++)
			{
				// Three machine slots are built under numbered names. The tests find them later as
				// "101" and "103", so the view renames them to machine ids.
				GameObject machine = Make(view, "view_gacha_list/[group_list]/" + i);
				Make(machine, "img_gacha", typeof(UISprite));
				Make(machine, "[group_info]/[group_time_value]/lbl_value", typeof(UILabel));
				Make(machine, "[group_btn]/[btn_1_free]/lbl_value", typeof(UILabel));
				Make(machine, "[group_btn]/[btn_1_free]/[group_ticket]/img_icon", typeof(UISprite));
				Make(machine, "[group_btn]/[btn_1_free]/[group_ticket]/[value]/lbl_value", typeof(UILabel));
				foreach (string button in new[] { "[btn_1]", "[btn_2]" })
				{
					Make(machine, "[group_btn]/" + button + "/lbl_value", typeof(UILabel));
					Make(machine, "[group_btn]/" + button + "/img_icon", typeof(UISprite));
				}
				Make(machine, "[group_btn]/[btn_2]/[group_desc]/lbl", typeof(UILabel));
				machine.AddComponent<view_GachaList>();
			}
			Make(view, "view_mand_tooltip/spine_character", typeof(SkeletonAnimation), typeof(CharacterLoader));
			Make(view, "view_gacha_info/[group_window]", typeof(UIScrollView));
			Make(view, "view_gacha_info/[group_window]/[group_list]", typeof(UIWrapContent));
			GameObject draw = Make(view, "view_gatcha_do");
			Make(draw, "[btn_skip]");
			Make(draw, "[group_btn]/[btn_confirm]");
			Make(draw, "[group_btn]/[group_desc]/lbl", typeof(UILabel));
			Make(draw, "[group_btn]/[btn_retry]/lbl_value", typeof(UILabel));
			Make(draw, "[group_btn]/[btn_retry]/img_icon", typeof(UISprite));
			Make(draw, "[group_btn]/[btn_retry]/[group_ticket]/img_icon", typeof(UISprite));
			Make(draw, "[group_btn]/[btn_retry]/[group_ticket]/[value]/lbl_value", typeof(UILabel));
			GameObject got = Make(draw, "[group_get]/[group_info]");
			Make(got, "img_mandface", typeof(UISprite));
			Make(got, "img_icon", typeof(UISprite));
			Make(got, "lbl_name", typeof(UILabel));
			Make(got, "[group_class]/Sprite", typeof(UISprite));
			for (int i = 0; i < 5; i++)
				Make(got, "[group_rank]/" + i, typeof(UISprite));
			GameObject result = Make(view, "view_gatcha_result/[group_get_list]");
			Make(result, "[group_desc]/lbl", typeof(UILabel));
			Make(result, "[btn_retry]/lbl_value", typeof(UILabel));
			Make(result, "[btn_retry]/img_icon", typeof(UISprite));
			for (int i = 0; i < 5; i++)
			{
				GameObject slot = Make(result, "[list]/" + i);
				foreach (string sprite in new[] { "img_mandface", "img_icon", "[group_class]/img_icon" })
					Make(slot, sprite, typeof(UISprite));
				Make(slot, "lbl_name", typeof(UILabel));
				for (int j = 0; j < 5; j++)
					Make(slot, "[group_rank]/" + j, typeof(UISprite));
			}
			Make(gacha, "Root/[group_fg]/[btn_close]");
			Make(gacha, "Root/view_Tabs/view_toggle_Gacha/img_Foreground");
			Make(gacha, "Root/view_Tabs/view_toggle_MandShop/img_Foreground");
			Make(gacha, "Root/view_MandShop");
			gacha.AddComponent<rootview_Gacha>();
			// The path uses "RootViews", a different case from the dandelion's "Rootviews", and
			// matches what the gacha loader asks for.
			Resources.Register("Prefabs/RootViews/rootview_Gacha", gacha);
			return gacha;
		}

		/// the menu bar's gacha button: the cool-down list comes first, then the gacha opens with it
		static GameObject OpenGacha(GameWorld arg_World, TimeSpan arg_FreeIn)
		{
			BuildGacha(arg_World);
			// Cool-down slot 1 becomes free after arg_FreeIn: TimeSpan.Zero means a free draw is
			// ready, and an hour means it is not.
			Reply<UserGameDataHouseGachaFreeCoolDownListRequest, UserGameDataHouseGachaFreeCoolDownListResponse>(arg_World, (ref UserGameDataHouseGachaFreeCoolDownListResponse arg_Answer) =>
				arg_Answer.HouseGachaFreeCoolDownSlotList = new List<UserCoolDownSlotData> { new UserCoolDownSlotData(1, arg_FreeIn) });
			GameObject bar = new GameObject("rootview_MenuBar");
			bar.SetActive(false);
			// The menu bar itself stays inactive. Only its OnClick_Gacha handler is called, which
			// requests the cool-down list and then opens the gacha.
			bar.AddComponent<rootview_MenuBar>().OnClick_Gacha();
			GameObject gacha = null;
			// The gacha opens only after the cool-down reply is handled, so frames are stepped
			// until an active clone exists.
			GameWorld.Step(() => (gacha = ObjectFinder.Seek(arg_World.UI, "rootview_Gacha(Clone)")) != null && gacha.activeSelf);
			return gacha;
		}

		/// answers every request of the type with the paired response as the test sets it
		static void Reply<TRequest, TResponse>(GameWorld arg_World, Setter<TResponse> arg_Set)
		{
			// The handler replaces any earlier handler for TRequest and applies to every later
			// request of that type.
			arg_World.Server.On<TRequest>((request, paired) =>
			{
				var answer = (TResponse)paired;
				// The setter takes the answer by ref. When a response type is a struct, a copy
				// passed by value would lose the changes.
				arg_Set(ref answer);
				return answer;
			});
		}

		delegate void Setter<T>(ref T arg_Answer);

		/// <summary>
		/// This counter is static and shared by all tests, so each reward slot key is new: 51, then
		/// 52, and so on.
		/// </summary>
		static int m_SlotKey = 50;

		static RewardNormalTypeResultUnit HouseReward(int arg_HouseId)
		{
			// The reward is one house of the given id, delivered into the house inventory under a
			// fresh slot key.
			return new RewardNormalTypeResultUnit(new UserRewardInfo(RewardTypes.HOUSE_INVENTORY, arg_HouseId, 1),
				new UserRewardSlot(RewardTypes.HOUSE_INVENTORY, ++m_SlotKey, arg_HouseId, 1, 0), null, 0);
		}

		static GameObject Machine(GameObject arg_Gacha, string arg_Name)
		{
			return ObjectFinder.Seek(arg_Gacha, "Root", "view_Gacha", "view_gacha_list", "[group_list]", arg_Name);
		}

		[Fact]
		public void AFreeDrawStartsItsCoolDownAndASecondFreeDrawIsRefused()
		{
			using (var world = new GameWorld())
			{
				GameObject gacha = OpenGacha(world, TimeSpan.Zero);
				// The first machine in the list is named "101", which the free draw below clicks.
				Assert.Equal("101", ObjectFinder.Seek(gacha, "Root", "view_Gacha", "view_gacha_list", "[group_list]").transform.GetChild(0).name);
				Reply<HouseGachaShopBuyWithFreeRequest, HouseGachaShopBuyWithFreeResponse>(world, (ref HouseGachaShopBuyWithFreeResponse arg_Answer) =>
				{
					// The free draw restarts cool-down slot 1 at 24 hours. After that,
					// rootview_Methods holds 24 hours and the machine reports no free draw.
					arg_Answer.LeftHouseGachaFreeCoolDownSlot = new UserCoolDownSlotData(1, TimeSpan.FromHours(24));
					arg_Answer.HouseGachaResultUnit = HouseReward(1);
				});
				// Coins are zeroed, so a draw that charged coins instead of using the free draw
				// would not get through.
				UserInfoManager.prop_Coin = 0;
				rootview_Gacha view = gacha.GetComponent<rootview_Gacha>();
				view.OnClick_Single(Machine(gacha, "101"));
				Answer(world);
				GameWorld.Step(() => InventoryManager.m_list_HouseInfo.Count == 1);

				var sent = Sent<HouseGachaShopBuyWithFreeRequest>(world);
				Assert.Equal(1, sent.HouseGachaShopProductUid);
				Assert.Equal(1, sent.FreeCoolDownSlotId);
				Assert.Equal(TimeSpan.FromHours(24), ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>().m_CoolDownSlotData[0].CoolDownLeftTime);
				Assert.False(Machine(gacha, "101").GetComponent<view_GachaList>().Use_TimeFree());

				int received = world.Server.Received.Count;
				view.OnClick_Single(Machine(gacha, "101"));
				Answer(world);
				// A second free draw during the cool-down is refused locally, so the server's
				// received count stays the same.
				Assert.Equal(received, world.Server.Received.Count);
			}
		}

		[Fact]
		public void ASingleDrawSpendsATicketFirstThenStars()
		{
			using (var world = new GameWorld())
			{
				GameObject gacha = OpenGacha(world, TimeSpan.FromHours(1));
				// One consumable item of 1 is added. It is the ticket the first draw uses, and the
				// list must end up empty afterwards.
				InventoryManager.m_list_Consumable.Add(new UserItem(7, 1, 1));
				UserInfoManager.prop_Cash = 100;
				Reply<HouseGachaShopBuyWithConsumableItemRequest, HouseGachaShopBuyWithConsumableItemResponse>(world, (ref HouseGachaShopBuyWithConsumableItemResponse arg_Answer) =>
				{
					arg_Answer.ConsumableItemConsumUnit = new ConsumableItemConsumUnit { UsedConsumableItem = new UserItem(7, 1, 1) };
					arg_Answer.HouseGachaResultUnit = HouseReward(2);
				});
				Reply<HouseGachaShopBuyWithCurrencyForSingleRequest, HouseGachaShopBuyWithCurrencyForSingleResponse>(world, (ref HouseGachaShopBuyWithCurrencyForSingleResponse arg_Answer) =>
				{
					arg_Answer.ChangedCurrency = new UserCost(CostTypes.CASH, 90);
					arg_Answer.HouseGachaResultUnit = HouseReward(1);
				});
				rootview_Gacha view = gacha.GetComponent<rootview_Gacha>();
				// Machine 103 has no free draw, since slot 1 is an hour away. The held ticket is
				// spent before any stars.
				view.OnClick_Single(Machine(gacha, "103"));
				Answer(world);
				GameWorld.Step(() => InventoryManager.m_list_HouseInfo.Count == 1);
				Assert.Equal(1, Sent<HouseGachaShopBuyWithConsumableItemRequest>(world).CurrentConsumableItem.Id);
				Assert.Empty(InventoryManager.m_list_Consumable);

				// Closing the single result lets the same machine be clicked again. With no ticket
				// left, the second draw pays with stars.
				view.OnClick_SingleResultClose();
				view.OnClick_Single(Machine(gacha, "103"));
				Answer(world);
				GameWorld.Step(() => UserInfoManager.prop_Cash == 90);
				var sent = Sent<HouseGachaShopBuyWithCurrencyForSingleRequest>(world);
				Assert.Equal(3, sent.HouseGachaShopProductUid);
				Assert.Equal(CostTypes.CASH, sent.UseCost.CostType);
				// A single draw on machine 103 costs 10 stars (product uid 3), taking 100 stars
				// down to 90. The second house brings the list to 2.
				Assert.Equal(10, sent.UseCost.Cost);
				Assert.Equal(2, InventoryManager.m_list_HouseInfo.Count);
			}
		}

		[Fact]
		public void AMultiDrawPaysTheMachinesPriceAndListsEveryHouse()
		{
			using (var world = new GameWorld())
			{
				GameObject gacha = OpenGacha(world, TimeSpan.FromHours(1));
				UserInfoManager.prop_Cash = 100;
				Reply<HouseGachaShopBuyWithCurrencyForMultiRequest, HouseGachaShopBuyWithCurrencyForMultiResponse>(world, (ref HouseGachaShopBuyWithCurrencyForMultiResponse arg_Answer) =>
				{
					arg_Answer.ChangedCurrency = new UserCost(CostTypes.CASH, 55);
					// Five results alternate between houses 1 and 2. Every one is added to the
					// inventory, so the list counts 5.
					arg_Answer.HouseGachaResultUnitList = Enumerable.Range(0, 5).Select(arg_Index => HouseReward(1 + arg_Index % 2)).ToList();
				});
				rootview_Gacha view = gacha.GetComponent<rootview_Gacha>();
				view.OnClick_Multi(Machine(gacha, "103"));
				Answer(world);
				GameWorld.Step(() => UserInfoManager.prop_Cash == 55);
				var sent = Sent<HouseGachaShopBuyWithCurrencyForMultiRequest>(world);
				Assert.Equal(3, sent.HouseGachaShopProductUid);
				// A multi draw on machine 103 costs 45 stars, taking 100 down to 55. The retry
				// button on the result view shows the same price.
				Assert.Equal(45, sent.UseCost.Cost);
				Assert.Equal(5, InventoryManager.m_list_HouseInfo.Count);

				// Skipping the animation shows the result view with all five slots active.
				view.OnClick_SkipMultiResult();
				GameObject result = ObjectFinder.Seek(gacha, "Root", "view_Gacha", "view_gatcha_result");
				Assert.True(result.activeSelf);
				Assert.Equal(5, Enumerable.Range(0, 5).Count(arg_Index => ObjectFinder.Seek(result, "[group_get_list]", "[list]").transform.GetChild(arg_Index).gameObject.activeSelf));
				Assert.Equal("45", FactoryTests.Label(result, "[group_get_list]", "[btn_retry]", "lbl_value"));
			}
		}

		/// the hot-dog stand: its title, the queue of four walking mandrakes, the pair to serve, the score and the reward
		/// bands of MiniGameList; the reward box prefab and the HUD it redraws
		static rootview_HotdogShop BuildHotdogShop(GameWorld arg_World)
		{
			ArtBundles();
			BuildCashShop(arg_World);
			Undisposables.m_ResourcePool = Make(null, "Undisposables/ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			GameObject audio = Make(null, "AudioManager", typeof(AudioSource));
			// A clip named "Morning" is set before Audio_Init, and the built-in effects are an
			// empty array. Together they let the audio manager start with no real assets.
			audio.GetComponent<AudioSource>().clip = new AudioClip { name = "Morning" };
			audio.AddComponent<AudioManager>().Audio_Init();	// as the boot does
			audio.GetComponent<AudioManager>().Fx_BuiltIn = new AudioClip[0];
			Make(null, "Viewport/Objects/Houses");
			Make(null, "Cameras/cam_Main", typeof(Camera));
			// Labels are added to the loaded confirm box prefab's OK and Cancel buttons, which the
			// mini game's box fills in.
			GameObject box = ObjectFinder.Seek((GameObject)Resources.Load("Prefabs/MessageBoxes/mbox_Window_Confirm"), "view_mbox");
			Make(box, "btn_Text_OK/lbl_Normal", typeof(UILabel));
			Make(box, "btn_Text_Cancel/lbl_Normal", typeof(UILabel));
			GameObject shop = Make(arg_World.UI, "rootview_HotdogShop");
			GameObject root = Make(shop, "Root");
			Make(root, "view_title");
			GameObject game = Make(root, "view_game");
			for (int i = 0; i < 4; i++)
				Make(game, "characters/" + i, typeof(MeshRenderer), typeof(SkeletonAnimation), typeof(CharacterLoader), typeof(character));
			game.AddComponent<view_game>();
			GameObject info = Make(root, "view_info");
			for (int i = 0; i < 2; i++)
				Make(info, "pair/" + i + "/character", typeof(SkeletonAnimation), typeof(CharacterLoader));
			Make(info, "talk/bg/lbl", typeof(UILabel));
			for (int i = 0; i < 4; i++)
				Make(info, "score/" + i, typeof(UISprite));
			Make(info, "score", typeof(Animator), typeof(view_score));
			Make(info, "view_reward/[window]/frame_Normal", typeof(UISprite));
			for (int i = 0; i < 3; i++)
			{
				GameObject band = Make(info, "view_reward/[list]/" + i);
				foreach (string sprite in new[] { "[group_icon]/img_icon", "[group_icon]/img_bg", "img_icon", "img_bg" })
					Make(band, sprite, typeof(UISprite));
				Make(band, "[group_icon]/lbl_value", typeof(UILabel));
				Make(band, "lbl_score", typeof(UILabel));
			}
			info.AddComponent<view_info>();

			GameObject reward = new GameObject("mbox_Reward");
			foreach (string label in new[] { "[group_title]/lbl_title", "[group_title]/lbl_desc", "[group_contents]/[window]/[window_header]/lbl_title", "[group_contents]/[window]/[contents]/lbl_desc", "[group_contents]/[window]/[contents]/[value]/lbl_value" })
				Make(reward, "Root/" + label, typeof(UILabel));
			Make(reward, "Root/[group_contents]/[window]/[contents]/img_item", typeof(UISprite));
			Make(reward, "Root/[group_contents]/[window]/[contents]/[value]/img_icon", typeof(UISprite));
			reward.AddComponent<mbox_Reward>();
			Resources.Register("Prefabs/MessageBoxes/mbox_Reward", reward);

			// the town asks for today's scores as it boots
			Reply<MiniGameCheckRequest, MiniGameCheckResponse>(arg_World, (ref MiniGameCheckResponse arg_Answer) =>
			{
				// Today's best hot-dog score is 10 and the all-time best 41. The tests compare new
				// scores with today's 10.
				arg_Answer.MiniGameList = new List<MiniGame> { new MiniGame { GameType = MiniGameTypes.HOTDOG, TodayMaxScore = 10, MaxScore = 41 } };
				arg_Answer.NextInitTime = TimeSpan.FromHours(5);
			});
			// MinigameManager keeps scores across worlds, so Refresh drops the earlier world's
			// values before asking again.
			MinigameManager.Refresh();	// an earlier world's scores are out of date
			MinigameManager.request_MiniGameCheckRequest();
			GameWorld.Step(() =>
			{
				// GetScore_Today throws KeyNotFoundException until the check reply has stored the
				// hot-dog entry, so that is treated as not ready yet.
				try { return MinigameManager.GetScore_Today(MiniGameTypes.HOTDOG) == 10; }
				catch (KeyNotFoundException) { return false; }	// not answered yet
			});
			rootview_HotdogShop hotdog = shop.AddComponent<rootview_HotdogShop>();
			int frames = 0;
			// A few frames pass after the component is added, so it can start before the test
			// presses anything.
			GameWorld.Step(() => ++frames > 2);
			return hotdog;
		}

		static bool ReceivedAny<T>(GameWorld arg_World)
		{
			return arg_World.Server.Received.OfType<T>().Any();
		}

		[Fact]
		public void AMiniGameScoreGivesTheRewardOfItsBand()
		{
			using (var world = new GameWorld())
			{
				rootview_HotdogShop hotdog = BuildHotdogShop(world);
				UserInfoManager.prop_Coin = 0;
				Reply<MiniGameCompleteRequest, MiniGameCompleteResponse>(world, (ref MiniGameCompleteResponse arg_Answer) =>
				{
					arg_Answer.MiniGame = new MiniGame { GameType = MiniGameTypes.HOTDOG, TodayMaxScore = 35, MaxScore = 40, LastRewardScore = 30 };
					arg_Answer.NextInitTime = TimeSpan.FromHours(5);
					// The completion reply raises today's best to 35, reports 30 as the last
					// rewarded score and pays 300 coins.
					arg_Answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 300, 0) } };
				});
				hotdog.OnClick_Game();
				// One score label is expected per reward band built, which is 3.
				Assert.Equal(3, ObjectFinder.Seek(hotdog.gameObject, "Root", "view_info", "view_reward", "[list]").GetComponentsInChildren<UILabel>().Count(arg_Label => arg_Label.name == "lbl_score"));
				hotdog.Score(35);
				// A score of 35 lights the icon of the second band but not the third.
				Assert.True(ObjectFinder.Seek(hotdog.gameObject, "Root", "view_info", "view_reward", "[list]").transform.GetChild(1).Find("img_icon").gameObject.activeSelf);
				Assert.False(ObjectFinder.Seek(hotdog.gameObject, "Root", "view_info", "view_reward", "[list]").transform.GetChild(2).Find("img_icon").gameObject.activeSelf);

				hotdog.Result();
				// Result sends the completion only because 35 beats today's 10. The 300 coins
				// arrive and the reward box shows "300".
				GameWorld.Step(() => UserInfoManager.prop_Coin == 300);
				Assert.Equal(35, Sent<MiniGameCompleteRequest>(world).Score);
				Assert.Equal(35, MinigameManager.GetScore_Today(MiniGameTypes.HOTDOG));
				Assert.Equal("300", FactoryTests.Label(world.UI.GetComponentInChildren<mbox_Reward>().gameObject, "Root", "[group_contents]", "[window]", "[contents]", "[value]", "lbl_value"));
			}
		}

		[Fact]
		public void AScoreNotAboveTodaysAsksNothingAndTheResultBoxPlaysAgain()
		{
			using (var world = new GameWorld())
			{
				rootview_HotdogShop hotdog = BuildHotdogShop(world);
				hotdog.OnClick_Game();
				// A score of 5 does not beat today's 10, so Result sends no completion request.
				hotdog.Score(5);
				hotdog.Result();
				Assert.False(ReceivedAny<MiniGameCompleteRequest>(world));
				// A tap after the game is over must not show the score again.
				hotdog.Click_Hotdog(new GameObject("0"));	// the game is over
				Assert.False(ObjectFinder.Seek(hotdog.gameObject, "Root", "view_info", "score").activeSelf);

				// The result box's OK button starts another round, after which a tap shows the
				// score.
				Answer(world);	// play again
				hotdog.Click_Hotdog(new GameObject("0"));
				Assert.True(ObjectFinder.Seek(hotdog.gameObject, "Root", "view_info", "score").activeSelf);
			}
		}
}
}
