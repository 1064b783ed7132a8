/*
 * Builds small scene trees by path for the option screen, the user card, the resource bag, the
 * plant book and the costume shop, drives their click handlers inside a GameWorld, and checks the
 * managers, the labels and the requests world.Server received. Handlers registered with
 * world.Server.On get each request with its paired response object, fill it and return it as the
 * answer. GameWorld.Step is called with a condition and is followed by asserts that rely on the
 * awaited answer having arrived. Prefab builders register their tree with Resources, so the screen
 * that opens the prefab finds the test's tree. Static managers such as UserInfoManager,
 * InventoryManager and GameSettings are set directly before each screen is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	/// <summary>
	/// xUnit runs the classes of one collection one after another, never in parallel, which matters
	/// because these tests write static managers.
	/// </summary>
	[Collection("Engine")]
	public class ProfileTests
	{
		/// <summary>
		/// the five child paths built under each option toggle; a part that starts or ends with
		/// "Label" gets a UILabel, every other part a UISprite.
		/// </summary>
		const string TOGGLE = "sprite_bg;btn_chkbox/on;btn_chkbox/Label;Label_status;Label_title";

		/// the option screen (prefab Prefabs/RootViews/rootview_Option) over the town's tools and audio manager
		static rootview_Option OptionScreen()
		{
			// adds a MakeCity_Friend object under Undisposables.
			Scene.Make(GameObject.Find("Undisposables"), "MakeCity_Friend", typeof(MakeCity_Friend));
			// the town boot keeps the accounts the login answer lists
			Scene.Root("Tools/Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>().m_OptionBenderTypes = new List<VELROVIK.BenderTypes>();
			// the screen's children hang under a child named Root of UI/rootview_Option.
			GameObject root = Scene.Make(Scene.Root("UI/rootview_Option"), "Root");
			Scene.Make(root, "[view_staff]");
			// three toggles, bgm, sfx and push, each with the five TOGGLE parts.
			foreach (string toggle in new[] { "[bgm]", "[sfx]", "[push]" })
				foreach (string part in TOGGLE.Split(';'))
					Scene.Make(root, "[group_normal]/[option]/" + toggle + "/" + part, part.EndsWith("Label") || part.StartsWith("Label") ? typeof(UILabel) : typeof(UISprite));
			Scene.Make(root, "[group_normal]/[option]/[account]");
			Scene.Labels(root, "[group_gameinfo]/[ver_client]/Label_value;[group_gameinfo]/[ver_contents]/Label_value;[group_gameinfo]/Label_user_id_value");
			Scene.Make(root, "[group_gameinfo]/[group_btn]/btn_leaderboard");
			// two tabs, each with a 2D collider, a foreground, an icon sprite and a title label.
			for (int i = 0; i < 2; i++)
			{
				GameObject tab = Scene.Make(root, "[view_Tabs]/tab" + i, typeof(BoxCollider2D));
				Scene.Make(tab, "img_Foreground");
				Scene.Make(tab, "img_Icon", typeof(UISprite));
				Scene.Make(tab, "lbl_Title", typeof(UILabel));
			}
			// the component goes on the parent of Root, the rootview_Option object, only after its
			// whole tree exists.
			return root.transform.parent.gameObject.AddComponent<rootview_Option>();
		}

		/// the BGM source of the audio manager, playing the theme the town loaded
		static AudioSource Bgm()
		{
			// the audio source is created under Undisposables with a clip already set before the
			// manager is added.
			GameObject audio = Scene.Make(GameObject.Find("Undisposables"), "AudioManager", typeof(AudioSource));
			audio.GetComponent<AudioSource>().clip = new AudioClip { name = "Morning" };
			AudioManager manager = audio.AddComponent<AudioManager>();
			// Audio_Init runs after the clip is in place; the test then expects this source to be
			// playing.
			manager.Audio_Init();
			return audio.GetComponent<AudioSource>();
		}

		[Fact]
		public void TurningBgmOffIsSavedMutesTheAudioManagerAndStaysOffAfterARestart()
		{
			// the data path outlives the first world, so the second world can read what the first
			// one saved.
			string data;
			using (var world = new GameWorld())
			{
				data = PlayerLoopStandIn.PersistentDataPath;
				AudioSource bgm = Bgm();
				rootview_Option option = OptionScreen();
				option.Show();
				// showing the screen leaves the BGM playing, so the toggle starts from on.
				Assert.True(bgm.isPlaying);

				// the click goes to the [bgm] toggle object found under the screen.
				option.OnClick_Toggle(ObjectFinder.Seek(option.gameObject, "[bgm]"));
				Assert.False(bgm.isPlaying);
				Assert.False(GameSettings.sound_BGM);
				// the choice is stored under key "bgm" of the "AudioManage" data as the text of
				// the bool.
				Assert.Equal("False", new LocalDataHandler("AudioManage").Read("bgm"));
			}
			using (var world = new GameWorld())
			{
				// the second world reuses the first world's data folder.
				PlayerLoopStandIn.PersistentDataPath = data;
				// set to true first, so the false checked below can only come from the saved
				// setting.
				GameSettings.sound_BGM = true;
				Bgm();
				rootview_Option option = OptionScreen();
				option.Show();
				Assert.False(GameSettings.sound_BGM);
				// the toggle's "on" sprite shows the off image after the restart.
				Assert.Equal("toggle_00_off", ObjectFinder.Seek(option.gameObject, "[bgm]", "on").GetComponent<UISprite>().spriteName);
			}
		}

		/// my card (prefab Prefabs/RootViews/rootview_UserWindow) with its six inner popups
		static rootview_UserWindow UserWindow()
		{
			// both settings and user data are reset before the card reads them.
			GameSettings.Initialize();
			UserInfoManager.Initialize();
			// the town boot fills my look from the user data answer
			UserInfoManager.m_CharacterIdentity = new CharacterIdentity { m_Personality = 1 };
			Scene.Root("VirtualUI/vui_UserWindow/Character", typeof(Spine.Unity.SkeletonAnimation));
			GameObject root = Scene.Root("UI/rootview_UserWindow");
			GameObject card = Scene.Make(root, "Root/[view_idCard]");
			Scene.Labels(card, "[group_visit_count]/lbl_value;[window_header]/lbl_title;[group_basic_info]/[level]/lbl_value;[group_basic_info]/lbl_name;[group_basic_info]/lbl_exp;"
				+ "[group_basic_info]/lbl_title;[group_detail_info]/[info_town]/[value]/Label;[group_detail_info]/[info_gender]/[value]/Label;"
				+ "[group_detail_info]/[info_personality]/[value]/Label;[group_detail_info]/[info_introduce]/lbl_value");
			// five edit buttons: basic info, town, gender, personality and introduction.
			foreach (string edit in new[] { "[group_basic_info]", "[group_detail_info]/[info_town]/[value]", "[group_detail_info]/[info_gender]/[value]", "[group_detail_info]/[info_personality]/[value]", "[group_detail_info]/[info_introduce]" })
				Scene.Make(card, edit + "/[btn_edit]", typeof(UIButton));
			// six popups by index: 0 nick, 1 town, 2 gender, 3 personality, 4 introduce, 5 desc;
			// the conditions below pick their parts by index.
			string[] popups = { "[pop_nick]", "[pop_town]", "[pop_gender]", "[pop_personality]", "[pop_introduce]", "[pop_desc]" };
			for (int i = 0; i < popups.Length; i++)
			{
				GameObject popup = Scene.Make(root, "Root/[view_popup]/" + popups[i]);
				// nick, town, gender and personality get a confirm button label.
				if (i < 4)
					Scene.Labels(popup, "[btn_confirm]/lbl_value");
				// gender and personality are lists of two items, each with a check icon and a
				// background.
				if (i == 2 || i == 3)
					foreach (string item in new[] { "list_00", "list_01" })
					{
						Scene.Make(popup, "[group_list]/" + item + "/icon_check");
						Scene.Make(popup, "[group_list]/" + item + "/bg");
					}
				// nick, town and introduce have a text input with a status icon and a term label.
				if (i < 2 || i == 4)
				{
					Scene.Make(popup, "[group_input]/icon_status");
					Scene.Labels(popup, "[group_input]/[group_term]/lbl_value");
					Scene.Make(popup, "[group_input]", typeof(UIInput));
				}
				if (i == 5)
					Scene.Labels(popup, "[desc_group]/lbl_title;[desc_group]/lbl_desc");
				// every popup starts hidden, as the card expects before any is opened.
				popup.SetActive(false);
			}
			rootview_UserWindow window = root.AddComponent<rootview_UserWindow>();
			// the card is filled and opened before the tests call the popup handlers.
			window.OpenMyInfoCard();
			return window;
		}

		static UIInput NickInput(rootview_UserWindow arg_Window)
		{
			// the nickname input is the UIInput on [group_input] of the nick popup.
			return ObjectFinder.Seek(arg_Window.gameObject, "[pop_nick]", "[group_input]").GetComponent<UIInput>();
		}

		[Fact]
		public void ChangingTheNicknameSendsItWithMyStarsAndShowsTheNewName()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.m_NickName = "Oldname";
				UserInfoManager.prop_Cash = 100;
				// the answer echoes the new name and charges the configured cost; with a cost of
				// 10 the wallet goes 100 to 90, as asserted below.
				world.Server.On<ChangeUserNameRequest>((request, paired) =>
				{
					var answer = (ChangeUserNameResponse)paired;
					answer.ChangedUserName = request.AfterUserName;
					answer.CurrentCash = request.CurrentCash - int.Parse(GameSettings.change_user_name_with_cash);
					return answer;
				});
				rootview_UserWindow window = UserWindow();
				window.OpenUserName();
				// the confirm button shows the change price straight from GameSettings.
				Assert.Equal(GameSettings.change_user_name_with_cash, Scene.Text(window.gameObject, "[pop_nick]", "[btn_confirm]", "lbl_value"));

				// OnChangeNick checks the typed value; OnClick_Nick then sends it.
				NickInput(window).value = "Newname";
				window.OnChangeNick();
				window.OnClick_Nick();
				// waits for the answer to reach the card's name label.
				GameWorld.Step(() => Scene.Text(window.gameObject, "[group_basic_info]", "lbl_name") == "Newname");
				ChangeUserNameRequest sent = world.Server.Received.OfType<ChangeUserNameRequest>().Single();
				Assert.Equal("Oldname", sent.BeforeUserName);
				// the request carries the wallet before the charge, not after.
				Assert.Equal(100, sent.CurrentCash);
				Assert.Equal(90, UserInfoManager.prop_Cash);
				// the HUD's user info shows the new name too, not only the card.
				Assert.Equal("Newname", Scene.Text(GameObject.Find("rootview_UserInfo"), "[group_user_info]", "lbl_name"));
			}
		}

		[Fact]
		public void ConfirmingMyOwnPersonalityAgainSendsNoPaidChange()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				rootview_UserWindow window = UserWindow();
				// opening the popup and confirming at once keeps the personality already set, 1.
				window.OpenPersonality();
				window.OnClick_Personality();
				// the requests go out in order: the introduction after any change
				window.OnClick_Introduce();
				// the introduction request going out shows the queue has passed the point where a
				// personality change would have been sent.
				GameWorld.Step(() => world.Server.Received.OfType<ChangeSelfIntroductionRequest>().Any());
				Assert.Empty(world.Server.Received.OfType<ChangePersonalityRequest>());
			}
		}

		[Fact]
		public void AnInvalidNicknameIsRefusedByTheValidatorBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.m_NickName = "Oldname";
				rootview_UserWindow window = UserWindow();
				window.OpenUserName();
				// one name per rule the validator refuses; each one must light the status icon
				// before its click.
				foreach (string name in new[] { "a", "two words", "waytoolongname", "bad!" })
				{
					NickInput(window).value = name;
					window.OnChangeNick();
					Assert.True(ObjectFinder.Seek(window.gameObject, "[pop_nick]", "icon_status").activeSelf);
					window.OnClick_Nick();
				}
				// waits for a visit count request, so requests already queued have been handled
				// before checking that no name change went out.
				GameWorld.Step(() => world.Server.Received.OfType<UserVisitCountRequest>().Any());
				Assert.Empty(world.Server.Received.OfType<ChangeUserNameRequest>());
			}
		}
			/// the resource bag (prefab Prefabs/RootViews/rootview_Bag) with one row of one cell, the sale state and desk, the sale
		/// and expansion popups; the bag holds 4 lemonades of 20 places
		static rootview_Bag ResourceBag()
		{
			// the prefab is built on a free-standing object, then registered so the HUD's bag
			// button opens a copy under UI.
			GameObject bag = new GameObject("rootview_Bag");
			GameObject main = Scene.Make(bag, "Root/view_Main");
			Scene.Make(main, "Empty");
			Scene.Make(main, "view_ScrollView/scrview_Items", typeof(UIScrollView));
			// the cell is created as "cell"; the tests later look it up as "1", the id of the
			// resource added below.
			GameObject cell = Scene.Make(main, "view_ScrollView/scrview_Items/wrapcontent/row0/cell", typeof(view_ResourceBagUnit));
			Scene.Make(cell, "spr_Resource", typeof(UISprite));
			Scene.Labels(cell, "lbl_Normal_Number");
			Scene.Make(main, "view_ScrollView/scrview_Items/wrapcontent", typeof(UIWrapContent));
			Scene.Make(main, "Left_Capacity/btn_Expand");
			// the capacity bar's count label shows "items / places".
			Scene.Labels(Scene.Make(main, "Left_Capacity", typeof(UIProgressBar)), "lbl_Count");
			GameObject state = Scene.Make(bag, "Root/view_SaleState/[group_state]");
			Scene.Labels(state, "lbl_value;lbl_time;btn_Sale/lbl_Price");
			Scene.Make(state, "spr_Resource", typeof(UISprite));
			Scene.Make(state, "btn_Sale/img_Icon", typeof(UISprite));
			Scene.Make(state, "[group_progress]", typeof(UIProgressBar));
			GameObject desk = Scene.Make(bag, "Root/view_SaleDesk/view_Resource");
			Scene.Labels(desk, "[window_header]/lbl_value;[window_header]/lbl_title;lbl_DescBlack;lbl_Time;lbl_Price;btn_Sale/lbl_Normal");
			Scene.Make(desk, "spr_Resource", typeof(UISprite));
			Scene.Make(desk, "Block");
			GameObject sell = Scene.Make(bag, "Root/view_PopUpSell");
			Scene.Labels(sell, "lbl_Title;lbl_Count;lbl_Price;lbl_Time");
			Scene.Make(sell, "spr_Resource", typeof(UISprite));
			sell.AddComponent<view_PopUpSell>();
			GameObject expand = Scene.Make(bag, "Root/view_ExpandBag");
			Scene.Labels(expand, "[group_added_point]/lbl_value;lbl_after;btn_Sale/lbl_Price");
			expand.AddComponent<view_ExpandBag>();
			bag.AddComponent<rootview_Bag>();
			// registered and then deactivated, so only the copy opened from the HUD is live.
			Resources.Register("Prefabs/RootViews/rootview_Bag", bag);
			bag.SetActive(false);

			InventoryManager.Initialize();
			// 20 places at expansion level 1; the expansion test pays for level 2.
			InventoryManager.m_Bag_MaxItemCount = 20;
			InventoryManager.m_bagExpansionCurrLevel = 1;
			// four units of resource 1, matching the "4" on the cell.
			InventoryManager.AddResource(1, 4, 31);
			UserInfoManager.prop_Coin = 1000;
			UserInfoManager.prop_Cash = 50;
			// the HUD's bag button creates the bag from the registered prefab; the copy is then
			// looked up under UI.
			Scene.Hud().onclick_ResourceBag();
			return GameObject.Find("UI").GetComponentInChildren<rootview_Bag>();
		}

		[Fact]
		public void AResourceSaleRegisteredAndCompletedAddsTheAnswersCoin()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				// the register answer leaves one unit in the bag, and its sale lasts one second
				// with the coin the request computed.
				world.Server.On<ResourceItemSellRegistRequest>((request, paired) =>
				{
					var answer = (ResourceItemSellRegistResponse)paired;
					answer.ChangedResourceItem = new VELROVIK.ShareDataFormat.UserItem(31, 1, 1);
					answer.SellResourceItem = new VELROVIK.ShareDataFormat.UserSellResourceItem { ResourceItemId = 1, ResourceItemCount = 3, LeftTime = TimeSpan.FromSeconds(1), RewardCoin = request.CalculateRewardCoin };
					return answer;
				});
				world.Server.On<ResourceItemSellCompleteRequest>((request, paired) =>
				{
					var answer = (ResourceItemSellCompleteResponse)paired;
					// completion pays 30 coin and sets the coin total to 1030, from the 1000 the
					// bag builder set.
					answer.AcquireCurrency = new VELROVIK.ShareDataFormat.UserCost(VELROVIK.CostTypes.COIN, 30);
					answer.ChangedCurrency = new VELROVIK.ShareDataFormat.UserCost(VELROVIK.CostTypes.COIN, 1030);
					return answer;
				});
				rootview_Bag bag = ResourceBag();
				Assert.Equal("4", Scene.Text(bag.gameObject, "1", "lbl_Normal_Number"));

				// selecting the cell named for resource 1, then opening the sell popup for it.
				bag.OnClick_Item(ObjectFinder.Seek(bag.gameObject, "1"));
				bag.OnClick_Sell();
				view_PopUpSell sell = bag.GetComponentInChildren<view_PopUpSell>();
				// one step down from all four units sells three.
				sell.OnClick_Sub();
				sell.OnClick_Sell();
				GameWorld.Step(() => bag.m_SaleState.activeSelf);
				ResourceItemSellRegistRequest sent = world.Server.Received.OfType<ResourceItemSellRegistRequest>().Single();
				Assert.Equal(3, sent.ResourceItem.Count);
				Assert.Equal(30, sent.CalculateRewardCoin);
				// the bag keeps 4 - 3 = 1 while the sale runs.
				Assert.Equal(1, InventoryManager.GetResourceAmount(1));

				// waits until the time label reads text 1517, past the one-second LeftTime of the
				// answer.
				GameWorld.Step(() => Scene.Text(bag.gameObject, "[group_state]", "lbl_time") == TextConvertor.Load(1517));
				// the price button shows the sale's reward coin.
				Assert.Equal("30", Scene.Text(bag.gameObject, "[group_state]", "btn_Sale", "lbl_Price"));
				bag.OnClick_SaleComplete();
				GameWorld.Step(() => !bag.m_SaleState.activeSelf);
				Assert.Equal(1030, UserInfoManager.prop_Coin);
				Assert.True(InventoryManager.m_SellResource.IsEmpty());
				// the normal completion is used; no request to complete with cash goes out.
				Assert.Empty(world.Server.Received.OfType<ResourceItemSellCompleteWithCashRequest>());
			}
		}

		[Fact]
		public void ExpandingTheBagPaysTheNextLevelsStarsAndShowsTheNewCapacity()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				world.Server.On<ResourceInventoryUpgradeRequest>((request, paired) =>
				{
					var answer = (ResourceInventoryUpgradeResponse)paired;
					// the answer raises the level by one, sets 28 places and takes 20 cash.
					answer.ResourceInventoryLevel = request.CurrentResourceInventoryLevel + 1;
					answer.MaxResourceItemCountCapacity = 28;
					answer.ChangedCurrency = new VELROVIK.ShareDataFormat.UserCost(VELROVIK.CostTypes.CASH, request.CurrentCash - 20);
					return answer;
				});
				rootview_Bag bag = ResourceBag();
				// 4 lemonades held of 20 places.
				Assert.Equal("4 / 20", Scene.Text(bag.gameObject, "Left_Capacity", "lbl_Count"));

				bag.OnClick_ExpandBagConfirm();
				view_ExpandBag expand = bag.GetComponentInChildren<view_ExpandBag>();
				// the popup shows the next capacity and price before any request, so they come
				// from the client's own level data.
				Assert.Equal("28", Scene.Text(expand.gameObject, "lbl_after"));
				Assert.Equal("20", Scene.Text(expand.gameObject, "btn_Sale", "lbl_Price"));
				expand.OnClick_ExpandBag();
				GameWorld.Step(() => !expand.gameObject.activeSelf);
				// the request carries the level before the upgrade, 1.
				Assert.Equal(1, world.Server.Received.OfType<ResourceInventoryUpgradeRequest>().Single().CurrentResourceInventoryLevel);
				Assert.Equal(2, InventoryManager.m_bagExpansionCurrLevel);
				// 50 cash minus the 20 of the upgrade leaves 30.
				Assert.Equal(30, UserInfoManager.prop_Cash);
				Assert.Equal("4 / 28", Scene.Text(bag.gameObject, "Left_Capacity", "lbl_Count"));
			}
		}
			/// the plant book (prefab Prefabs/RootViews/rootview_PlantBook): two tabs, the mandrake grid of one row of five cards, the
		/// illustration grid
		static void PlantBookPrefab()
		{
			// deactivated before children and components are added, as the other prefabs are.
			GameObject book = new GameObject("rootview_PlantBook");
			book.SetActive(false);
			GameObject root = Scene.Make(book, "Root");
			Scene.Labels(root, "[window_header]/lbl_title;[mand_count]/lbl_count;[illust_count]/lbl_count");
			Scene.Make(root, "[mand_count]", typeof(UIProgressBar));
			Scene.Make(root, "[illust_count]", typeof(UIProgressBar));
			foreach (string tab in new[] { "view_toggle_00", "view_toggle_01" })
			{
				GameObject toggle = Scene.Make(root, "[window_tab]/" + tab + "/toggle_Normal", typeof(UIButton));
				Scene.Make(toggle, "icon", typeof(UISprite));
				Scene.Labels(toggle, "lbl_title");
				Scene.Make(toggle, "state");
			}
			// the mandrake grid: a scroll view with one row of five cards.
			GameObject mandrakes = Scene.Make(root, "Container_Mandrake", typeof(UIScrollView), typeof(UIPanel));
			GameObject row = Scene.Make(mandrakes, "view_Scroll/wrap/row0");
			for (int i = 0; i < 5; i++)
			{
				GameObject card = Scene.Make(row, "card" + i, typeof(UIButton));
				Scene.Make(card, "img_Mand", typeof(UISprite));
				Scene.Make(card, "img_Icon", typeof(UISprite));
				Scene.Make(card, "img_Empty");
				Scene.Labels(card, "lbl_Nick");
				Scene.Make(card, "[group_class]/img_icon", typeof(UISprite));
				// five rank stars per card.
				for (int star = 0; star < 5; star++)
					Scene.Make(card, "[group_rank]/star" + star, typeof(UISprite));
			}
			Scene.Make(mandrakes, "view_Scroll/wrap", typeof(UIWrapContent));
			// the mandrake view is pointed at the wrap that holds the row.
			Scene.Make(mandrakes, "view_Scroll", typeof(view_Mandrake)).GetComponent<view_Mandrake>().m_wcontent_This = row.transform.parent.GetComponent<UIWrapContent>();
			GameObject illusts = Scene.Make(root, "Container_Illust", typeof(UIScrollView), typeof(UIPanel));
			Scene.Make(illusts, "view_Scroll/wrap", typeof(UIWrapContent));
			// the illustration view gets its wrap the same way, though it has no cards.
			Scene.Make(illusts, "view_Scroll", typeof(view_Illust)).GetComponent<view_Illust>().m_wcontent_This = ObjectFinder.Seek(illusts, "wrap").GetComponent<UIWrapContent>();
			book.AddComponent<rootview_PlantBook>();
			Resources.Register("Prefabs/RootViews/rootview_PlantBook", book);
		}

		[Fact]
		public void ThePlantBookShowsTheMandrakesOfMyHousesAsCollected()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				PlantBookPrefab();
				// the town's houses put their mandrakes in the collection as they load
				HouseInfo radish = new HouseInfo { HouseId = 2, Level = 1 };
				UserInfoManager.m_MandList.Add(radish);
				UserInfoManager.m_NewMandList.Add(radish);
				// the book button's badge on the menu bar, lit by the new icon set just below.
				GameObject badge = Scene.Root("UI/rootview_MenuBar/view_UserTown/[group_center]/[group_popup_menu]/[btn_book]/lbl_Badge");
				NewManager.Initilize();
				NewManager.SetNewIcon(NewManager.Type.PLANTBOOK, true);
				Scene.Root("UI/rootview_MenuBar", typeof(rootview_MenuBar)).GetComponent<rootview_MenuBar>().Open_PlantBook();
				GameObject book = ObjectFinder.Seek(world.UI, "rootview_PlantBook(Clone)");
				// opening the book clears the badge set for new plants.
				Assert.False(badge.activeSelf);
				Assert.True(ObjectFinder.Seek(book, "view_toggle_00", "state").activeSelf);
				Assert.True(ObjectFinder.Seek(book, "2", "img_Icon").activeSelf);

				// one mandrake collected of three in the book.
				Assert.Equal("1 / 3", Scene.Text(book, "[mand_count]", "lbl_count"));
				Assert.Equal("Radi", Scene.Text(book, "2", "lbl_Nick"));
				Assert.False(ObjectFinder.Seek(book, "2", "img_Empty").activeSelf);
				Assert.True(ObjectFinder.Seek(book, "2").GetComponent<UIButton>().enabled);
				// an uncollected mandrake shows text 1807 instead of a nickname, and its empty
				// image.
				Assert.Equal(TextConvertor.Load(1807), Scene.Text(book, "1", "lbl_Nick"));
				Assert.True(ObjectFinder.Seek(book, "1", "img_Empty").activeSelf);
				// with three mandrakes in the count, the fourth card of the five-card row stays
				// hidden.
				Assert.False(ObjectFinder.Seek(book, "row0").transform.GetChild(3).gameObject.activeSelf);
			}
		}
			/// a Spine character with its data, as the art bundle gives it
		static GameObject Character(GameObject arg_Root, string arg_Path)
		{
			// each character carries a skeleton animation and a loader, with a new empty data
			// asset.
			GameObject character = Scene.Make(arg_Root, arg_Path, typeof(Spine.Unity.SkeletonAnimation), typeof(CharacterLoader));
			character.GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
			return character;
		}

		/// the costume shop (rootview_Costume) with its part lists and slots, and the price box it opens (prefab
		/// Prefabs/MessageBoxes/mbox_CostumeSelector)
		static rootview_Costume CostumeShop()
		{
			// the character art bundle the price box loads its character from
			using (var zip = new System.IO.Compression.ZipArchive(System.IO.File.Create(System.IO.Path.Combine(Application.persistentDataPath, "_asset_mandrake_.unity3d")), System.IO.Compression.ZipArchiveMode.Create))
			using (var writer = new System.IO.StreamWriter(zip.CreateEntry("1_Stand_SkeletonData.asset").Open()))
				writer.Write("{\"$type\": \"Spine.Unity.SkeletonDataAsset\"}");
			// the price box prefab with its character, text, avatar image and coin and cash
			// choices.
			GameObject selector = new GameObject("mbox_CostumeSelector");
			Character(selector, "view_mbox/spine/spine_obj");
			Scene.Labels(selector, "view_mbox/lbl_Normal;view_mbox/view_cost/Coin/lbl;view_mbox/view_cost/Cash/lbl");
			// each cost type has an enabled and a disabled look.
			foreach (string path in new[] { "view_mbox/img_avata", "view_mbox/view_cost/Coin/enabled", "view_mbox/view_cost/Coin/disabled", "view_mbox/view_cost/Cash/enabled", "view_mbox/view_cost/Cash/disabled" })
				Scene.Make(selector, path);
			selector.AddComponent<mbox_CostumeSelector>();
			// registered, so buying opens a copy of this tree.
			Resources.Register("Prefabs/MessageBoxes/mbox_CostumeSelector", selector);

			// the shop is built inactive and shown at the end.
			GameObject shop = Scene.Root("UI/rootview_Costume");
			shop.SetActive(false);
			Character(shop, "Root/[preview]/spine/spine_obj");
			// six avatar parts, each with a list and a display slot that holds a character.
			foreach (string part in new[] { "hat", "hair", "face", "glasses", "dress", "weapon" })
			{
				Scene.Make(shop, "Root/[list_" + part + "]/[list]", typeof(UIWrapContent), typeof(UIScrollView));
				Scene.Make(shop, "Root/[list_" + part + "]/[list_empty]");
				Scene.Make(shop, "Root/[list_" + part + "]", typeof(view_CostumeList));
				GameObject slot = Scene.Make(shop, "Root/[slots]/[slot_" + part + "]");
				Character(slot, "spine/character");
				Scene.Make(slot, "img_empty");
				Scene.Make(slot, "img_icon_selected");
				Scene.Make(slot, "img_bg", typeof(UISprite), typeof(UIButton));
				slot.AddComponent<view_CostumeDisplaySlot>();
			}
			// the set list has no slot, only its own list view.
			Scene.Make(shop, "Root/[list_set]/[list]", typeof(UIWrapContent), typeof(UIScrollView));
			Scene.Make(shop, "Root/[list_set]/[list_empty]");
			Scene.Make(shop, "Root/[list_set]", typeof(view_CostumeSetList));
			rootview_Costume costume = shop.AddComponent<rootview_Costume>();
			InventoryManager.Initialize();
			// my look starts with hair 2, face 1 and dress 1 and no glasses.
			UserInfoManager.m_CharacterIdentity = new CharacterIdentity { m_SkinNum_Hair = 2, m_SkinNum_Face = 1, m_SkinNum_Dress = 1 };
			// the shop opens in store mode, where parts are bought.
			costume.Show(rootview_Costume.Mode.STORE);
			return costume;
		}

		[Fact]
		public void BuyingACostumeWithStarsAndWearingItChangesMyLook()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.prop_Cash = 100;
				// the buy answer returns the bought item as the changed costume list.
				world.Server.On<CostumeItemBuyRequest>((request, paired) =>
				{
					var answer = (CostumeItemBuyResponse)paired;
					answer.ChangedCostumeItemDataList = new List<VELROVIK.ShareDataFormat.CostumeItemData> { request.BuyCostumeItem };
					return answer;
				});
				// the avatar answer echoes the requested changes.
				world.Server.On<ChangeAvataRequestV2>((request, paired) =>
				{
					var answer = (ChangeAvataResponseV2)paired;
					answer.ChangedAvataList = request.ChangeAvataList;
					return answer;
				});
				rootview_Costume costume = CostumeShop();

				costume.OnClick_Buy(SpineHelper.AvatarPart.GLASSES, 2);
				mbox_CostumeSelector box = world.UI.GetComponentInChildren<mbox_CostumeSelector>();
				// the box names the item with text key [glasses_2].
				Assert.Equal("[glasses_2]", Scene.Text(box.gameObject, "lbl_Normal"));
				// the Cash choice is found by name under the box and picked before confirming.
				box.OnClick_CostType(ObjectFinder.Seek(box.gameObject, "Cash"));
				box.OnClick_Confirm();
				// waits for the bought glasses to reach the costume inventory.
				GameWorld.Step(() => InventoryManager.m_list_Costume[SpineHelper.AvatarPart.GLASSES].Contains(2));
				CostumeItemBuyRequest bought = world.Server.Received.OfType<CostumeItemBuyRequest>().Single();
				Assert.Equal(2, bought.BuyCostumeItem.OpenUid);
				Assert.Equal(20, bought.BuyCostumeItem.CostBuy.Cost);
				// 100 cash minus the price 20 leaves 80.
				Assert.Equal(80, UserInfoManager.prop_Cash);

				// selecting the bought glasses, then applying sends the look change.
				costume.OnClick_Select(SpineHelper.AvatarPart.GLASSES, 2, true);
				costume.OnClick_Apply();
				GameWorld.Step(() => UserInfoManager.m_CharacterIdentity.m_SkinNum_Glasses == 2);
				VELROVIK.ShareDataFormat.UserAvataChangeData worn = world.Server.Received.OfType<ChangeAvataRequestV2>().Single().ChangeAvataList.Single();
				// a bought costume is worn with the CHARGE get type.
				Assert.Equal(VELROVIK.CostumeItemGetRootTypes.CHARGE, worn.CostumeItemGetRootType);
				// after applying, the worn glasses become the shop's new starting look.
				Assert.Equal(2, costume.m_Dic_Info_Origin[SpineHelper.AvatarPart.GLASSES]);
			}
		}
	}
}
