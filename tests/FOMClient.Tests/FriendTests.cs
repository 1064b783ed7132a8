/*
 * Drives the friend features through their windows, against a scripted server: the list, search
 * and requests, accepting and refusing, extending the list, invite codes, the friend card, the
 * guest book, and a visit to a friend's town and back. The static Scene class builds, by name, the
 * objects these scripts seek. FriendsWindow and GuestBook build the two windows. A test opens a
 * GameWorld, builds the town, sets answers with Server.On, drives a window with clicks, and steps
 * frames until a label shows the result. Scene.AnswerBox answers confirm boxes one at a time.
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
	/// builds the objects a script seeks (the scene and prefab parts the tests stand in for)
	static class Scene
	{
		/// the object at "a/b/c" under arg_Root (made where missing), with the components
		public static GameObject Make(GameObject arg_Root, string arg_Path, params Type[] arg_Components)
		{
			Transform node = arg_Root.transform;
			// Unlike FactoryTests.Make, empty segments are kept and names get no widget by prefix.
			// Labels therefore come from Labels or from an explicit typeof(UILabel).
			foreach (string name in arg_Path.Split('/'))
			{
				Transform child = node.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					// SetParent with its default keeps the world position.
					child.SetParent(node);
				}
				node = child;
			}
			// Only components not yet on the node are added.
			foreach (Type type in arg_Components)
				if (node.GetComponent(type) == null)
					node.gameObject.AddComponent(type);
			return node.gameObject;
		}

		/// each path (";" between them) under arg_Root, with a UILabel at the end
		public static void Labels(GameObject arg_Root, string arg_Paths)
		{
			// Paths are split on ';' and each one ends with a UILabel, so one call lays out
			// several labels.
			foreach (string path in arg_Paths.Split(';'))
				Make(arg_Root, path, typeof(UILabel));
		}

		/// a root object of the scene, or the object at a path under it
		public static GameObject Root(string arg_Path, params Type[] arg_Components)
		{
			// Only the first name is split off. GameObject.Find looks it up among active objects,
			// and a new root is made when none is found.
			string[] names = arg_Path.Split(new[] { '/' }, 2);
			GameObject root = GameObject.Find(names[0]) ?? new GameObject(names[0]);
			if (names.Length > 1)
				return Make(root, names[1], arg_Components);
			// With no path below the root, each component is added without checking whether one is
			// already there.
			foreach (Type type in arg_Components)
				root.AddComponent(type);
			return root;
		}

		/// the label at the path (nearest descendants), null while it is not there
		public static string Text(GameObject arg_Root, params string[] arg_Path)
		{
			GameObject found = ObjectFinder.Seek(arg_Root, arg_Path);
			// Returns null when nothing is found, so GameWorld.Step predicates can poll before the
			// rows are filled.
			return found == null ? null : found.GetComponent<UILabel>().text;
		}

		/// the text of the last box; the box is answered (OK), as the next one waits for it
		public static string AnswerBox(GameWorld arg_World)
		{
			mbox_Window_Confirm box = arg_World.ConfirmBox;
			// The text is read before Confirm, which answers the box and lets the next one come.
			string text = Text(box.gameObject, "lbl_Normal");
			box.Confirm();
			return text;
		}

		/// the HUD (rootview_UserInfo) as the town boot starts it (profile, star, coin and bag counts), and the cash shop
		/// window whose star and coin counts follow it
		public static rootview_UserInfo Hud()
		{
			GameObject hud = Root("UI/rootview_UserInfo");
			Labels(hud, "[group_user_info]/lbl_name;[group_user_info]/lbl_town;[group_user_info]/lbl_level_value;[group_inven]/lbl_value;[group_star]/lbl_value;[group_coin]/lbl_value");
			Make(hud, "[group_user_info]", typeof(view_UserProfile));
			Make(hud, "[group_user_info]/[pb_exp]", typeof(UIProgressBar));
			Make(hud, "[group_user_info]/img_class", typeof(UISprite));
			Make(hud, "[group_inven]/[pb]", typeof(UIProgressBar));
			Make(hud, "[btn_photo_mode]");
			Make(hud, "[group_SuddenEvent]");
			Root("Objects/Characters/FriendCharacter/aniclip_Front", typeof(Spine.Unity.SkeletonAnimation));
			GameObject shop = Root("UI/rootview_Cashshop");
			Labels(shop, "Money/[group_star]/lbl_value;Money/[group_coin]/lbl_value");
			foreach (string path in new[] { "Root/lbl_DescBlack", "Root/view_CashShop", "Root/view_Event/view_empty", "Root/view_Event/view_SlotContainer", "Root/[btn_group]/Btn_StarFree", "Root/[btn_group]/Btn_PointStar" })
				Make(shop, path);
			for (int i = 0; i < 4; i++)
				Make(Make(shop, "Root/view_Tabs/tab_" + i, typeof(UIButton)), "img_Foreground");
			// SceneScheduler and Purchaser exist under System/Tools before the shop component is
			// added.
			Root("System/Tools/SceneScheduler");
			Root("System/Tools/Purchaser");
			// The shop is hidden before rootview_Cashshop is added, so Unity holds back that
			// component's Awake until the shop is shown.
			shop.SetActive(false);
			shop.AddComponent<rootview_Cashshop>();
			rootview_UserInfo info = hud.AddComponent<rootview_UserInfo>();
			// init runs last, once the labels, bars and the shop exist.
			info.init();
			return info;
		}

		/// what the town scene has before its windows open: the user data, the resource pool, the loading indicator, the
		/// cameras, the audio manager, MakeCity_Friend, the window avatar
		public static MakeCity_Friend Town()
		{
			GameObject undisposables = GameObject.Find("Undisposables");
			// The user data is reset before anything is built on it.
			UserInfoManager.Initialize();
			Root("VirtualUI/vui_UserWindow/Character", typeof(Spine.Unity.SkeletonAnimation));
			Undisposables.m_ResourcePool = Make(undisposables, "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			// The loading indicator starts hidden.
			Make(undisposables, "LoadingIndicator").SetActive(false);
			Root("Cameras/cam_Main", typeof(cam_Main));
			AudioManager audio = Root("AudioManager", typeof(AudioSource)).AddComponent<AudioManager>();
			// No built-in effect clips are given, and this is set before Audio_Init runs.
			audio.Fx_BuiltIn = new AudioClip[0];
			audio.Audio_Init();
			// MakeCity_Friend is made under Undisposables, which is where the visit test seeks it
			// again.
			return Make(undisposables, "MakeCity_Friend", typeof(MakeCity_Friend)).GetComponent<MakeCity_Friend>();
		}
	}

	[Collection("Engine")]
	public class FriendTests
	{
		/// <summary>
		/// The label paths of one list row, separated by ';' for Scene.Labels.
		/// </summary>
		const string ROW = "[group_enable]/lbl_town;[group_enable]/lbl_name;[group_enable]/lbl_title;[group_enable]/lbl_logouttime;[group_enable]/lbl_logout;[group_enable]/[group_portrait]/[group_level]/lbl_value";

		static void Rows(GameObject arg_Contents, int arg_Count)
		{
			// Each row gets its labels, the class icon and its buttons. Rows are built with the
			// names row0, row1 and so on.
			for (int i = 0; i < arg_Count; i++)
			{
				GameObject row = Scene.Make(arg_Contents, "row" + i);
				Scene.Labels(row, ROW);
				Scene.Make(row, "[group_enable]/[group_portrait]/icon_class", typeof(UISprite));
				foreach (string button in new[] { "[btn_remove]", "[btn_visit]", "[btn_help]", "[group_osusume]" })
					Scene.Make(row, "[group_enable]/" + button);
			}
		}

		/// the friends window (prefab Prefabs/RootViews/rootview_Friends) with its four tabs, hidden until they open
		internal static rootview_Friends FriendsWindow()
		{
			GameObject root = Scene.Root("UI/rootview_Friends");
			GameObject window = Scene.Make(root, "Root/[view_friendwindow]");
			Scene.Labels(window, "[window_header]/lbl_title;[window_tab]/view_toggle_request/toggle_Normal/new/txt_value");
			foreach (string tab in new[] { "myfriend", "find", "request", "reward" })
			{
				GameObject toggle = Scene.Make(window, "[window_tab]/view_toggle_" + tab + "/toggle_Normal", typeof(UIButton));
				Scene.Make(toggle, "fg");
				Scene.Make(toggle, "icon", typeof(UISprite));
				Scene.Make(toggle, "lbl_title", typeof(UILabel));
			}

			GameObject my = Scene.Make(window, "[view_myfriend]");
			Scene.Make(my, "[group_list]", typeof(UIScrollView)).GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			// My friends get three rows under a UIWrapContent; the find and request tabs get ten
			// plain rows each.
			Rows(Scene.Make(my, "[group_list]/contents", typeof(UIWrapContent)), 3);
			Scene.Labels(my, "[group_list_num]/lbl_value");
			Scene.Make(my, "[group_list_empty]");
			Scene.Make(my, "[btn_edit_friend]");
			// The view is hidden before view_myfriend is added, so its Awake waits until the tab
			// is shown. The other tabs and the detail view follow the same order.
			my.SetActive(false);
			my.AddComponent<view_myfriend>();

			GameObject find = Scene.Make(window, "[view_find]");
			Scene.Make(find, "[group_list]", typeof(UIScrollView));
			Rows(Scene.Make(find, "[group_list]/contents"), 10);
			Scene.Make(find, "[group_search]/[group_input]", typeof(UIInput));
			Scene.Labels(find, "[group_search]/[group_input]/lbl_input;[group_page]/lbl_value");
			Scene.Make(find, "[group_list_empty]");
			find.SetActive(false);
			find.AddComponent<view_find>();

			GameObject request = Scene.Make(window, "[view_request]");
			Rows(Scene.Make(request, "[group_list]/contents"), 10);
			Scene.Labels(request, "[group_page]/lbl_value");
			Scene.Make(request, "[group_list_empty]");
			Scene.Make(request, "lbl_help");
			request.SetActive(false);
			request.AddComponent<view_request>();

			GameObject reward = Scene.Make(window, "[view_reward]");
			Scene.Labels(reward, "[group_mycode]/lbl_mycode;[group_input_reward]/lbl_value;[group_invite_reward]/[pb_count]/lbl_value");
			Scene.Make(reward, "[group_input_reward]/icon_check");
			Scene.Make(reward, "[group_input_reward]/icon_item", typeof(UISprite));
			Scene.Make(reward, "[group_invite_reward]/[pb_count]", typeof(UIProgressBar));
			Scene.Make(reward, "[group_invite_reward]/[group_reward_list]");
			Scene.Make(reward, "[group_btn]/btn_code");
			// The code input popup sits under Root/[view_popup], beside the tabs, and starts
			// hidden.
			Scene.Make(root, "Root/[view_popup]/[pop_input_code]/[group_input]", typeof(UIInput));
			Scene.Make(root, "Root/[view_popup]").SetActive(false);
			reward.SetActive(false);
			reward.AddComponent<view_reward>();

			GameObject detail = Scene.Make(root, "Root/[view_detailfriend]");
			Scene.Labels(detail, "[view_idCard]/[group_basic_info]/[level]/lbl_value;[view_idCard]/[group_basic_info]/lbl_name;[view_idCard]/[group_basic_info]/lbl_title;"
				+ "[view_idCard]/[group_detail_info]/[info_town]/[value]/Label;[view_idCard]/[group_detail_info]/[info_gender]/[value]/Label;"
				+ "[view_idCard]/[group_detail_info]/[info_personality]/[value]/Label;[view_idCard]/[group_detail_info]/[info_introduce]/lbl_value");
			detail.SetActive(false);
			detail.AddComponent<view_detailfriend>();

			// rootview_Friends goes on the window root last, after all its views exist.
			return root.AddComponent<rootview_Friends>();
		}

		static UserFriendMyFriendList Friend(long arg_Key, string arg_Name, int arg_Level)
		{
			// The town name is the nickname followed by "ville", and the level fills both the user
			// level and the town level. Friend(77, name, 5) therefore gives a level 5 row whose
			// town reads as the name plus "ville".
			return new UserFriendMyFriendList { FriendUserKey = arg_Key, NickName = arg_Name, TownName = arg_Name + "ville", UserLevel = arg_Level, UserTownLevel = arg_Level };
		}

		/// the window opened from the menu bar on my friends: my town and Bella's
		static rootview_Friends OpenFriends(GameWorld arg_World)
		{
			// The count answer gives 1 of 20, which the list shows as "1 / 20".
			arg_World.Server.On<FriendUserNowInfoRequest>((request, paired) =>
			{
				var answer = (FriendUserNowInfoResponse)paired;
				answer.NowFriendCount = 1;
				answer.MaxFriendCount = 20;
				return answer;
			});
			arg_World.Server.On<FriendUserMyFriendRequest>((request, paired) =>
			{
				var answer = (FriendUserMyFriendResponse)paired;
				// The list answer holds key 77 at level 5 and an entry of key 0. The test expects
				// the rows to show the user's own town in row 0.
				answer.MyFriendList = new List<UserFriendMyFriendList> { Friend(77, "Bella", 5), Friend(0, "me", 3) };
				return answer;
			});
			rootview_Friends friends = FriendsWindow();
			friends.Open();
			// Opening is done when row "1" shows the friend's name; Text returns null until that
			// row is there.
			GameWorld.Step(() => Scene.Text(friends.gameObject, "[view_myfriend]", "1", "lbl_name") == "Bella");
			return friends;
		}

		static GameObject View(rootview_Friends arg_Friends, string arg_Name)
		{
			// Finds the view by name anywhere under the window.
			return ObjectFinder.Seek(arg_Friends.gameObject, arg_Name);
		}

		[Fact]
		public void MyFriendListFillsFromTheHttpAnswerWithMyTownFirst()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				rootview_Friends friends = OpenFriends(world);
				GameObject my = View(friends, "[view_myfriend]");

				// Row 0 holds text 20000, not the first entry of the answer. Row 1 holds the
				// friend's town.
				Assert.Equal(TextConvertor.Load(20000), Scene.Text(my, "0", "lbl_name"));
				Assert.Equal("Bellaville", Scene.Text(my, "1", "lbl_town"));
				// her town hall is at level 5: the row is filled past its class icon
				Assert.EndsWith("min ago", Scene.Text(my, "1", "lbl_logouttime"));
				// The count comes from NowFriendCount 1 and MaxFriendCount 20.
				Assert.Equal("1 / 20", my.GetComponent<view_myfriend>().m_FriendsCount.text);
				Assert.Single(world.Server.Received.OfType<FriendUserMyFriendRequest>());
			}
		}

		[Fact]
		public void SendingAFriendRequestAsksForThatUserAndTakesHimOffTheList()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				world.Server.On<FriendUserSearchNominationRequest>((request, paired) =>
				{
					var answer = (FriendUserSearchNominationResponse)paired;
					answer.FriendSearchList = new List<UserFriendSearchList> { new UserFriendSearchList { FriendUserKey = 88, NickName = "Coco", UserTownLevel = 1 } };
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				GameObject find = View(friends, "[view_find]");
				// The tab's toggle is found by name and passed to ChangeTab. Showing the find tab
				// fills its rows from the nomination answer above.
				friends.ChangeTab(GameObject.Find("view_toggle_find"));
				GameWorld.Step(() => Scene.Text(find, "0", "lbl_name") == "Coco");

				// Asking for row 0 sends a hope request for its user key, 88.
				find.GetComponent<view_find>().OnClick_Ask(ObjectFinder.Seek(find, "0"));
				// Done when row 0 under contents is hidden, which means the asked user is off the
				// list.
				GameWorld.Step(() => !ObjectFinder.Seek(find, "contents").transform.GetChild(0).gameObject.activeSelf);
				Assert.Equal(88, world.Server.Received.OfType<FriendUserHopeRequest>().Single().HopeUserKey);
			}
		}

		[Fact]
		public void AcceptingARequestConfirmsItAndLowersTheRequestBadge()
		{
			using (var world = new GameWorld())
			{
				MakeCity_Friend town = Scene.Town();
				world.Server.On<FriendUserHopeListViewRequest>((request, paired) =>
				{
					var answer = (FriendUserHopeListViewResponse)paired;
					answer.UserFriendHopeList = new List<UserFriendHopeList>
					{
						new UserFriendHopeList { HopeKey = 5, HopeUserKey = 91, NickName = "Dan", UserTownLevel = 1 },
						new UserFriendHopeList { HopeKey = 6, HopeUserKey = 92, NickName = "Eve", UserTownLevel = 1 },
					};
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				GameObject view = View(friends, "[view_request]");
				friends.ChangeTab(GameObject.Find("view_toggle_request"));
				GameWorld.Step(() => Scene.Text(view, "0", "lbl_name") == "Dan");

				// Accepts row 0, key 91, of the two requests.
				view.GetComponent<view_request>().OnClick_Accept(ObjectFinder.Seek(view, "0"));
				// m_HopeCount falls to 1, since one request is left.
				GameWorld.Step(() => town.m_HopeCount == 1);
				FriendUserHopeConfirmRequest sent = world.Server.Received.OfType<FriendUserHopeConfirmRequest>().Single();
				Assert.True(sent.IsConfirm);
				Assert.Equal(91, sent.HopeUserKey);
				// The second request moves up into row 0, and the badge reads 1.
				Assert.Equal("Eve", Scene.Text(view, "0", "lbl_name"));
				Assert.Equal("1", friends.m_FriendsRequestCount.text);
			}
		}

		[Fact]
		public void AFullFriendListRefusesTheAcceptWithItsMessage()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				world.Server.On<FriendUserHopeListViewRequest>((request, paired) =>
				{
					var answer = (FriendUserHopeListViewResponse)paired;
					answer.UserFriendHopeList = new List<UserFriendHopeList> { new UserFriendHopeList { HopeKey = 5, HopeUserKey = 91, NickName = "Dan", UserTownLevel = 1 } };
					return answer;
				});
				world.Server.On<FriendUserHopeConfirmRequest>((request, paired) =>
				{
					var answer = (FriendUserHopeConfirmResponse)paired;
					// The confirm answer comes back with the FriendOverFlow result.
					answer.ResultNumber = (int)FriendUserHopeConfirmResponse.Result.FriendOverFlow;
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				GameObject view = View(friends, "[view_request]");
				friends.ChangeTab(GameObject.Find("view_toggle_request"));
				GameWorld.Step(() => Scene.Text(view, "0", "lbl_name") == "Dan");

				view.GetComponent<view_request>().OnClick_Accept(ObjectFinder.Seek(view, "0"));
				// Runs until the confirm request has been sent while the request view is still
				// shown.
				GameWorld.Step(() => world.Server.Received.OfType<FriendUserHopeConfirmRequest>().Any() && view.activeSelf);
				Assert.Equal(TextConvertor.Load(2767), Scene.AnswerBox(world));
				// The refusal leaves the view open and the request still in row 0.
				Assert.True(view.activeSelf);
				Assert.Equal("Dan", Scene.Text(view, "0", "lbl_name"));
			}
		}

		[Fact]
		public void ASearchWithAnEmptyNameIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				rootview_Friends friends = OpenFriends(world);
				GameObject find = View(friends, "[view_find]");
				friends.ChangeTab(GameObject.Find("view_toggle_find"));
				// The tab's first load is awaited, so that afterwards only a search by name could
				// send a search request.
				GameWorld.Step(() => world.Server.Received.OfType<FriendUserSearchNominationRequest>().Any());

				// Find is clicked with the name input empty. The box must show text 2765, and no
				// search request may be sent.
				find.GetComponent<view_find>().OnClick_Find();
				Assert.Equal(TextConvertor.Load(2765), Scene.AnswerBox(world));
				Assert.Empty(world.Server.Received.OfType<FriendUserSearchRequest>());
			}
		}

		[Fact]
		public void ExtendingTheFriendListPaysItsStarsAndRaisesMyFriendsMaximum()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				// GameSettings supplies the price and the list limit that these tests read.
				GameSettings.Initialize();
				UserInfoManager.prop_Cash = 100;
				world.Server.On<FriendUserMaxCountPlusRequest>((request, paired) =>
				{
					var answer = (FriendUserMaxCountPlusResponse)paired;
					// The answer takes the setting's price off the cash the client sends.
					answer.CurrentCash = request.CurrentCash - GameSettings.firend_add_plus_with_cash;
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				GameObject view = View(friends, "[view_request]");
				friends.ChangeTab(GameObject.Find("view_toggle_request"));
				GameWorld.Step(() => view.activeSelf);

				view.GetComponent<view_request>().OnClick_Extend();
				// The box asks for 10 stars, and answering it sends the request.
				Assert.Equal(string.Format(TextConvertor.Load(2732), 10), Scene.AnswerBox(world));
				// This extension raises the maximum from 20 to 25.
				GameWorld.Step(() => friends.m_Count_Max == 25);
				Assert.Equal(100, world.Server.Received.OfType<FriendUserMaxCountPlusRequest>().Single().CurrentCash);
				// 100 minus the price of 10 gives 90, and the my-friends count now reads "1 / 25".
				Assert.Equal(90, UserInfoManager.prop_Cash);
				Assert.Equal("1 / 25", View(friends, "[view_myfriend]").GetComponent<view_myfriend>().m_FriendsCount.text);
			}
		}

		[Fact]
		public void AFriendListAtItsLimitIsNotExtended()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				GameSettings.Initialize();
				rootview_Friends friends = OpenFriends(world);
				// With the maximum set at the limit, extending is refused with text 2733.
				friends.m_Count_Max = GameSettings.friend_list_limit_count;

				View(friends, "[view_myfriend]").GetComponent<view_myfriend>().OnClick_Extend();
				Assert.Equal(TextConvertor.Load(2733), Scene.AnswerBox(world));
				// Frames run until a my-friends request is seen; by then no max-count request may
				// have been sent.
				GameWorld.Step(() => world.Server.Received.OfType<FriendUserMyFriendRequest>().Any());
				Assert.Empty(world.Server.Received.OfType<FriendUserMaxCountPlusRequest>());
			}
		}

		/// the invite tab opened, the code popup open with the code typed
		static view_reward InviteCode(rootview_Friends arg_Friends, string arg_Code)
		{
			GameObject view = View(arg_Friends, "[view_reward]");
			arg_Friends.ChangeTab(GameObject.Find("view_toggle_reward"));
			GameWorld.Step(() => view.activeSelf);
			view_reward reward = view.GetComponent<view_reward>();
			// Opens the code popup, types the code into its input and submits it.
			reward.OnClick_Code();
			ObjectFinder.Seek(arg_Friends.gameObject, "[pop_input_code]", "[group_input]").GetComponent<UIInput>().value = arg_Code;
			reward.OnClick_Nomination();
			return reward;
		}

		[Fact]
		public void AFriendsInviteCodeSendsTheCodeAndGivesTheAnswersStars()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.prop_Cash = 100;
				world.Server.On<FriendUserNominationRequest>((request, paired) =>
				{
					var answer = (FriendUserNominationResponse)paired;
					// The answer raises the cash from 100 to 130.
					answer.CurrentCash = 130;
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				view_reward reward = InviteCode(friends, "424242");

				GameWorld.Step(() => UserInfoManager.prop_Cash == 130);
				Assert.Equal(424242, world.Server.Received.OfType<FriendUserNominationRequest>().Single().NominationKey);
				// The box names the 30 stars gained, which is 130 minus 100.
				Assert.Equal(string.Format(TextConvertor.Load(2734), 30), Scene.AnswerBox(world));
				// On success the check icon shows, the code button hides and the popup closes.
				Assert.True(ObjectFinder.Seek(reward.gameObject, "icon_check").activeSelf);
				Assert.False(ObjectFinder.Seek(reward.gameObject, "btn_code").activeSelf);
				Assert.False(reward.m_InputPopup.activeSelf);
			}
		}

		[Fact]
		public void AnInviteCodeAlreadyUsedIsRefusedWithItsMessage()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				world.Server.On<FriendUserNominationRequest>((request, paired) =>
				{
					var answer = (FriendUserNominationResponse)paired;
					// The answer carries a non-zero result number.
					answer.ResultNumber = 6620;
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				view_reward reward = InviteCode(friends, "424242");

				// Waits for a box with text 2763. The popup then stays open and no check icon
				// shows.
				GameWorld.Step(() => world.ConfirmBox != null && Scene.Text(world.ConfirmBox.gameObject, "lbl_Normal") == TextConvertor.Load(2763));
				Assert.True(reward.m_InputPopup.activeSelf);
				Assert.False(ObjectFinder.Seek(reward.gameObject, "icon_check").activeSelf);
			}
		}

		/// what scene 4_GamePlay holds under the friends window and scene 5_Friend keeps: the map, the town's object groups and
		/// buildings, the tools, the train, the HUD's friend card and the menu bar's friend menu
		static void FriendTownScene()
		{
			// the town's objects first: the scripts find "Objects" by name
			GameObject viewport = Scene.Root("Viewport");
			Scene.Make(viewport, "Objects");
			// The camera root is made here with Camera and tk2dCamera. Town later finds the same
			// object by its path and adds cam_Main to it.
			Scene.Root("Cameras/cam_Main", typeof(Camera), typeof(tk2dCamera));
			Scene.Town();
			Scene.Hud();
			UserInfoManager.m_CharacterIdentity = new CharacterIdentity { m_SkinNum_Hair = 1, m_SkinNum_Face = 1, m_SkinNum_Dress = 1 };
			GameObject undisposables = GameObject.Find("Undisposables");
			Scene.Labels(undisposables, "LoadingMonitor/lbl_CurrentTaskDescription");
			Scene.Make(undisposables, "LoadingMonitor/img_Background", typeof(UITexture));
			Scene.Make(undisposables, "LoadingMonitor/indicator_Loading");
			// LoadingMonitor.Initialize runs after its label, background and indicator exist.
			LoadingMonitor.Initialize();
			// Writes the archive file _asset_mandrake_.unity3d under
			// Application.persistentDataPath with one entry whose text names
			// Spine.Unity.SkeletonDataAsset by $type. The using blocks close the writer and the
			// archive, so the file is complete on disk when this method returns.
			using (var zip = new System.IO.Compression.ZipArchive(System.IO.File.Create(System.IO.Path.Combine(Application.persistentDataPath, "_asset_mandrake_.unity3d")), System.IO.Compression.ZipArchiveMode.Create))
			using (var writer = new System.IO.StreamWriter(zip.CreateEntry("1_Stand_SkeletonData.asset").Open()))
				writer.Write("{\"$type\": \"Spine.Unity.SkeletonDataAsset\"}");

			Scene.Make(viewport, "LandCollider_Map", typeof(BoxCollider2D));
			Scene.Make(viewport, "LandCollider_Map/RandomIndicator");
			Scene.Make(viewport, "UIFX/VFX");
			// The tile object, with its collider children, is registered as Prefabs/TileSet_1.
			GameObject tile = new GameObject("TileSet_1", typeof(TileSet), typeof(tk2dSprite));
			foreach (string child in new[] { "MainCollider", "PathCollider", "PathCollider_x", "PathCollider_y" })
				Scene.Make(tile, child);
			Resources.Register("Prefabs/TileSet_1", tile);
			// The map is generated with 8; the visit test's town data also has an 8 by 8 map size.
			Scene.Make(viewport, "Map", typeof(Map)).GetComponent<Map>().Generate(8);
			foreach (string group in new[] { "VFXs", "Factories", "Decoes", "BasicFactories", "Characters/UserCharacter/aniclip_Front", "Characters/Walkers", "Characters/Mandrakes", "Dandelion" })
				Scene.Make(viewport, "Objects/" + group);
			Scene.Make(viewport, "Objects/Characters/UserCharacter/aniclip_Front", typeof(Spine.Unity.SkeletonAnimation));
			// The user and friend characters each get UserCharacter, Seeker and a BehaviorTree on
			// the character object, and a SkeletonAnimation on aniclip_Front.
			Scene.Make(viewport, "Objects/Characters/UserCharacter", typeof(UserCharacter), typeof(Seeker), typeof(BehaviorDesigner.Runtime.BehaviorTree));
			Scene.Make(viewport, "Objects/Characters/FriendCharacter/aniclip_Front", typeof(Spine.Unity.SkeletonAnimation), typeof(CharacterLoader));
			Scene.Make(viewport, "Objects/Characters/FriendCharacter", typeof(UserCharacter), typeof(Seeker), typeof(BehaviorDesigner.Runtime.BehaviorTree));
			// the town hall as its prefab holds it (inactive until placed, so House.Awake sees m_IsTownHall)
			GameObject hall = Scene.Make(viewport, "Objects/Houses/TownHall");
			hall.SetActive(false);
			foreach (string part in new[] { "LandCollider", "PathCollider", "MainCollider_colorized" })
				Scene.Make(hall, part, typeof(BoxCollider2D));
			Scene.Make(hall, "Handler", typeof(Handler));
			Scene.Make(hall, "RegionChecker", typeof(RegionChecker));
			Scene.Make(hall, "AniClip/MainCollider", typeof(collider_TouchEventSender), typeof(Spine.Unity.BoundingBoxFollower));
			Scene.Make(hall, "AniClip", typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer));
			foreach (string button in new[] { "[buildcomplete]", "[complete]", "[normal]", "[accept]" })
				Scene.Make(hall, "btn_Quest/button/" + button);
			Scene.Make(hall, "btn_Quest", typeof(Animator));
			Scene.Make(hall, "view_BuildInfo/tag_Time/lbl_Text", typeof(UILabel));
			Scene.Make(hall, "view_BuildInfo/tag_Time", typeof(ctl_Tag));
			Scene.Make(hall, "view_BuildInfo/tbtn_BuildNow/lbl_Text", typeof(UILabel));
			Scene.Make(hall, "view_BuildInfo", typeof(UIPanel));
			Scene.Make(hall, "view_Eco", typeof(UIPanel), typeof(view_HouseEco));
			Scene.Make(hall, "btn_BuildComplete");
			Scene.Make(hall, "Products");
			hall.AddComponent<House>().m_IsTownHall = true;
			hall.AddComponent<Townhall>();
			hall.SetActive(true);
			foreach (string building in new[] { "Tavern", "WanderingMerchant" })
			{
				GameObject go = Scene.Make(viewport, "Objects/Buildings/" + building);
				Scene.Make(go, "AniClip", typeof(Spine.Unity.SkeletonAnimation));
				Scene.Make(go, "btn_UpgradeComplete");
				Scene.Make(go, "Upgrade");
			}
			// The merchant building made in the loop above is found again and given its Merchant
			// and two route points.
			GameObject merchant = Scene.Make(viewport, "Objects/Buildings/WanderingMerchant");
			Scene.Make(merchant, "Merchant", typeof(Merchant));
			Scene.Make(merchant, "Routes/MerchantFromPoint");
			Scene.Make(merchant, "Routes/MerchantToPoint");
			merchant.AddComponent<WanderingMerchant>();
			Scene.Make(viewport, "Objects/Buildings/Tavern", typeof(Tavern));
			Scene.Root("Tools/Rootview_Methods", typeof(rootview_Methods));
			Scene.Root("Timer", typeof(Timer));
			Scene.Root("AStar", typeof(AstarPath));
			Scene.Root("ObjectsReference", typeof(ObjectsReference));
			Scene.Root("Board", typeof(Board));
			// The train carries an AnimationClip child with a SkeletonAnimation.
			Scene.Make(Scene.Root("Misc/Train", typeof(Train)), "AnimationClip", typeof(Spine.Unity.SkeletonAnimation));

			// The group icons and the friend card are added to the rootview_UserInfo that Hud
			// made.
			foreach (string icon in new[] { "[group_inven]/img_icon", "[group_coin]/img_icon", "[group_star]/img_icon" })
				Scene.Root("UI/rootview_UserInfo/" + icon);
			GameObject card = Scene.Root("UI/rootview_UserInfo/view_Friend");
			Scene.Labels(card, "lbl_name;lbl_town_name");
			Scene.Make(card, "img_class", typeof(UISprite));
			// The menu bar gets the town view and the friend menu parts before rootview_MenuBar is
			// added to it.
			GameObject menu = Scene.Root("UI/rootview_MenuBar");
			Scene.Make(menu, "view_UserTown", typeof(Animator));
			foreach (string path in new[] { "view_UserTown/[group_center]/[btn_show_menu]", "view_UserTown/[group_left]/[btn_achieve]", "view_UserTown/[group_right]", "view_FriendMenu/[btn_friend_list]",
				"view_FriendMenu/[group_default]/[group_center]/[btn_addfriend]", "view_FriendMenu/[group_default]/[group_center]/[btn_guestbook]", "view_FriendMenu/[group_default]/[group_left]/[group_next]" })
				Scene.Make(menu, path);
			Scene.Make(menu, "view_FriendMenu/img_shadow", typeof(TweenPosition));
			Scene.Make(menu, "view_FriendMenu/[group_friend_list]", typeof(UIScrollView));
			Scene.Make(menu, "view_FriendMenu/[group_friend_list]/[group_list]", typeof(UIWrapContent));
			Scene.Labels(menu, "view_FriendMenu/[group_default]/[group_left]/[group_prev]/[group_name]/lbl_name;view_FriendMenu/[group_default]/[group_left]/[group_prev]/[group_name]/lbl_lv");
			Scene.Make(menu, "view_FriendMenu/[group_default]/[group_left]/[group_prev]/[group_check]");
			Scene.Make(menu, "view_FriendMenu/[group_default]/[group_left]/[group_prev]/img_class", typeof(UISprite));
			Scene.Root("UI/rootview_MapEditor");
			menu.AddComponent<rootview_MenuBar>();
			// The touch handler is made last.
			Scene.Root("System/Tools/GlobalTouchEventHandler", typeof(globaltouchenvethandler_City));
		}

		[Fact]
		public void VisitingAFriendBuildsHisTownFromTheUnzippedTownData()
		{
			using (var world = new GameWorld())
			{
				FriendTownScene();
				// The friend's town data holds two map pieces, a town hall of level 3 and an 8 by
				// 8 map.
				var town = new UserTownInfomation
				{
					MapPieces = new List<UserMapPiece> { new UserMapPiece(5, 3, true, BuildingTypes.NONE, 0, false), new UserMapPiece(6, 2, false, BuildingTypes.NONE, 0, false) },
					TownHallData = new UserTownHallData { Level = 3 },
					MapSize = new UserTileSize { Width = 8, Height = 8 },
					MerchantWandererHouse = new UserMerchantWandererHouse { Level = 1 },
					TreasureHallData = new UserTreasureHallData { Level = 1 },
				};
				world.Server.On<FriendUserTownInfoRequest>((request, paired) =>
				{
					var answer = (FriendUserTownInfoResponse)paired;
					var zipped = new System.IO.MemoryStream();
					// The town is serialized with protobuf into a GZip stream. Leaving the using
					// block closes that stream and finishes the GZip data before ToArray, which
					// MemoryStream allows after it is closed.
					using (var zip = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(zipped))
						ProtoBuf.Serializer.Serialize(zip, town);
					answer.UserTownInfomationBytes = zipped.ToArray();
					return answer;
				});
				rootview_Friends friends = OpenFriends(world);
				GameObject my = View(friends, "[view_myfriend]");

				MakeCity_Friend city = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
				// Visiting row 1, key 77, sends the town info request and closes the friends
				// window.
				my.GetComponent<view_myfriend>().OnClick_Visit(ObjectFinder.Seek(my, "1"));
				GameWorld.Step(() => !friends.gameObject.activeSelf);
				Assert.Equal(77, world.Server.Received.OfType<FriendUserTownInfoRequest>().Single().FriendUserKey);
				// The visit sets m_FriendInvite and keeps the unzipped town data, with the hall at
				// level 3.
				Assert.True(city.m_FriendInvite);
				Assert.Equal(3, city.m_FriendTownInfo.TownHallData.Level);

				// the train's ride ends in EmptyScene, which goes on to 5_Friend; the host builds each scene (5_Friend's objects first)
				PlayerLoopStandIn.SceneLoader = arg_Scene =>
				{
					// Every scene load goes through this loader, and only 5_Friend gets its
					// objects built before the host loads it.
					if (arg_Scene == "5_Friend")
						FriendTownScene();
					FOM.Host.Player.LoadScene(arg_Scene);
				};
				// The Step polls through both scene loads. The card then reads "Lv." with the
				// level 5 and the friend's nickname from the list row.
				GameWorld.Step(() => Scene.Text(GameObject.Find("UI"), "view_Friend", "lbl_name") == "Lv.5 Bella");
				Assert.Equal("5_Friend", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
				Assert.Equal(3, TownHallManager.prop_Level);
				Map map = GameObject.Find("Map").GetComponent<Map>();
				// Piece (5, 3, true) gives tile 5 the uid 3, flipped. Piece (6, 2, false) gives
				// tile 6 the uid 2.
				Assert.Equal(3, map.GetTileUID(5));
				Assert.True(map.GetTileFlipped(5));
				Assert.Equal(2, map.GetTileUID(6));
				Assert.Equal(77, city.m_FriendUserKey);
				Assert.Equal("Bellaville", Scene.Text(GameObject.Find("UI"), "view_Friend", "lbl_town_name"));
				// Entering the town sends one help check, for key 77.
				Assert.Equal(77, world.Server.Received.OfType<FriendUserMandGiveHelpCheckRequest>().Single().FriendUserKey);
				// Runs until the loading monitor is hidden.
				GameWorld.Step(() => !ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingMonitor").activeSelf);

				// home: the ride back goes through EmptyScene to 4_GamePlay (the town's own boot is the town tests' part)
				PlayerLoopStandIn.SceneLoader = arg_Scene =>
				{
					// This loader passes only EmptyScene to the host.
					if (arg_Scene == "EmptyScene")
						FOM.Host.Player.LoadScene(arg_Scene);
				};
				// rootview_Directing is made before the ride home starts.
				Scene.Root("UI/rootview_Directing");
				GameObject.Find("rootview_MenuBar").GetComponent<rootview_MenuBar>().OnClick_MyTown();
				GameWorld.Step(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "4_GamePlay");
				// Back home, m_FriendInvite is cleared.
				Assert.False(city.m_FriendInvite);
			}
		}

		[Fact]
		public void TheFriendCardNamesAFemaleFriendFemale()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				rootview_Friends friends = OpenFriends(world);
				GameObject my = View(friends, "[view_myfriend]");
				// The gender is set on row 1's loaded list entry before its detail is opened.
				my.GetComponent<view_myfriend>().m_FriendsList[1].Gender = (int)CharacterGender.FEMALE;

				my.GetComponent<view_myfriend>().OnClick_Detail(ObjectFinder.Seek(my, "1"));
				Assert.True(friends.m_Detail.gameObject.activeSelf);
				// The gender label shows text 1215.
				Assert.Equal(TextConvertor.Load(1215), Scene.Text(friends.m_Detail.gameObject, "[info_gender]", "Label"));
			}
		}
			/// the guest book window (prefab Prefabs/RootViews/rootview_GuestBook) with its ten bubbles, over the town's board and menus
		static rootview_GuestBook GuestBook()
		{
			Scene.Hud();
			Scene.Root("UI/rootview_MenuBar", typeof(rootview_MenuBar));
			Scene.Root("Buildings/Board", typeof(Board));
			GameObject root = Scene.Root("UI/rootview_GuestBook");
			GameObject book = Scene.Make(root, "Root/[view_guestbook]");
			Scene.Labels(book, "[window_header]/lbl_title;[group_list_page]/lbl_value");
			Scene.Make(book, "[group_list_empty]");
			GameObject list = Scene.Make(book, "[group_list]/[list]", typeof(UIScrollView));
			// Builds ten bubbles. Each has a friend side and a my side, each side with a delete
			// button and name and time labels.
			for (int i = 0; i < 10; i++)
			{
				GameObject bubble = Scene.Make(list, "bubble" + i, typeof(BoxCollider2D));
				foreach (string side in new[] { "[group_name_friend]", "[group_name_me]" })
				{
					Scene.Make(bubble, side + "/[btn_delete]");
					Scene.Labels(bubble, side + "/[group_name]/lbl_name;" + side + "/[group_name]/lbl_time");
				}
				Scene.Make(bubble, "img_bg", typeof(UISprite));
				Scene.Make(bubble, "img_fg_01");
				Scene.Labels(bubble, "lbl_body");
			}
			GameObject popup = Scene.Make(root, "Root/[view_popup]");
			// lbl_input carries both the UILabel and the UIInput that the write popup uses.
			Scene.Make(popup, "[pop_write]/[group_input]/lbl_input", typeof(UILabel), typeof(UIInput));
			Scene.Labels(popup, "[pop_write]/[group_term]/lbl_value;[pop_write]/[btn_confirm]/lbl_value");
			// The popup starts hidden.
			popup.SetActive(false);
			return root.AddComponent<rootview_GuestBook>();
		}

		/// my guest book as the server keeps it: a writing adds its entry, a removal takes it off
		static List<UserFriendGuestBookList> Entries(GameWorld arg_World)
		{
			// The server-side list that the three handlers share, starting with one entry of key
			// 11 from user 77.
			var entries = new List<UserFriendGuestBookList> { new UserFriendGuestBookList { GuestBookKey = 11, FriendUserKey = 77, NickName = "Bella", WriteText = "hi", WriteTime = "180501" } };
			arg_World.Server.On<FriendUserSearchGuestBookRequest>((request, paired) =>
			{
				var answer = (FriendUserSearchGuestBookResponse)paired;
				// The answer gets a copy, so later writes and removals do not change an answer
				// already given.
				answer.FriendSearchList = new List<UserFriendGuestBookList>(entries);
				return answer;
			});
			arg_World.Server.On<FriendUserGuestBookWriteRequest>((request, paired) =>
			{
				// A write puts key 12, from user 500 with the sent text, at the front, and sets
				// the coin to 900.
				entries.Insert(0, new UserFriendGuestBookList { GuestBookKey = 12, FriendUserKey = 500, NickName = "Me", WriteText = request.WriteText, WriteTime = "180502" });
				var answer = (FriendUserGuestBookWriteResponse)paired;
				answer.ChangedCurrency = new UserCost(CostTypes.COIN, 900);
				return answer;
			});
			arg_World.Server.On<FriendUserRemoveGuestBookRequest>((request, paired) =>
			{
				entries.RemoveAll(arg_Entry => arg_Entry.GuestBookKey == request.GuestBookKey);
				// A removal answers with the paired response unchanged.
				return paired;
			});
			// User key 500 matches the writer of the written entry, so the new entry is the user's
			// own.
			UserInfoManager.m_UserKey = 500;
			UserInfoManager.m_NickName = "Me";
			return entries;
		}

		[Fact]
		public void WritingInMyGuestBookSendsTheTextAndShowsTheNewEntry()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Entries(world);
				rootview_GuestBook book = GuestBook();
				book.Open();
				// Bubbles are sought by their guest book key, here "11".
				GameWorld.Step(() => Scene.Text(book.gameObject, "11", "lbl_body") == "hi");

				book.OnClick_Write();
				ObjectFinder.Seek(book.gameObject, "lbl_input").GetComponent<UIInput>().value = "Hello";
				book.ConfirmWrite();
				// After writing, the bubble of key 12 shows the typed text.
				GameWorld.Step(() => Scene.Text(book.gameObject, "12", "lbl_body") == "Hello");
				FriendUserGuestBookWriteRequest sent = world.Server.Received.OfType<FriendUserGuestBookWriteRequest>().Single();
				// Writing in one's own book sends one's own key, 500, and the coin falls to the
				// answer's 900.
				Assert.Equal(500, sent.FriendUserKey);
				Assert.Equal(900, UserInfoManager.prop_Coin);
				Assert.Equal("1", PlayerPrefs.GetString("LastGuestBookKey"));
			}
		}

		[Fact]
		public void DeletingAnEntryOfMyGuestBookAsksFirstThenTakesItOff()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				List<UserFriendGuestBookList> entries = Entries(world);
				// A second entry, key 10, comes after key 11.
				entries.Add(new UserFriendGuestBookList { GuestBookKey = 10, FriendUserKey = 78, NickName = "Coco", WriteText = "yo", WriteTime = "180430" });
				rootview_GuestBook book = GuestBook();
				book.Open();
				GameWorld.Step(() => Scene.Text(book.gameObject, "10", "lbl_body") == "yo");

				book.OnClick_GuestBook(ObjectFinder.Seek(book.gameObject, "11"));
				// Clicking the entry only asks; no removal request goes out before the box is
				// answered.
				Assert.Empty(world.Server.Received.OfType<FriendUserRemoveGuestBookRequest>());
				Scene.AnswerBox(world);
				Transform list = ObjectFinder.Seek(book.gameObject, "[list]").transform;
				// After the removal the first bubble is key 10 and the second bubble is hidden.
				GameWorld.Step(() => list.GetChild(0).name == "10");
				// The removal request carried key 11.
				Assert.Equal(11, world.Server.Received.OfType<FriendUserRemoveGuestBookRequest>().Single().GuestBookKey);
				Assert.False(list.GetChild(1).gameObject.activeSelf);
			}
		}
	}
}
