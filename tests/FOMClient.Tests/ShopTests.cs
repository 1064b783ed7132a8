using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class ShopTests
	{
		/// the object at arg_Path under arg_Parent (a root when null), made where missing, with the components
		internal static GameObject Add(GameObject arg_Parent, string arg_Path, params Type[] arg_Types)
		{
			GameObject go = arg_Parent;
			foreach (string name in arg_Path.Split('/'))
			{
				Transform child = go != null ? go.transform.Find(name) : null;
				GameObject next = child != null ? child.gameObject : (go == null ? GameObject.Find(name) : null);
				if (next == null)
				{
					next = new GameObject(name);
					if (go != null)
						next.transform.SetParent(go.transform);
				}
				go = next;
			}
			foreach (Type type in arg_Types)
				go.AddComponent(type);
			return go;
		}

		/// the HUD UserInfoManager.Refresh redraws: star and coin labels, profile, bag
		internal static void BuildHud(GameWorld arg_World)
		{
			Add(null, "Undisposables/MakeCity_Friend", typeof(MakeCity_Friend));
			Add(null, "Undisposables/LoadingIndicator").SetActive(false);
			Add(null, "Objects/Characters/FriendCharacter/aniclip_Front", typeof(SkeletonAnimation));
			GameObject hud = Add(arg_World.UI, "rootview_UserInfo", typeof(rootview_UserInfo));
			GameObject profile = Add(hud, "[group_user_info]", typeof(view_UserProfile));
			foreach (string label in new[] { "lbl_name", "lbl_town", "lbl_level_value" })
				Add(profile, label, typeof(UILabel));
			Add(profile, "[pb_exp]", typeof(UIProgressBar));
			Add(hud, "[group_inven]/lbl_value", typeof(UILabel));
			Add(hud, "[group_inven]/[pb]", typeof(UIProgressBar));
			Add(hud, "[btn_photo_mode]");
			Add(hud, "[group_SuddenEvent]");
			Add(hud, "[group_star]/lbl_value", typeof(UILabel));
			Add(hud, "[group_coin]/lbl_value", typeof(UILabel));
			hud.GetComponent<rootview_UserInfo>().init();
		}

		/// presses OK (or cancel) on the newest message box and ends its hide animation
		internal static void Answer(GameWorld arg_World, bool arg_OK = true)
		{
			mbox_Window_Confirm box = null;
			GameWorld.Step(() => (box = arg_World.UI.GetComponentsInChildren<mbox_Window_Confirm>().LastOrDefault()) != null);
			if (arg_OK)
				box.Confirm();
			else
				box.Cancel();
			box.SendMessage("EndHideAnimation");
		}

		internal static string Label(GameObject arg_Root, params string[] arg_Path)
		{
			return ObjectFinder.Seek(arg_Root, arg_Path).GetComponent<UILabel>().text;
		}

		/// the cash shop under "UI" with one product slot, the town's scheduler (not started) and the purchaser (Unity IAP
		/// keeps its store for good: only the in-app test starts one)
		static GameObject BuildCashShop(GameWorld arg_World, bool arg_Purchaser = false)
		{
			GameObject tools = Add(null, "System/Tools");
			GameObject scheduler = Add(tools, "SceneScheduler");
			scheduler.SetActive(false);
			scheduler.AddComponent<sschd_City>();
			Add(tools, "Purchaser", arg_Purchaser ? new[] { typeof(Purchaser) } : new Type[0]);
			BuildHud(arg_World);

			GameObject shop = Add(arg_World.UI, "rootview_Cashshop", typeof(rootview_Cashshop));
			GameObject root = Add(shop, "Root");
			Add(root, "lbl_DescBlack");
			for (int i = 0; i < 4; i++)
			{
				GameObject tab = Add(root, "view_Tabs/tab_" + i, typeof(UIButton));
				Add(tab, "img_Foreground");
				Add(tab, "lbl_Title", typeof(UILabel));
				Add(tab, "img_Background", typeof(UISprite));
			}
			Add(root, "view_Event/view_empty");
			Add(root, "view_Event/view_SlotContainer");
			Add(root, "view_Event", typeof(view_Event));
			Add(root, "[btn_group]/Btn_StarFree");
			Add(root, "[btn_group]/Btn_PointStar");
			Add(shop, "Money/[group_star]/lbl_value", typeof(UILabel));
			Add(shop, "Money/[group_coin]/lbl_value", typeof(UILabel));
			GameObject view = Add(root, "view_CashShop");
			Add(view, "Arrow_R");
			Add(view, "Arrow_L");
			GameObject slot = Add(view, "view_SlotContainer/slot");
			foreach (string label in new[] { "lbl_RewardAmount", "lbl_desc", "[group_title]/lbl_name", "btn_Purchase/lbl_Price", "lbl_Time" })
				Add(slot, label, typeof(UILabel));
			foreach (string sprite in new[] { "img_Item", "img_State1", "img_State2", "img_icon" })
				Add(slot, sprite, typeof(UISprite));
			Add(slot, "btn_Purchase/img_icon");
			slot.AddComponent<view_CashShopSection>();
			view.AddComponent<view_CashShop>();
			return slot;
		}

		static T Sent<T>(GameWorld arg_World)
		{
			return arg_World.Server.Received.OfType<T>().LastOrDefault();
		}

		[Fact]
		public void BuyingCoinsWithStarsSendsTheProductAndSetsTheBalances()
		{
			using (var world = new GameWorld())
			{
				GameObject slot = BuildCashShop(world);
				UserInfoManager.prop_Cash = 100;
				UserInfoManager.prop_Coin = 1000;
				world.Server.On<CashShopBuyProductRequest>((request, paired) =>
				{
					var answer = (CashShopBuyProductResponse)paired;
					answer.ChangeCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, -10), new UserCost(CostTypes.COIN, 1000) };
					answer.ChangedResultCurrencyList = new List<UserCost> { new UserCost(CostTypes.CASH, 90), new UserCost(CostTypes.COIN, 2000) };
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit() };	// an empty list would come back null
					return answer;
				});
				world.UI.GetComponentInChildren<rootview_Cashshop>().ChangeTab(CashCategory.COIN);
				Assert.Equal("2", slot.name);
				Assert.Equal("10", Label(slot, "btn_Purchase", "lbl_Price"));

				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				Answer(world);
				GameWorld.Step(() => UserInfoManager.prop_Coin == 2000);

				var sent = Sent<CashShopBuyProductRequest>(world);
				Assert.Equal(2, sent.CashShopProductId);
				Assert.Equal(10, sent.UseCurrency.Cost);
				Assert.Equal(1000, sent.AcquireCurrency.Cost);
				Assert.Equal(90, UserInfoManager.prop_Cash);
				Assert.Equal("2,000", Label(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value"));
			}
		}

		[Fact]
		public void ARealMoneyPurchaseIsRefusedUnpaidAndSendsTheReceiptOncePaid()
		{
			using (var world = new GameWorld())
			{
				GameObject slot = BuildCashShop(world, true);
				UserInfoManager.prop_Cash = 100;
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
				Assert.Equal("1,200", Label(slot, "btn_Purchase", "lbl_Price"));
				int frames = 0;
				GameWorld.Step(() => ++frames > 3);	// the purchaser starts the store

				slot.GetComponent<view_CashShopSection>().OnClick_Item(slot);
				Answer(world);
				Assert.Equal("The purchase failed.", Label(world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Last().gameObject, "lbl_Normal"));
				Answer(world);
				Assert.Empty(world.Server.Received);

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

		/// the dandelion exchange screen under "UI" and the exchange on the map
		static rootview_Dandelion BuildDandelion(GameWorld arg_World)
		{
			Undisposables.m_ResourcePool = Add(null, "Undisposables/ResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			GameObject objects = Add(null, "Viewport/Objects");
			Add(objects, "Dandelion/Exchange", typeof(Dandelion));
			Add(objects, "Characters/Mandrakes");
			Add(objects, "Characters/Walkers");
			GameObject view = Add(arg_World.UI, "rootview_Dandelion");
			view.SetActive(false);
			Add(view, "Root/layer2/img_present", typeof(Animator), typeof(UISprite));
			Add(view, "Root/layer2/[window]/img_present_bg", typeof(Animator));
			Add(view, "Root/layer2/[window]/DandelionCount", typeof(UILabel));
			Add(view, "Root/layer2/[window]/BoxCount", typeof(UILabel));
			Add(view, "Root/layer1/lbl_Normal_Comment", typeof(UILabel));
			rootview_Dandelion dandelion = view.AddComponent<rootview_Dandelion>();
			dandelion.m_Illust = Add(view, "Root/illust", typeof(UITexture)).GetComponent<UITexture>();
			view.SetActive(true);
			GameSettings.Initialized = false;	// the settings of this world's data, as the update scene reads them
			GameSettings.Initialize();
			return dandelion;
		}

		[Fact]
		public void ADandelionTradeSpendsThePointsAndAddsTheReward()
		{
			using (var world = new GameWorld())
			{
				rootview_Dandelion dandelion = BuildDandelion(world);
				UserInfoManager.m_DandelionCount = 25;
				UserInfoManager.prop_Coin = 0;
				world.Server.On<DandelionTradeRequest>((request, paired) =>
				{
					var answer = (DandelionTradeResponse)paired;
					answer.Point = 15;
					answer.RemainPoint = 3;
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 500, 0) } };
					return answer;
				});
				dandelion.Open(3);
				Assert.Equal("Boxes to open: 2", dandelion.m_OpenBoxCount.text);

				dandelion.OnClick_Present();
				GameWorld.Step(() => UserInfoManager.m_DandelionCount == 15);
				Assert.Equal("Boxes to open: 1", dandelion.m_OpenBoxCount.text);
				Assert.Equal(500, UserInfoManager.prop_Coin);
				Assert.Equal(3, GameObject.Find("Objects").GetComponentInChildren<Dandelion>().m_RemainPoint);
			}
		}

		[Fact]
		public void WithTheDandelionEventOffTheScreenOpensWithNoBoxAndATapIsRefused()
		{
			using (var world = new GameWorld())
			{
				rootview_Dandelion dandelion = BuildDandelion(world);
				GameSettings.dandelion_trade_point = 0;
				UserInfoManager.m_DandelionCount = 25;
				dandelion.Open(0);
				Assert.Equal("Boxes to open: 0", dandelion.m_OpenBoxCount.text);

				dandelion.OnClick_Present();
				Assert.Equal("Gather more dandelions to open a box.", Label(world.UI.GetComponentsInChildren<mbox_Window_Confirm>().Last().gameObject, "lbl_Normal"));
				Answer(world);
				Assert.Empty(world.Server.Received);
			}
		}
	}
}
