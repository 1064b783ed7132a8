/*
 * Exercises town features through the GameWorld host: the mailbox and its new-gift badge, the
 * daily reward, the level-up unlock popup, a story dialogue, the startup notices and push token
 * registration. Helpers build window object trees with Scene.Make and Scene.Labels. Prefabs are
 * registered with Resources.Register under the path the game loads, so opening a window yields a
 * "(Clone)" that the tests then look up. Boot-time steps run through an Executor whose second
 * Execution only sets a flag, which shows whether the step under test let the chain go on. Server
 * handlers are registered before the action that sends the request, and GameWorld.Step pumps
 * frames until the expected state appears.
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
	/// <summary>
	/// Shares the "Engine" collection with the house tests, so they never run at the same time over
	/// the same statics, PlayerPrefs and named scene objects.
	/// </summary>
	[Collection("Engine")]
	public class MailTests
	{
		/// <summary>
		/// A ';'-separated list of label paths that Scene.Labels creates under each mail row.
		/// </summary>
		const string CELL = "view_Enabled/view_Message/lbl_Normal;view_Enabled/view_Message/view_Name/name_txt;view_Enabled/view_Item/lbl_Background/lbl_Normal;view_Enabled/view_Item/lbl_Time";

		/// the menu bar as the town scene has it (its mail and shop badges), Init run as the town boot runs it
		static rootview_MenuBar MenuBar()
		{
			GameObject bar = Scene.Root("UI/rootview_MenuBar");
			Scene.Make(bar, "view_UserTown", typeof(Animator));
			Scene.Make(bar, "view_UserTown/[group_center]/[btn_show_menu]");
			Scene.Make(bar, "view_UserTown/[group_left]/[btn_achieve]");
			// Both badges start hidden, so an active badge means the game turned it on.
			foreach (string badge in new[] { "[group_left]/[btn_mail]/lbl_Badge", "[group_right]/[btn_shop]/lbl_Badge" })
				Scene.Make(bar, "view_UserTown/" + badge).SetActive(false);
			// The windows the bar refers to are created as empty top-level objects under UI.
			foreach (string window in new[] { "rootview_MapEditor", "rootview_Store", "rootview_Inventory" })
				Scene.Root("UI/" + window);
			Scene.Make(bar, "view_FriendMenu/img_shadow", typeof(TweenPosition));
			Scene.Make(bar, "view_FriendMenu/[group_default]");
			Scene.Make(bar, "view_FriendMenu/[btn_friend_list]");
			Scene.Make(bar, "view_FriendMenu/[group_friend_list]", typeof(UIScrollView));
			Scene.Make(bar, "view_FriendMenu/[group_friend_list]/[group_list]", typeof(UIWrapContent));
			// The component is added only after the whole tree exists. Init is then called by
			// hand, as the town boot calls it.
			rootview_MenuBar menu = bar.AddComponent<rootview_MenuBar>();
			menu.Init();
			return menu;
		}

		static bool MailBadge()
		{
			// The active state of the mail badge label is what the tests read as "new mail".
			return ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar", "view_UserTown", "[group_left]", "[btn_mail]", "lbl_Badge").activeSelf;
		}

		/// the town with its menu bar, the mail looper started by the boot chain (the step after it has run), and the
		/// mailbox prefab; the server keeps arg_Gifts
		static rootview_MenuBar MailTown(GameWorld arg_World, List<SystemGift> arg_Gifts)
		{
			arg_World.Server.On<SystemGiftCheckRequest>((request, paired) =>
			{
				var answer = (SystemGiftCheckResponse)paired;
				answer.GiftCount = arg_Gifts.Count;
				// The check reports the gift count and the highest gift key, or 0 when the list is
				// empty.
				answer.LastGiftKey = arg_Gifts.Count == 0 ? 0 : arg_Gifts.Max(arg_Gift => arg_Gift.GiftKey);
				return answer;
			});
			arg_World.Server.On<SystemGiftRequest>((request, paired) =>
			{
				var answer = (SystemGiftResponse)paired;
				// Pages hold 10 gifts and PageIndex starts at 1. With 12 gifts, page 2 skips 10
				// and returns gifts 11 and 12.
				answer.GiftList = arg_Gifts.Skip((request.PageIndex - 1) * 10).Take(10).ToList();
				return answer;
			});
			arg_World.Server.On<SystemGiftGetItemRequest>((request, paired) =>
			{
				// The claimed gift is removed from the shared list, so later checks and page
				// fetches no longer see it. Single throws if no gift has the key.
				SystemGift gift = arg_Gifts.Single(arg_Gift => arg_Gift.GiftKey == request.GiftKey);
				arg_Gifts.Remove(gift);
				var answer = (SystemGiftGetItemResponse)paired;
				answer.RewardNormalTypeResultUnit = new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot { RewardType = gift.RewardType, ItemId = gift.ItemId, ItemCount = gift.ItemCount } };
				return answer;
			});
			Scene.Town();
			Scene.Hud();
			rootview_MenuBar menu = MenuBar();

			// The looper and the mailbox prefab must exist before the boot chain starts, because
			// the looper's first check runs inside it.
			GameObject looper = Scene.Root("System/Tools/MailRefreshLooper", typeof(MailRefreshLooper));
			MailboxPrefab();

			// the town boot starts the looper; its first answer lets the boot go on
			bool next = false;
			Executor boot = new Executor();
			// The looper's Initialize receives the Executor itself. The flag set by the second
			// Execution turns true only once the looper moves the chain on.
			boot.Add(new Execution(arg_Done => looper.GetComponent<MailRefreshLooper>().Initialize(boot)));
			boot.Add(new Execution(arg_Done => next = true));
			boot.ExecuteNext();
			GameWorld.Step(() => next);
			return menu;
		}

		/// the mailbox prefab (Prefabs/Rootviews/rootview_Mailbox) with its ten gift rows
		internal static void MailboxPrefab()
		{
			// The prefab object is not put under UI. Opening the mailbox creates
			// "rootview_Mailbox(Clone)", which Mailbox() finds under UI.
			GameObject box = new GameObject("rootview_Mailbox");
			Scene.Make(box, "Root/view_Tabs/view_toggle_Mail/toggle_Normal/new");
			foreach (string view in new[] { "view_Mail", "view_Notice" })
			{
				// The Mail and Notice tabs each get a vertical scroll list with a panel, a
				// Contents wrap, and a scrbar_Temp whose scrview_Infinite points at that list.
				GameObject list = Scene.Make(box, "Root/" + view + "/view_Scroll/List", typeof(UIScrollView), typeof(UIPanel));
				list.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
				Scene.Make(list, "Contents", typeof(UIWrapContent));
				Scene.Make(box, "Root/" + view + "/view_Scroll/scrbar_Temp", typeof(scrview_Infinite)).GetComponent<scrview_Infinite>().m_ScrollView = list.GetComponent<UIScrollView>();
			}
			// Only the mail tab gets the page label, the progress bar, the empty view and rows.
			GameObject mail = ObjectFinder.Seek(box, "Root", "view_Mail");
			Scene.Labels(mail, "view_Page/lbl_Count;pbar_Normal/lbl_Normal");
			Scene.Make(mail, "pbar_Normal", typeof(UIProgressBar));
			Scene.Make(mail, "view_Empty");
			// Ten rows, cell0 to cell9, match the page size of 10 used by the server handler.
			for (int i = 0; i < 10; i++)
			{
				GameObject cell = Scene.Make(mail, "view_Scroll/List/Contents/cell" + i, typeof(view_MailListUnit));
				Scene.Labels(cell, CELL);
				Scene.Make(cell, "view_Disabled");
				Scene.Make(cell, "view_Enabled/view_Message/view_Face/face_img", typeof(UISprite));
				Scene.Make(cell, "view_Enabled/view_Message/img_New");
				Scene.Make(cell, "view_Enabled/view_Item", typeof(UIButton));
				Scene.Make(cell, "view_Enabled/view_Item/view_Costume");
				Scene.Make(cell, "view_Enabled/view_Item/view_Consumable");
				Scene.Make(cell, "view_Enabled/view_Item/view_Resource/img_Resource", typeof(UISprite));
			}
			box.AddComponent<rootview_Mailbox>();
			Resources.Register("Prefabs/Rootviews/rootview_Mailbox", box);
		}

		static List<SystemGift> Gifts(int arg_Count)
		{
			// Gift keys run from 1 to n, each worth 100 × key coins. Gift 1 therefore brings 100
			// coins, taking 50 to 150 in the claim test.
			return Enumerable.Range(1, arg_Count).Select(i => new SystemGift(i, "Gift " + i, RewardTypes.CURRENCY, 1, 100 * i, false, TimeSpan.Zero, "FOM")).ToList();
		}

		static GameObject Mailbox()
		{
			return ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Mailbox(Clone)");
		}

		static GameObject Cell(int arg_Index)
		{
			return ObjectFinder.Seek(Mailbox(), "cell" + arg_Index);
		}

		[Fact]
		public void TheMailboxListsTheGiftsOfEachPageAsTheServerSendsThem()
		{
			using (var world = new GameWorld())
			{
				rootview_MenuBar menu = MailTown(world, Gifts(12));
				menu.OnClick_Mail();
				// The loop waits until the first row shows gift 1, meaning the first page has
				// arrived.
				GameWorld.Step(() => Scene.Text(Cell(0), "view_Message", "lbl_Normal") == "Gift 1");
				Assert.Equal("1 / 2", Scene.Text(Mailbox(), "view_Page", "lbl_Count"));
				// The progress label shows the gift count out of 50.
				Assert.Equal("12/50", Scene.Text(Mailbox(), "pbar_Normal", "lbl_Normal"));
				Assert.Equal("Gift 10", Scene.Text(Cell(9), "view_Message", "lbl_Normal"));

				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Next();
				GameWorld.Step(() => Scene.Text(Cell(0), "view_Message", "lbl_Normal") == "Gift 11");
				Assert.Equal("2 / 2", Scene.Text(Mailbox(), "view_Page", "lbl_Count"));
				Assert.True(ObjectFinder.Seek(Cell(1), "view_Enabled").activeSelf);
				// On page 2 only two gifts remain, so the second row is enabled and the third is
				// not.
				Assert.False(ObjectFinder.Seek(Cell(2), "view_Enabled").activeSelf);
				Assert.Equal(new short[] { 1, 2 }, world.Server.Received.OfType<SystemGiftRequest>().Select(arg_Request => arg_Request.PageIndex));

				// a page already fetched is not asked again
				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Prev();
				Assert.Equal("Gift 1", Scene.Text(Cell(0), "view_Message", "lbl_Normal"));
				Assert.Equal(2, world.Server.Received.OfType<SystemGiftRequest>().Count());
			}
		}

		[Fact]
		public void ClaimingAGiftSendsItsKeyAddsTheCoinsAndClosingClearsTheNewBadges()
		{
			using (var world = new GameWorld())
			{
				rootview_MenuBar menu = MailTown(world, Gifts(2));
				UserInfoManager.prop_Coin = 50;
				Assert.True(MailBadge());
				menu.OnClick_Mail();
				GameWorld.Step(() => Scene.Text(Cell(1), "view_Message", "lbl_Normal") == "Gift 2");
				// On first opening, the first gift's row shows the New marker.
				Assert.True(ObjectFinder.Seek(Cell(0), "img_New").activeSelf);

				Cell(0).GetComponent<view_MailListUnit>().Onclick_Acquire();
				// The server removed gift 1, so the list reloads to a single page that starts with
				// gift 2.
				GameWorld.Step(() => Scene.Text(Mailbox(), "view_Page", "lbl_Count") == "1 / 1" && Scene.Text(Cell(0), "view_Message", "lbl_Normal") == "Gift 2");
				SystemGiftGetItemRequest sent = world.Server.Received.OfType<SystemGiftGetItemRequest>().Single();
				Assert.Equal(1, sent.GiftKey);
				Assert.Equal(100, sent.AcquireRewardStorageSlot.Count);
				Assert.Equal(150, UserInfoManager.prop_Coin);

				// Closing clears the badge and leaves the PlayerPrefs key "isNew_Gift_2" set, so
				// the reopened list shows no New marker for that gift.
				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Close();
				Assert.False(MailBadge());
				Assert.True(PlayerPrefs.HasKey("isNew_Gift_2"));
				// The loop waits for the closed clone to be destroyed, so that Mailbox() finds the
				// newly opened one.
				GameWorld.Step(() => Mailbox() == null);
				menu.OnClick_Mail();
				GameWorld.Step(() => Scene.Text(Cell(0), "view_Message", "lbl_Normal") == "Gift 2");
				Assert.False(ObjectFinder.Seek(Cell(0), "img_New").activeSelf);

				// a claim the server refuses lifts the loading block and adds nothing
				world.Server.On<SystemGiftGetItemRequest>((request, paired) =>
				{
					var answer = (SystemGiftGetItemResponse)paired;
					// Any nonzero ResultNumber is a refusal. The loading indicator turns on as
					// soon as the claim is sent and turns off once the refusal is handled.
					answer.ResultNumber = 1;
					return answer;
				});
				GameObject indicator = ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator");
				Cell(0).GetComponent<view_MailListUnit>().Onclick_Acquire();
				Assert.True(indicator.activeSelf);
				GameWorld.Step(() => !indicator.activeSelf);
				Assert.Equal(150, UserInfoManager.prop_Coin);
			}
		}

		[Fact]
		public void TheMailBadgeLightsOnlyWhenANewGiftArrivesAndAnEmptyMailboxShowsNoPage()
		{
			using (var world = new GameWorld())
			{
				List<SystemGift> gifts = Gifts(0);
				rootview_MenuBar menu = MailTown(world, gifts);
				Assert.False(MailBadge());
				menu.OnClick_Mail();
				// With no gifts, Next shows page "0 / 0" and the empty view, and no page request
				// is ever sent.
				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Next();
				Assert.Equal("0 / 0", Scene.Text(Mailbox(), "view_Page", "lbl_Count"));
				Assert.True(ObjectFinder.Seek(Mailbox(), "view_Empty").activeSelf);
				Assert.Empty(world.Server.Received.OfType<SystemGiftRequest>());
				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Close();

				MailRefreshLooper looper = GameObject.Find("MailRefreshLooper").GetComponent<MailRefreshLooper>();
				// The gift is added to the same list the handlers read. ForceRefresh followed by
				// CheckNew then makes the next check see it.
				gifts.AddRange(Gifts(1));
				looper.ForceRefresh();
				looper.CheckNew();
				GameWorld.Step(() => MailBadge());

				// seen: the same last gift does not light it again
				menu.OnClick_Mail();
				GameWorld.Step(() => Scene.Text(Cell(0), "view_Message", "lbl_Normal") == "Gift 1");
				Mailbox().GetComponent<rootview_Mailbox>().Onclick_Close();
				// Refresh takes a callback. The badge is checked only after that callback has run.
				bool checkedAgain = false;
				looper.Refresh(() => checkedAgain = true);
				GameWorld.Step(() => checkedAgain);
				Assert.False(MailBadge());
			}
		}

		/// the daily reward window (prefab Prefabs/RootViews/rootview_Daily) with a slot for each day of the month and one more
		static void DailyPrefab()
		{
			GameObject daily = new GameObject("rootview_Daily");
			// Four day slots, Day_0 to Day_3, each get count and day labels, a product and a
			// background sprite, and a Check mark.
			for (int i = 0; i < 4; i++)
			{
				GameObject day = Scene.Make(daily, "Root/Daily31/Day_" + i);
				Scene.Labels(day, "Count;Day");
				Scene.Make(day, "Product", typeof(UISprite));
				Scene.Make(day, "bg", typeof(UISprite));
				Scene.Make(day, "Check");
			}
			Scene.Labels(daily, "Root/TargetWeek/txt_day;Root/pb_daily_count/txt_count;Root/txt_help");
			Scene.Make(daily, "Root/pb_daily_count", typeof(UIProgressBar));
			Scene.Make(daily, "Root/Today");
			daily.AddComponent<rootview_Daily>();
			Resources.Register("Prefabs/RootViews/rootview_Daily", daily);

			// The reward message box is registered under its own prefab path alongside the daily
			// window.
			GameObject reward = new GameObject("mbox_Reward");
			Scene.Labels(reward, "Root/[group_title]/lbl_title;Root/[group_title]/lbl_desc;Root/[group_contents]/[window]/[window_header]/lbl_title;Root/[group_contents]/[window]/[contents]/lbl_desc;Root/[group_contents]/[window]/[contents]/[value]/lbl_value");
			Scene.Make(reward, "Root/[group_contents]/[window]/[contents]/img_item", typeof(UISprite));
			Scene.Make(reward, "Root/[group_contents]/[window]/[contents]/[value]/img_icon", typeof(UISprite));
			reward.AddComponent<mbox_Reward>();
			Resources.Register("Prefabs/MessageBoxes/mbox_Reward", reward);
		}

		[Fact]
		public void TheDailyRewardOfTheDayIsClaimedOnceFromTheOptionScreen()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				DailyPrefab();
				UserInfoManager.prop_Cash = 0;
				world.Server.On<DailyRewardEventCheckRequest>((request, paired) =>
				{
					var answer = (DailyRewardEventCheckResponse)paired;
					answer.DailyRewardMonth = 1;
					answer.DailyRewardDay = 2;
					return answer;
				});
				world.Server.On<DailyRewardEventGetItemRequest>((request, paired) =>
				{
					var answer = (DailyRewardEventGetItemResponse)paired;
					answer.DailyRewardNextTime = TimeSpan.FromHours(10);
					// Each slot the client asks for is granted back as currency of the same id and
					// count.
					answer.RewardUnitList = request.AcquireRewardStorageSlotList.Select(arg_Slot => new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot { RewardType = RewardTypes.CURRENCY, ItemId = arg_Slot.Id, ItemCount = arg_Slot.Count } }).ToList();
					return answer;
				});
				// The window is opened the way the option screen opens it.
				new GameObject("rootview_Option").AddComponent<rootview_Option>().OnClick_DailyOpen();
				GameWorld.Step(() => ObjectFinder.Seek(world.UI, "rootview_Daily(Clone)") != null);
				rootview_Daily daily = ObjectFinder.Seek(world.UI, "rootview_Daily(Clone)").GetComponent<rootview_Daily>();
				Assert.True(ObjectFinder.Seek(daily.gameObject, "Today").activeSelf);
				Assert.Equal("1 / 3", Scene.Text(daily.gameObject, "pb_daily_count", "txt_count"));

				daily.OnClick_Daily();
				// A cash value of 5 after starting from 0 shows that the day's reward was added.
				GameWorld.Step(() => UserInfoManager.prop_Cash == 5);
				DailyRewardEventGetItemRequest sent = world.Server.Received.OfType<DailyRewardEventGetItemRequest>().Single();
				Assert.Equal(new[] { 1, 2 }, new[] { sent.DailyRewardMonth, sent.DailyRewardDay });
				// Day 2 of the answer marks the second slot, Day_1.
				Assert.True(ObjectFinder.Seek(daily.gameObject, "Day_1", "Check").activeSelf);

				daily.OnClick_Daily();
				// The thread sleeps without stepping frames. A second click on an already claimed
				// day still leaves exactly one request and the cash unchanged.
				System.Threading.Thread.Sleep(300);
				Assert.Single(world.Server.Received.OfType<DailyRewardEventGetItemRequest>());
				Assert.Equal(5, UserInfoManager.prop_Cash);
			}
		}

		[Fact]
		public void ALevelUpShowsTheUnlockedDecorationsAndLightsTheShopBadge()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				MenuBar();
				NewManager.Initilize();
				GameObject popup = new GameObject("rootview_EnabledContents", typeof(Animator));
				Scene.Labels(popup, "Root/view_Title/lbl_desc");
				GameObject slots = Scene.Make(popup, "Root/view_SlotContainer", typeof(UIScrollView), typeof(UIPanel));
				GameObject unit = Scene.Make(slots, "view_Contents/unit0", typeof(view_EnabledContentsUnit));
				// The wrap component is added to view_Contents after unit0 was made inside it.
				Scene.Make(slots, "view_Contents", typeof(UIWrapContent));
				Scene.Labels(unit, "view_SHOP/view_Title/lbl_title;view_SHOP/view_Desc/lbl_name;view_SHOP/view_Desc/lbl_desc");
				Scene.Make(unit, "view_SHOP/view_Main/img_Object", typeof(UISprite));
				Scene.Make(unit, "view_RESOURCE");
				Scene.Make(popup, "Root/scrbar_Temp", typeof(scrview_Infinite)).GetComponent<scrview_Infinite>().m_ScrollView = slots.GetComponent<UIScrollView>();
				popup.AddComponent<rootview_EnabledContents>();
				Resources.Register("Prefabs/Rootviews/rootview_EnabledContents", popup);

				Scene.Root("Viewport/Objects/BasicFactories");
				UserInfoManager.prop_Level = 3;
				// The level is set before UserLevelUp is called with that same level.
				LevelupContentsManager.UserLevelUp(3);
				GameObject shown = GameObject.Find("rootview_EnabledContents(Clone)");
				// The title is the loaded text followed by "x1".
				Assert.Equal(TextConvertor.Load(2905) + "x1", Scene.Text(shown, "Root", "view_Title", "lbl_desc"));
				Assert.Equal("Decorations for dreamers of space", Scene.Text(shown, "view_SHOP", "lbl_desc"));
				Assert.False(ObjectFinder.Seek(shown, "view_RESOURCE").activeSelf);
				Assert.True(ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar", "[btn_shop]", "lbl_Badge").activeSelf);
				// The popup also lights the shop badge and stores 1 under "new_ui_SHOP_DECO".
				Assert.Equal(1, PlayerPrefs.GetInt("new_ui_SHOP_DECO"));
			}
		}

		/// the dialogue window (UI/rootview_Dialog): three portraits, the board and four choice buttons
		static rootview_Dialog Dialog()
		{
			GameObject dialog = Scene.Root("UI/rootview_Dialog");
			// Three portrait slots, char0 to char2, each get an image texture with an animator and
			// an effect animator.
			for (int i = 0; i < 3; i++)
			{
				Scene.Make(dialog, "Root/view_Illust/char" + i + "/img_Char", typeof(UITexture), typeof(Animator));
				Scene.Make(dialog, "Root/view_Illust/char" + i + "/fx_char", typeof(Animator));
			}
			Scene.Make(dialog, "Root/view_DialogBoard/touch_panel", typeof(UIButton));
			Scene.Make(dialog, "Root/view_DialogBoard/img_gradation_panel", typeof(TweenPosition));
			Scene.Labels(dialog, "Root/view_DialogBoard/lbl_Name;Root/view_DialogBoard/lbl_Dialog");
			for (int i = 0; i < 4; i++)
			{
				Scene.Make(dialog, "Root/view_Choice/select_" + i, typeof(UIButton));
				Scene.Labels(dialog, "Root/view_Choice/select_" + i + "/Label");
				Scene.Make(dialog, "Root/view_Choice/select_" + i + "/Background", typeof(UISprite));
			}
			// view_Choice is added only after its four buttons exist.
			Scene.Make(dialog, "Root/view_Choice", typeof(view_Choice));
			Scene.Root("Viewport/Objects/Characters/Mandrakes");
			Scene.Root("Viewport/Objects/Characters/Walkers");
			// The main camera's two sepia fields are pointed at components added to the camera
			// itself.
			cam_Main cam = GameObject.Find("cam_Main").GetComponent<cam_Main>();
			cam.m_Sepia_Main = cam.gameObject.AddComponent<UIPanel>();
			cam.m_Sepia_UI = cam.gameObject.AddComponent<UIButton>();
			// The window is made inactive before rootview_Dialog is added.
			dialog.SetActive(false);
			return dialog.AddComponent<rootview_Dialog>();
		}

		[Fact]
		public void AStoryDialogueShowsItsLinesInOrderAndAChoiceLeadsToTheLineItNames()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				UserInfoManager.m_NickName = "Mina";
				rootview_Dialog dialog = Dialog();
				bool ended = false;
				dialog.ShowDialog(1, 1, true, null, 1);
				// The end callback is set after ShowDialog and is read only when the dialogue
				// closes.
				dialog.m_OnEnd = () => ended = true;
				// The player's nickname appears inside the first line.
				Assert.Equal("Hello, Mina", Scene.Text(dialog.gameObject, "lbl_Dialog"));
				Assert.Equal("Rain", Scene.Text(dialog.gameObject, "lbl_Name"));

				dialog.onclick_NextDialog();
				Assert.Equal("How can I help?", Scene.Text(dialog.gameObject, "lbl_Dialog"));
				dialog.onclick_NextDialog();
				GameObject choice = ObjectFinder.Seek(dialog.gameObject, "view_Choice");
				Assert.True(choice.activeSelf && dialog.m_ActiveChoice);
				Assert.Equal(new[] { "Show me the town", "No thanks" }, new[] { 0, 1 }.Select(i => Scene.Text(choice, "select_" + i, "Label")));
				// Only two choices are set, so the third button stays hidden.
				Assert.False(ObjectFinder.Seek(choice, "select_2").activeSelf);

				// a tap on the board does not pass the choice
				dialog.onclick_NextDialog();
				Assert.Equal("How can I help?", Scene.Text(dialog.gameObject, "lbl_Dialog"));

				// Choosing the second option jumps to the line that option names and hides the
				// choices.
				choice.GetComponent<view_Choice>().OnClick_Select(ObjectFinder.Seek(choice, "select_1"));
				Assert.Equal("See you next time.", Scene.Text(dialog.gameObject, "lbl_Dialog"));
				Assert.False(choice.activeSelf);
				dialog.onclick_NextDialog();
				// A tap on the final line closes the window and runs m_OnEnd.
				Assert.False(dialog.gameObject.activeSelf);
				Assert.True(ended);
			}
		}

		/// the startup notice window (prefab Prefabs/RootViews/rootview_Notice), opened as a boot step
		static Func<bool> OpenNotices(out rootview_Notice arg_Notice)
		{
			GameObject window = new GameObject("rootview_Notice");
			Scene.Make(window, "view_Notice/view_Checkbox");
			rootview_Notice notice = window.AddComponent<rootview_Notice>();
			// Both fields are assigned by hand, since the window is not loaded from a prefab.
			notice.CheckBox_Checker = Scene.Make(window, "view_Notice/view_Checkbox/checker");
			notice.Texture_Content = Scene.Make(window, "view_Notice/Texture", typeof(UITexture)).GetComponent<UITexture>();
			bool next = false;
			Executor boot = new Executor();
			boot.Add(new Execution(arg_Done => notice.Initialize(boot, true)));
			boot.Add(new Execution(arg_Done => next = true));
			boot.ExecuteNext();
			arg_Notice = notice;
			// Steps end either when the chain went on, because there is nothing to show, or when a
			// notice texture is loaded with the hide-today box unchecked.
			GameWorld.Step(() => next || (notice.Texture_Content.mainTexture != null && !notice.CheckBox_Checker.activeSelf));
			// The returned function reads the same flag, so callers can check after Hide whether
			// the boot step has ended.
			return () => next;
		}

		[Fact]
		public void TheShippedNoticesShowOneAfterAnotherAndOneHiddenTodayIsSkipped()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				rootview_Notice notice;
				Func<bool> next = OpenNotices(out notice);
				Assert.StartsWith("notice_1.png", notice.Texture_Content.mainTexture.name);
				// Hide-today ticks the box. The next notice then appears with the box cleared.
				notice.OnClick_HideToday();
				Assert.True(notice.CheckBox_Checker.activeSelf);
				notice.Hide();
				GameWorld.Step(() => notice.Texture_Content.mainTexture != null && notice.Texture_Content.mainTexture.name.StartsWith("notice_2.png"));
				GameWorld.Step(() => !notice.CheckBox_Checker.activeSelf);
				notice.Hide();
				// Once the last notice is hidden, the boot chain goes on.
				Assert.True(next());

				// the next start shows notice 2 only: its one Hide ends the step
				next = OpenNotices(out notice);
				// Notice 1 was hidden for today, so the second start begins at notice 2.
				Assert.StartsWith("notice_2.png", notice.Texture_Content.mainTexture.name);
				notice.Hide();
				Assert.True(next());
			}
		}

		[Fact]
		public void ThePushTokenIsSentAtBootAndAFailedRegistrationLetsTheBootGoOn()
		{
			using (var world = new GameWorld())
			{
				FCM fcm = new GameObject("FCM").AddComponent<FCM>();
				// The token arrives through the same event handler Firebase Messaging calls.
				fcm.OnTokenReceived(null, new Firebase.Messaging.TokenReceivedEventArgs("token-1"));
				world.Server.On<OptionDevicePushRequest>((request, paired) =>
				{
					var answer = (OptionDevicePushResponse)paired;
					// The server refuses the registration with ResultNumber 1.
					answer.ResultNumber = 1;
					return answer;
				});
				bool next = false;
				Executor boot = new Executor();
				boot.Add(new Execution(arg_Done => fcm.SendToken(boot)));
				boot.Add(new Execution(arg_Done => next = true));
				boot.ExecuteNext();
				// The boot chain still reaches its next step after the refusal.
				GameWorld.Step(() => next);
				OptionDevicePushRequest sent = world.Server.Received.OfType<OptionDevicePushRequest>().Single();
				Assert.Equal("token-1", sent.PushToken);
				Assert.Equal(DeviceTypes.ANDROID, sent.DeviceType);
				// The refusal is shown in an answer box whose text ends with "(22)".
				Assert.EndsWith("(22)", Scene.AnswerBox(world));
			}
		}
	}
}
