/*
 * Tests that build the store screen's object tree by hand inside a GameWorld, drive its tabs,
 * unlock, sell and purchase flows, and check labels along with the requests the fake server
 * receives. Make creates missing nodes along a slash path and gives each one the widget its prefix
 * implies; Store, Cells, Hud, PriceOnConfirmBox and RegisterSeller use it to lay out the trees the
 * scripts look up by name. Fresh resets the static inventory and purse (cash 100, coin 1000), so a
 * test that needs other amounts sets them after Store or Fresh. Server answers are registered with
 * world.Server.On before the action that sends the request, and GameWorld.Step waits until the
 * asserted effect appears.
 */
using System;
using System.Linq;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;

namespace FOMClient.Tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, which matters here because every test
	/// resets and reads static managers.
	/// </summary>
	[Collection("Engine")]
	public class StoreTests
	{
		/// <summary>
		/// Every cell gets one child per name, and Section and Names address sections under these.
		/// </summary>
		static readonly string[] Subviews = { "view_House", "view_Factory", "view_Deco", "view_Tile", "view_Theme" };

		// what a store section shows, for every tab
		static readonly string[] SectionParts =
		{
			"lbl_SetName", "lbl_Count", "lbl_Full", "img_Object", "view_Locker/lbl_Normal", "frame_BG", "btn_Show", "btn_Purchase",
			"btn_Unlock", "[group_set]", "[group_product]/img_etc", "[group_product]/img_product_00", "[group_product]/img_product_01",
			"[group_product]/img_product_02", "event/new", "[group_single]/frame_guide_00", "[group_single]/frame_guide_01",
			"[group_single]/[value]/lbl_Normal_Count", "[group_single]/[size]/lbl_Normal_Count",
		};

		/// <summary>
		/// Initialize opens on the Theme tab; after each Press, the names are read from the active
		/// sections of cells 0 and 1, in order.
		/// </summary>
		[Fact]
		public void EachStoreTabListsTheSetsOfItsTable()
		{
			// Disposing the world ends each test's scene.
			using (var world = new GameWorld())
			{
				rootview_Store store = Store(world);
				store.Initialize();
				// Only one theme set is listed, so Names filters by activeInHierarchy and finds
				// just one active section.
				Assert.Equal(new[] { "Spring garden" }, Names(store, "view_Theme"));

				Press(store, "view_toggle_Factory");
				Assert.Equal(new[] { "Jam factory", "Toy factory" }, Names(store, "view_Factory"));
				Press(store, "view_toggle_Deco");
				Assert.Equal(new[] { "Spring set", "Space set" }, Names(store, "view_Deco"));
				Press(store, "view_toggle_Tile");
				Assert.Equal(new[] { "Grass", "Stone path" }, Names(store, "view_Tile"));
				Press(store, "view_toggle_House");
				// The House tab is only checked for being shown, not for its names.
				Assert.True(ObjectFinder.Seek(store.m_go_Contents, "view_House").activeSelf);
			}
		}

		[Fact]
		public void DecoTabKeepsOnlyTheSetsSoldForTheCheckedCurrency()
		{
			using (var world = new GameWorld())
			{
				rootview_Store store = Store(world);
				store.Initialize();
				// Store creates every Checker inactive; turning on the Coin one before pressing
				// Deco puts the filter in place when the tab is built, leaving one of the two deco
				// sets.
				ObjectFinder.Seek(store.gameObject, "view_DecoOption", "Coin", "Checker").SetActive(true);
				Press(store, "view_toggle_Deco");
				Assert.Equal(new[] { "Spring set" }, Names(store, "view_Deco"));
			}
		}

		[Fact]
		public void UnlockingATileSetSendsTheRequestAndShowsItUnlockedWithTheAnswersBalance()
		{
			using (var world = new GameWorld())
			{
				rootview_Store store = Store(world);
				// The HUD must exist so the purse refresh has a coin label to write to.
				Hud();
				PriceOnConfirmBox();
				// Set after Store, because Store calls Fresh, which puts coin back to 1000.
				UserInfoManager.m_Coin = 500;
				store.Initialize();
				Press(store, "view_toggle_Tile");
				// Number 2 maps to cell_0/view_Section_2 (see Section).
				GameObject stone = Section(store, "view_Tile", 2);
				// Before the unlock, the locker covers the set.
				Assert.True(ObjectFinder.Seek(stone, "view_Locker").activeSelf);
				// The handler gets the request and the response object paired with it, fills in
				// the answer and returns it.
				world.Server.On<TileUnlockRequest>((request, paired) =>
				{
					var answer = (TileUnlockResponse)paired;
					answer.ChangedCurrency = new UserCost(CostTypes.COIN, 400);
					answer.UnlockedTileSetId = request.TileSetId;
					return answer;
				});

				store.onclick_UnLock(stone);
				// The confirm box shows the price before anything is sent.
				Assert.Equal("100", FactoryTests.Label(world.ConfirmBox.gameObject, "lbl_Background_Resource", "lbl_Normal"));
				world.ConfirmBox.Confirm();
				// Waits until the answer has added tile set 2 to the unlocked list.
				GameWorld.Step(() => InventoryManager.m_listUnlock_TileSet.Contains(2));

				// Exactly one unlock request went out, carrying the set id 2.
				Assert.Equal(2, world.Server.Received.OfType<TileUnlockRequest>().Single().TileSetId);
				Assert.False(ObjectFinder.Seek(stone, "view_Locker").activeSelf);
				Assert.True(ObjectFinder.Seek(stone, "btn_Purchase").activeSelf);
				Assert.Equal("400", FactoryTests.Label(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value"));
			}
		}

		[Fact]
		public void SellingADecoFromTheInventoryRemovesItAndSetsTheCoinFromTheAnswer()
		{
			using (var world = new GameWorld())
			{
				Fresh();
				Hud();
				new GameObject("AudioManager").AddComponent<AudioManager>();
				// Three of deco 2 in storage slot 7; selling two leaves 1, as asserted below.
				InventoryManager.AddItem(ItemCategory.DECO, 2, 3, 7);
				RegisterSeller();
				world.Server.On<DecoSellFromInventoryRequest>((request, paired) =>
				{
					var answer = (DecoSellFromInventoryResponse)paired;
					answer.ChangedCurrency = new UserCost(CostTypes.COIN, 1120);
					return answer;
				});
				bool sold = false;

				// The callback's first argument reports success, which ends the Step wait below.
				PopupManager.showpopup_Seller(PopupManager.SellerType.DECO, 2, (arg_Result, arg_UID, arg_Count, arg_Price) => sold = arg_Result);
				GameObject seller = ObjectFinder.Seek(world.UI, "popup_Seller");
				Assert.Equal("Bench", FactoryTests.Label(seller, "lbl_ItemName"));
				slider_Normal slider = ObjectFinder.Seek(seller, "slider_Counter").GetComponent<slider_Normal>();
				// Each Add raises the count by one, so two presses sell 2, at 40 each for the
				// label 80.
				slider.onclick_Add();
				slider.onclick_Add();
				Assert.Equal("80", FactoryTests.Label(seller, "btn_Sell", "lbl_Normal"));
				seller.GetComponent<popup_Seller>().onclick_Sell();
				GameWorld.Step(() => sold);

				UserItem sent = world.Server.Received.OfType<DecoSellFromInventoryRequest>().Single().SellDecoItem;
				// The request carries the item id, the chosen count and the slot the item came
				// from.
				Assert.Equal((2, 2, 7), (sent.Id, sent.Count, sent.StorageSlotKey));
				Assert.Equal(1, InventoryManager.GetMaxCount(ItemCategory.DECO, 2));
				// The coin is taken from the answer's ChangedCurrency, not from the earlier 1000
				// plus the price.
				Assert.Equal(1120, UserInfoManager.prop_Coin);
				// The HUD label is formatted with a thousands separator.
				Assert.Equal("1,120", FactoryTests.Label(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value"));
			}
		}

		[Fact]
		public void SellingTilesFromTheInventoryRemovesThemAndSetsTheCoinFromTheAnswer()
		{
			using (var world = new GameWorld())
			{
				Fresh();
				Hud();
				new GameObject("AudioManager").AddComponent<AudioManager>();
				// Five of tile 2 in slot 9; three are sold below, leaving 2.
				InventoryManager.AddItem(ItemCategory.TILE, 2, 5, 9);
				RegisterSeller();
				world.Server.On<TileSellFromInventoryRequest>((request, paired) =>
				{
					var answer = (TileSellFromInventoryResponse)paired;
					answer.ChangedCurrency = new UserCost(CostTypes.COIN, 1012);
					return answer;
				});
				bool sold = false;

				PopupManager.showpopup_Seller(PopupManager.SellerType.TILE, 2, (arg_Result, arg_UID, arg_Count, arg_Price) => sold = arg_Result);
				GameObject seller = ObjectFinder.Seek(world.UI, "popup_Seller");
				Assert.Equal("Flower grass tile", FactoryTests.Label(seller, "lbl_ItemName"));
				slider_Normal slider = ObjectFinder.Seek(seller, "slider_Counter").GetComponent<slider_Normal>();
				// Three presses give a count of 3, at 4 each for the label 12.
				for (int i = 0; i < 3; i++)
					slider.onclick_Add();
				Assert.Equal("12", FactoryTests.Label(seller, "btn_Sell", "lbl_Normal"));
				seller.GetComponent<popup_Seller>().onclick_Sell();
				GameWorld.Step(() => sold);

				UserItem sent = world.Server.Received.OfType<TileSellFromInventoryRequest>().Single().SellTileItem;
				Assert.Equal((2, 3, 9), (sent.Id, sent.Count, sent.StorageSlotKey));
				Assert.Equal(2, InventoryManager.GetMaxCount(ItemCategory.TILE, 2));
				Assert.Equal(1012, UserInfoManager.prop_Coin);
				Assert.Equal("1,012", FactoryTests.Label(world.UI, "rootview_UserInfo", "[group_coin]", "lbl_value"));
			}
		}

		[Fact]
		public void BuyingFromAThemeWithTooLittleCashIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				rootview_Store store = Store(world);
				// Set after Store, since Fresh sets cash to 100.
				UserInfoManager.m_Cash = 10;
				// Factory 2 is added to the unlocked list before Initialize reads the inventory.
				InventoryManager.m_listUnlock_Factories.Add(2);
				store.Initialize();
				// Opens the theme popup for the first theme section, cell_0/view_Section_1.
				store.onclick_Show(Section(store, "view_Theme", 1));
				// The popup has six cells with one section each; the test scans them for the
				// active factory section named Toy factory.
				GameObject toy = Enumerable.Range(0, 6)
					.Select(i => ObjectFinder.Seek(store.m_view_ThemePopup.m_go_Contents, "cell_" + i, "view_Factory", "view_Section_1"))
					.First(s => s.activeInHierarchy && FactoryTests.Label(s, "lbl_SetName") == "Toy factory");

				store.m_view_ThemePopup.onclick_Purchase(toy);
				GameObject selector = ObjectFinder.Seek(store.gameObject, "view_ItemSelector");
				Assert.Equal("Toy factory", FactoryTests.Label(selector, "view_Factory", "view_Title", "lbl_Name"));
				// The buy goes through the selector's building node, which Store tags with
				// Category.FACTORY.
				selector.GetComponent<view_itemSelector_Store>().onclick_Purchase(ObjectFinder.Seek(selector, "view_Factory", "view_Building"));

				// With 10 cash the confirm box shows message 38 instead of a price; cancelling
				// leaves the store open and no request sent.
				Assert.Equal(TextConvertor.Load(38), FactoryTests.Label(world.ConfirmBox.gameObject, "lbl_Normal"));
				world.ConfirmBox.Cancel();
				Assert.True(store.gameObject.activeSelf);
				Assert.Empty(world.Server.Received);
			}
		}

		// ---- the scene's part: the objects the scripts seek

		/// the store under "UI", built as its prefab is
		static rootview_Store Store(GameWorld arg_World)
		{
			// Fresh runs first, so the sprite pool exists before any store script is added.
			Fresh();
			GameObject root = new GameObject("rootview_Store");
			// The root stays inactive while it is built, so Unity does not call Awake on added
			// components until the whole tree exists.
			root.SetActive(false);
			root.transform.SetParent(arg_World.UI.transform, false);

			GameObject container = Make(root, "Root/view_SlotBase/view_SlotContainer", typeof(UIScrollView), typeof(UIPanel));
			Make(root, "Root/view_SlotBase", typeof(scrview_Infinite)).GetComponent<scrview_Infinite>().m_ScrollView = container.GetComponent<UIScrollView>();
			// Two cells with two sections per subview give the four sections that Names and
			// Section walk.
			Cells(Make(container, "view_Contents", typeof(UIWrapContent)), 2, 2);
			foreach (string popup in new[] { "view_SetPopup", "view_ThemePopup" })
			{
				GameObject view = Make(root, "Root/" + popup);
				Make(view, "view_Background/frame_Title/frame_Title_Label", typeof(UILabel));
				Make(view, "view_Background/view_Desc/lbl_Desc");
				// Popups get six cells of one section each, matching the scan in the theme
				// purchase test.
				Cells(Make(view, "view_SlotContainer/view_Contents", typeof(UIWrapContent)), 6, 1);
				// The path already exists, so this call only adds the scroll view and panel.
				Make(view, "view_SlotContainer", typeof(UIScrollView), typeof(UIPanel));
				view.AddComponent<view_SetPopup>();
			}
			GameObject selector = Make(root, "Root/view_ItemSelector");
			foreach (string part in new[] { "view_House", "view_Deco", "view_Tile" })
				Make(selector, part);
			foreach (string part in new[] { "view_Title/lbl_Name", "lbl_Description", "btn_Purchase", "view_Building/img_Object", "view_Building/view_Locker/lbl_Normal" })
				Make(selector, "view_Factory/" + part);
			for (int i = 0; i < 8; i++)
				Make(selector, string.Format("view_Factory/view_Product/p{0}/img_Resource", i));
			// Only the factory part of the selector gets a tagged building node.
			Make(selector, "view_Factory/view_Building", typeof(tag_Item)).GetComponent<tag_Item>().m_Category = Category.FACTORY;
			selector.AddComponent<view_itemSelector_Store>();
			foreach (string option in new[] { "Coin", "Star", "Eco_1", "Eco_2", "Eco_3", "Eco_4" })
				Make(root, "Root/view_DecoOption/" + option + "/Checker").SetActive(false);
			foreach (string tab in new[] { "House", "Factory", "Deco", "Tile", "Theme" })
			{
				GameObject toggle = Make(root, "Root/view_Tabs/view_toggle_" + tab + "/toggle_Normal", typeof(UIToggle));
				Make(toggle, "lbl_Title");
				Make(toggle, "img_Background");
				Make(root, "Root/view_Tabs/view_toggle_" + tab + "/New");
			}

			// rootview_Store is added last and the root activated, so its startup finds every
			// child.
			rootview_Store store = root.AddComponent<rootview_Store>();
			root.SetActive(true);
			// Called after activation; this keeps the order of the store's own start.
			NewManager.Initilize();
			return store;
		}

		/// the sprite pool of Undisposables (its child in the scene), the static inventory and purse of the player fresh
		static void Fresh()
		{
			// The pool is static and survives across tests, so it is made only once;
			// GameObject.Find needs an active object named Undisposables.
			if (Undisposables.m_ResourcePool == null)
				Undisposables.m_ResourcePool = Make(GameObject.Find("Undisposables"), "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			// Clears the static inventory before every store or sell test.
			InventoryManager.Initialize();
			UserInfoManager.m_Cash = 100;
			UserInfoManager.m_Coin = 1000;
		}

		// arg_Count cells, each with a subview a tab with arg_Sections sections
		static void Cells(GameObject arg_Contents, int arg_Count, int arg_Sections)
		{
			// arg_Count cells, each with all five subviews, holding arg_Sections sections numbered
			// from 1.
			for (int i = 0; i < arg_Count; i++)
			{
				GameObject cell = Make(arg_Contents, "cell_" + i);
				foreach (string subview in Subviews)
				{
					for (int s = 1; s <= arg_Sections; s++)
					{
						GameObject section = Make(cell, string.Format("{0}/view_Section_{1}", subview, s), typeof(tag_Item), typeof(view_Section));
						foreach (string part in SectionParts)
							Make(section, part);
						// Four eco slots, in both the normal and the [group_single] layout.
						for (int e = 0; e < 4; e++)
						{
							Make(section, string.Format("view_Eco/eco_{0}/img_icon", e));
							Make(section, string.Format("view_Eco/eco_{0}/lbl_value", e));
							Make(section, string.Format("[group_single]/view_Eco/eco_{0}/img_icon", e));
							Make(section, string.Format("[group_single]/view_Eco/eco_{0}/lbl_value", e));
						}
						// Deco and theme sections get their own unit scripts in addition to
						// view_Section.
						if (subview == "view_Deco")
							section.AddComponent<view_Store_DecoSetUnit>();
						if (subview == "view_Theme")
							section.AddComponent<view_Store_ThemeUnit>();
					}
				}
				// cell_Store is added only once its subtree is complete.
				cell.AddComponent<cell_Store>();
			}
		}

		/// the HUD whose coin and star labels the purse refreshes (rootview_UserInfo, rootview_Cashshop)
		internal static void Hud()
		{
			GameObject ui = GameObject.Find("UI");
			GameObject tools = Make(new GameObject("System"), "Tools");
			// Tools is inactive, so the scheduler and purchaser scripts added under it do not
			// wake.
			tools.SetActive(false);
			Make(tools, "SceneScheduler", typeof(sschd_City));
			Make(tools, "Purchaser", typeof(Purchaser));
			Make(GameObject.Find("Undisposables"), "MakeCity_Friend", typeof(MakeCity_Friend));
			Make(new GameObject("Objects"), "Characters/FriendCharacter/aniclip_Front", typeof(Spine.Unity.SkeletonAnimation));

			GameObject info = Make(ui, "rootview_UserInfo");
			foreach (string part in new[] { "[group_user_info]/lbl_name", "[group_user_info]/lbl_town", "[group_user_info]/lbl_level_value", "[group_inven]/lbl_value", "[group_star]/lbl_value", "[group_coin]/lbl_value" })
				Make(info, part);
			Make(info, "[group_user_info]/[pb_exp]", typeof(UIProgressBar));
			Make(info, "[group_inven]/[pb]", typeof(UIProgressBar));
			Make(info, "[group_user_info]", typeof(view_UserProfile));

			GameObject shop = Make(ui, "rootview_Cashshop");
			foreach (string part in new[] { "Root/lbl_DescBlack", "Root/view_CashShop", "Root/view_Event/view_empty", "Root/view_Event/view_SlotContainer", "Root/[btn_group]/Btn_StarFree", "Root/[btn_group]/Btn_PointStar", "Money/[group_star]/lbl_value", "Money/[group_coin]/lbl_value" })
				Make(shop, part);
			for (int i = 0; i < 4; i++)
				Make(shop, string.Format("Root/view_Tabs/tab_{0}/img_Foreground", i), typeof(UIButton));
			shop.AddComponent<rootview_Cashshop>();
			// init runs last, after the cash shop exists.
			info.AddComponent<rootview_UserInfo>().init();
		}

		/// the price the confirm box prefab shows when there is one to pay: currency icon and amount
		static void PriceOnConfirmBox()
		{
			// Edits the object Resources.Load returns, so each confirm box made from it later
			// carries the price nodes.
			GameObject price = Make(Resources.Load("Prefabs/MessageBoxes/mbox_Window_Confirm") as GameObject, "view_mbox/lbl_Background_Resource");
			Make(price, "icon_Normal");
			Make(price, "lbl_Normal");
			Make(price, "spr_Background", typeof(UISprite));
			// An empty path resolves to the root itself, so lbl_Background goes onto
			// lbl_Background_Resource after its children exist.
			Make(price, "", typeof(lbl_Background));
		}

		/// the sell popup prefab: title, item name, count slider, the deco and tile pictures, the sell button with the price
		static void RegisterSeller()
		{
			GameObject seller = new GameObject("popup_Seller");
			foreach (string part in new[] { "view_Main/lbl_Title", "view_Main/lbl_ItemName", "view_Main/btn_Sell/lbl_Normal", "view_Main/view_Customized/view_Deco/img_Grass", "view_Main/view_Customized/view_Tile/img_Grass", "view_Main/slider_Counter/slider_ThumbText/Thumb/lbl_Count" })
				Make(seller, part);
			Make(seller, "view_Main/slider_Counter/slider_ThumbText", typeof(UISlider), typeof(slider_ThumbText));
			Make(seller, "view_Main/slider_Counter", typeof(slider_Normal));
			seller.AddComponent<popup_Seller>();
			// Registered under the path showpopup_Seller loads, which is why it must run before
			// the popup is shown.
			Resources.Register("Prefabs/Popups/popup_Seller", seller);
		}

		/// the path under arg_Root, made where missing; a new node gets the widget its name says
		/// (lbl_: label, img_/icon_/frame_: sprite, btn_: button with label and icon), the last one arg_Components
		static GameObject Make(GameObject arg_Root, string arg_Path, params Type[] arg_Components)
		{
			GameObject node = arg_Root;
			// RemoveEmptyEntries means an empty path, or stray slashes, leave node at arg_Root.
			foreach (string name in arg_Path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				// Looks only among direct children; nodes that already exist are reused and get no
				// new widgets.
				Transform found = node.transform.Find(name);
				if (found == null)
				{
					GameObject child = new GameObject(name);
					child.transform.SetParent(node.transform, false);
					if (name.StartsWith("lbl_"))
						child.AddComponent<UILabel>();
					else if (name.StartsWith("img_") || name.StartsWith("icon_") || name.StartsWith("frame_"))
						child.AddComponent<UISprite>();
					// frame_ nodes get a button as well as the sprite added just above.
					if (name.StartsWith("frame_"))
						child.AddComponent<UIButton>();
					// btn_ children get lbl_Normal and icon_Normal through recursive calls before
					// btn_TextIcon, so that component finds them.
					if (name.StartsWith("btn_"))
					{
						Make(child, "lbl_Normal");
						Make(child, "icon_Normal");
						child.AddComponent<btn_TextIcon>();
					}
					found = child.transform;
				}
				node = found.gameObject;
			}
			// Components go only on the last node and only if absent, so calling twice never
			// duplicates them.
			foreach (Type type in arg_Components)
				if (node.GetComponent(type) == null)
					node.AddComponent(type);
			return node;
		}

		static void Press(rootview_Store arg_Store, string arg_Tab)
		{
			GameObject toggle = ObjectFinder.Seek(arg_Store.gameObject, "view_Tabs", arg_Tab, "toggle_Normal");
			// The toggle is switched on before onclick_ChangeTab, as a real click would do.
			toggle.GetComponent<UIToggle>().value = true;
			arg_Store.onclick_ChangeTab(toggle);
		}

		static GameObject Section(rootview_Store arg_Store, string arg_Subview, int arg_Number)
		{
			// Sections are numbered two per cell: 1 maps to cell_0/view_Section_1, 2 to
			// cell_0/view_Section_2, and 3 to cell_1/view_Section_1.
			return ObjectFinder.Seek(arg_Store.m_go_Contents, "cell_" + ((arg_Number - 1) / 2), arg_Subview, "view_Section_" + ((arg_Number - 1) % 2 + 1));
		}

		/// the set names the shown sections of a tab read, in order
		static string[] Names(rootview_Store arg_Store, string arg_Subview)
		{
			// Four is the two cells times two sections that Store builds.
			return Enumerable.Range(1, 4).Select(n => Section(arg_Store, arg_Subview, n))
				.Where(s => s.activeInHierarchy).Select(s => FactoryTests.Label(s, "lbl_SetName")).ToArray();
		}

	}
}
