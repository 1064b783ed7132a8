/*
 * Loads the normal quests from world.Server into model_NormalQuest and drives accepting, condition
 * updates, completion with and without cash, and cancelling, and then an achievement from
 * completion to title. LoadQuests builds the quest list, the condition queue and the house roots
 * before the model loads, and waits for its callback. Each test registers a handler for a request
 * before the step that sends it. Answers fill in the result, the reward and the new totals, and
 * the asserts check both the request the client built and what the model, the user data and the UI
 * show afterwards. Scene trees here are built with the HouseTests helpers, where a path may name
 * its component types after '='.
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
	/// the same collection as the other engine tests, so they never run in parallel over the static
	/// managers.
	/// </summary>
	[Collection("Engine")]
	public class QuestTests
	{
		/// the quest list on the left of the town, the condition queue, and the quests loaded from the server (none done, none running)
		static void LoadQuests(GameWorld arg_World)
		{
			// the resource pool is set before anything that loads assets.
			Undisposables.m_ResourcePool = HouseTests.Make(GameObject.Find("Undisposables"), "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			HouseTests.Make(null, "Viewport/Objects/Houses");
			HouseTests.Make(null, "Viewport/Objects/BasicFactories");
			GameObject left = HouseTests.Make(arg_World.UI, "rootview_quest_LeftSide");
			// in each path string, the part after '=' names the components to add, separated by
			// commas.
			HouseTests.Build(left, "view_QuestIcons=UIGrid", "view_QuestNum/lbl_value=UILabel");
			// one icon per quest slot, up to Quest.QUESTMAX.
			for (int i = 0; i < Quest.QUESTMAX; i++)
				HouseTests.Build(left, "view_QuestIcons/icon_" + i + "/spr_MandrakeIcon=UISprite", "view_QuestIcons/icon_" + i + "/guage_Quest=UISprite", "view_QuestIcons/icon_" + i + "/spr_StateBadge=UISprite");
			left.AddComponent<rootview_quest_LeftSide>();
			// the condition queue the update test looks up by name.
			HouseTests.Make(null, "QuestConditionUpdater", typeof(QuestConditionUpdater));

			arg_World.Server.On<UserGameDataNormalQuestCompleteListRequest>((request, paired) =>
			{
				var answer = (UserGameDataNormalQuestCompleteListResponse)paired;
				// the completed list holds the single id 0.
				answer.CompleteQuestBook = new List<long> { 0 };
				return answer;
			});
			arg_World.Server.On<UserGameDataNormalQuestRunningListRequest>((request, paired) =>
			{
				var answer = (UserGameDataNormalQuestRunningListResponse)paired;
				// an empty list does not survive the wire (it reads back null): the event quest of Radi runs
				answer.RunningQuestList = new List<UserRunningQuest> { new UserRunningQuest { QuestId = 3, CompleteConditionState = new List<int> { 0, 0, 0, 0 } } };
				return answer;
			});
			// the flag takes the load result, so a failed load would leave Step waiting.
			bool loaded = false;
			MandrakeManager.Initialize();
			model_NormalQuest.Initialize();
			model_NormalQuest.LoadQuestInfo((arg_Result, arg_Params) => loaded = arg_Result);
			GameWorld.Step(() => loaded);
		}

		[Fact]
		public void AQuestMetByALevelUpIsUpdatedThroughTheQueueAndCompletedWithItsReward()
		{
			using (var world = new GameWorld())
			{
				LoadQuests(world);
				// level 1 keeps quest 1's level-2 condition unmet until the test raises it.
				UserInfoManager.prop_Level = 1;
				// offers the quests open at this level; quest 1 comes back as NEW.
				model_NormalQuest.AcceptQuest(false);
				Quest quest = model_NormalQuest.prop_list_Quest.Single(x => x.m_uid == 1);
				Assert.Equal(QuestState.NEW, quest.m_State);

				bool accepted = false;
				model_NormalQuest.AcceptQuest(quest, () => accepted = true);
				GameWorld.Step(() => accepted);
				Assert.Equal(QuestState.RUN, quest.m_State);

				// quest 1 asks for level 2: the level-up refreshes the quests, the condition goes to the server
				world.Server.On<NormalQuestConditionUpdateRequest>((request, paired) =>
				{
					var answer = (NormalQuestConditionUpdateResponse)paired;
					// -1 is the condition state the answer sets; the test waits for it on the
					// quest.
					answer.CompleteConditionState = -1;
					return answer;
				});
				UserInfoManager.prop_Level = 2;
				// refreshing the quest list re-checks conditions at the new level.
				new GameObject("tehandler_Quest").AddComponent<tehandler_Quest>().RefreshQuestList();
				// the state is DONE before the server answers; the condition state follows with
				// the answer.
				Assert.Equal(QuestState.DONE, quest.m_State);
				GameWorld.Step(() => quest.m_Conditionstate[0] == -1);
				var update = world.Server.Received.OfType<NormalQuestConditionUpdateRequest>().Single();
				// the update names quest 1, condition 0 and the value 2, the level reached; object
				// arrays compare the mixed types.
				Assert.Equal(new object[] { 1, 0, 2 }, new object[] { update.QuestId, update.CompleteConditionIndex, update.ConditionStroageSlotGroup.UserStorageSlots[0].Count });

				world.Server.On<NormalQuestCompleteRequest>((request, paired) =>
				{
					var answer = (NormalQuestCompleteResponse)paired;
					// the answer hands back the condition slots the request sent.
					answer.ChangedConditionStorageSlotGroupList = request.ConditionStorageSlotGroupList;
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 100, 0) } };
					answer.UserHouseIncreaseExp = new UserHouseIncreaseExp();
					answer.UserCharacterIncreaseExp = new UserCharacterIncreaseExp { CharacterLevel = 2, AcquireCharacterExp = 10, CharacterExp = 110 };
					// the coin total is read when the answer is built, so it is 100 above the coin
					// at that time.
					answer.CurrentCoin = UserInfoManager.prop_Coin + 100;
					return answer;
				});
				bool completed = false;
				// the coin before completing, to check the +100.
				int coin = UserInfoManager.prop_Coin;
				model_NormalQuest.CompleteQuest(quest, arg_LevelUp => completed = true);
				GameWorld.Step(() => completed);

				// QuestList 1: reward_item '1,1,100' (coin 100)
				var slot = world.Server.Received.OfType<NormalQuestCompleteRequest>().Single().AcquireRewardStorageSlotList.Single();
				Assert.Equal(new object[] { StorageTypes.CURRENCY, 1, 100 }, new object[] { slot.StorageType, slot.Id, slot.Count });
				Assert.True(model_NormalQuest.prop_dic_CompletedQuest[1]);
				// a completed quest leaves the list and is marked in the completed dictionary.
				Assert.DoesNotContain(quest, model_NormalQuest.prop_list_Quest);
				Assert.Equal(coin + 100, UserInfoManager.prop_Coin);
				// the experience total comes from the answer's CharacterExp, 110.
				Assert.Equal(110, UserInfoManager.prop_Exp);
			}
		}

		[Fact]
		public void AFailedConditionUpdateLetsTheNextOneGoAndFreesTouch()
		{
			using (var world = new GameWorld())
			{
				LoadQuests(world);
				// only the second quest is in the model's list; the first is queued without being
				// listed.
				Quest first = new Quest { m_uid = 1, m_uid_Mandrake = 101 };
				Quest second = new Quest { m_uid = 2, m_uid_Mandrake = 101 };
				model_NormalQuest.prop_list_Quest.Add(second);
				world.Server.On<NormalQuestConditionUpdateRequest>((request, paired) =>
				{
					var answer = (NormalQuestConditionUpdateResponse)paired;
					// quest 1's update fails as not running; quest 2's succeeds.
					answer.ResultNumber = request.QuestId == 1 ? (int)ErrorNumbers.NORMAL_QUEST_NOT_RUNNING : 0;
					answer.CompleteConditionState = -1;
					return answer;
				});
				QuestConditionUpdater updater = GameObject.Find("QuestConditionUpdater").GetComponent<QuestConditionUpdater>();
				updater.UpdateQuestCondition(first, 0, "GreaterEqual(Lv(),2)");
				updater.UpdateQuestCondition(second, 0, "GreaterEqual(Coin(),500)");
				// the second update still goes out and lands after the first one failed.
				GameWorld.Step(() => second.m_Conditionstate[0] == -1);

				Assert.Equal(new[] { 1, 2 }, world.Server.Received.OfType<NormalQuestConditionUpdateRequest>().Select(x => x.QuestId));
				// the main collider ends inactive after the failed update.
				Assert.False(ObjectFinder.Seek(world.UI, "rootview_MainCollider").activeSelf);
			}
		}
		/// quest 1 (Carrotty's forced quest: level 2) accepted and running
		static Quest AcceptFirstQuest()
		{
			// the same steps as the first quest test: level 1, offer, accept, wait for the
			// callback.
			UserInfoManager.prop_Level = 1;
			model_NormalQuest.AcceptQuest(false);
			Quest quest = model_NormalQuest.prop_list_Quest.Single(x => x.m_uid == 1);
			bool accepted = false;
			model_NormalQuest.AcceptQuest(quest, () => accepted = true);
			GameWorld.Step(() => accepted);
			return quest;
		}

		[Fact]
		public void CompletingAQuestWithCashSendsTheWalletAndKeepsWhatTheServerLeaves()
		{
			using (var world = new GameWorld())
			{
				LoadQuests(world);
				Quest quest = AcceptFirstQuest();
				// the wallet set here is what the request must carry.
				UserInfoManager.prop_Cash = 20;
				UserInfoManager.prop_Coin = 300;
				world.Server.On<NormalQuestCompleteWithCashRequest>((request, paired) =>
				{
					var answer = (NormalQuestCompleteWithCashResponse)paired;
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 100, 0) } };
					answer.UserHouseIncreaseExp = new UserHouseIncreaseExp();
					answer.UserCharacterIncreaseExp = new UserCharacterIncreaseExp { CharacterLevel = 1, AcquireCharacterExp = 10, CharacterExp = 10 };
					// the answer takes the quest's instant cash from the wallet and adds the 100
					// coin reward.
					answer.CurrentCash = request.CurrentCash - quest.m_InstantCash;
					answer.CurrentCoin = request.CurrentCoin + 100;
					return answer;
				});
				bool completed = false;
				model_NormalQuest.CompleteQuestWithCash(quest, arg_LevelUp => completed = true);
				GameWorld.Step(() => completed);

				// QuestList 1: cash_instant 5, reward coin 100
				var sent = world.Server.Received.OfType<NormalQuestCompleteWithCashRequest>().Single();
				// quest 1, the wallet 20 cash and 300 coin, and the 100 coin reward slot.
				Assert.Equal(new object[] { 1, 20, 300, 100 }, new object[] { sent.QuestId, sent.CurrentCash, sent.CurrentCoin, sent.AcquireRewardStorageSlotList.Single().Count });
				Assert.True(model_NormalQuest.prop_dic_CompletedQuest[1]);
				Assert.DoesNotContain(quest, model_NormalQuest.prop_list_Quest);
				// 20 - 5 = 15 cash and 300 + 100 = 400 coin.
				Assert.Equal(15, UserInfoManager.prop_Cash);
				Assert.Equal(400, UserInfoManager.prop_Coin);
			}
		}

		[Fact]
		public void CancellingAQuestDropsItAndARefusedCancelKeepsItRunning()
		{
			using (var world = new GameWorld())
			{
				LoadQuests(world);
				Quest forced = AcceptFirstQuest();
				world.Server.On<NormalQuestCancelRequest>((request, paired) =>
				{
					var answer = (NormalQuestCancelResponse)paired;
					// quest 1 is refused as a forced quest; any other quest is cancelled.
					if (request.QuestId == 1)
						answer.ResultNumber = (int)ErrorNumbers.NORMAL_QUEST_CANNOT_CACEL_FORCE_QUEST;
					return answer;
				});
				bool cancelled = false;
				model_NormalQuest.CancelQuest(forced, () => cancelled = true);
				GameWorld.Step(() => world.Server.Received.OfType<NormalQuestCancelRequest>().Any());
				// half a second more after the request, so a late callback would have shown.
				DateTime until = DateTime.Now.AddSeconds(0.5);
				GameWorld.Step(() => DateTime.Now > until);
				// a refused cancel never calls back and leaves the quest running.
				Assert.False(cancelled);
				Assert.True(model_NormalQuest.IsItRunningQuest(1));

				// quest 2 (a normal quest of Carrotty) accepted, then cancelled
				Quest normal = new Quest { m_uid = 2, m_uid_Mandrake = 101, m_Type = QuestTypes.NORMAL };
				bool accepted = false;
				model_NormalQuest.AcceptQuest(normal, () => accepted = true);
				GameWorld.Step(() => accepted);
				Assert.True(model_NormalQuest.IsItRunningQuest(2));
				model_NormalQuest.CancelQuest(normal, () => cancelled = true);
				GameWorld.Step(() => cancelled);

				// the last cancel request is for quest 2.
				Assert.Equal(2, world.Server.Received.OfType<NormalQuestCancelRequest>().Last().QuestId);
				Assert.False(model_NormalQuest.IsItRunningQuest(2));
				Assert.True(model_NormalQuest.IsItRunningQuest(1));
			}
		}
		/// the achievement window (tabs doing / complete / title, two cells each) and the reward box prefab
		static rootview_Achievement BuildAchievements(GameWorld arg_World)
		{
			// the reward box prefab, registered for the box completing an achievement opens.
			GameObject box = new GameObject("mbox_Reward");
			HouseTests.Build(box, "Root/[group_title]/lbl_title=UILabel", "Root/[group_title]/lbl_desc=UILabel", "Root/[group_contents]/[window]/[window_header]/lbl_title=UILabel",
				"Root/[group_contents]/[window]/[contents]/lbl_desc=UILabel", "Root/[group_contents]/[window]/[contents]/img_item=UISprite",
				"Root/[group_contents]/[window]/[contents]/[value]/img_icon=UISprite", "Root/[group_contents]/[window]/[contents]/[value]/lbl_value=UILabel");
			box.AddComponent<mbox_Reward>();
			Resources.Register("Prefabs/MessageBoxes/mbox_Reward", box);

			GameObject window = HouseTests.Make(arg_World.UI, "rootview_Achievement");
			// the common prefix of every path under the window.
			string w = "Root/[view_window]/";
			HouseTests.Build(window, "Root=UIPanel", w + "[group_list_num]/lbl_value=UILabel");
			string[] views = { "view_doing", "view_complete", "view_title" };
			for (int i = 0; i < 3; i++)
			{
				// tabs are named "0" to "2", the names the test's OnClick_Tab objects carry.
				HouseTests.Build(window, w + "[window_tab]/" + i + "/icon=UISprite", w + "[window_tab]/" + i + "/lbl_title=UILabel", w + "[window_tab]/" + i + "/fg", w + "[window_tab]/" + i + "/new");
				string v = w + "[views]/" + views[i];
				// each view object gets the component of its own name, such as view_doing.
				HouseTests.Build(window, v + "=" + views[i], v + "/[group_list]=UIScrollView,UIPanel", v + "/[group_list]/contents=UIWrapContent", v + "/[vew_empty]", v + "/[vew_filter]");
				// only the title view has the label of the title in use.
				if (i == 2)
					HouseTests.Build(window, v + "/[use_title]=UILabel");
				// the lists scroll vertically.
				ObjectFinder.Seek(window, views[i], "[group_list]").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
				for (int c = 0; c < 2; c++)
				{
					// a doing cell is one achievement, a title cell two titles
					string e = v + "/[group_list]/contents/cell_" + c + "/";
					if (i == 2)
						HouseTests.Build(window, e + "t_0/lbl_desc=UILabel", e + "t_1/lbl_desc=UILabel");
					else
						HouseTests.Build(window, e + "[group_enable]/lbl_title=UILabel", e + "[group_enable]/lbl_desc=UILabel", e + "[group_enable]/lbl_current=UILabel", e + "[group_enable]/bg=UISprite",
							e + "[group_enable]/[btn_get]/lbl_visit=UILabel", e + "[group_enable]/icon_reward=UISprite", e + "[group_enable]/lbl_reward=UILabel");
				}
			}
			return window.AddComponent<rootview_Achievement>();
		}

		static GameObject Cell(rootview_Achievement arg_Window, string arg_View)
		{
			// the first cell under the view's contents.
			return ObjectFinder.Seek(arg_Window.gameObject, arg_View, "contents").transform.GetChild(0).gameObject;
		}

		[Fact]
		public void AnAchievementWhoseConditionIsMetIsCompletedAndChosenAsTitle()
		{
			using (var world = new GameWorld())
			{
				Undisposables.m_ResourcePool = HouseTests.Make(GameObject.Find("Undisposables"), "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
				HouseTests.Make(null, "AudioManager", typeof(AudioManager));
				rootview_Methods methods = HouseTests.Make(null, "Tools/Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>();
				// the menu badge object the achievement check turns on and off.
				methods.m_MenuBarNew = new GameObject("lbl_Badge");
				methods.m_AchievementCompleteBitList = new SyleRen.BitList(null);
				// loads the achievement data before any check.
				methods.SettingData();
				// AchievementList 2: DecoBuyCount(0,3), reward 5 stars
				UserInfoManager.m_DecoBuyCount = 3;
				// the deco count already meets the 3 needed, so the check lights the badge.
				methods.IsNew("etc_deco");
				Assert.True(methods.m_MenuBarNew.activeSelf);

				rootview_Achievement window = BuildAchievements(world);
				// the tab object's name "0" picks the doing view.
				window.OnClick_Tab(new GameObject("0"));
				GameObject doing = Cell(window, "view_doing");
				// the cell is named for achievement 2, shows its ready background and the count
				// 3/3.
				Assert.Equal(new[] { "2", "rect_03_01", "3/3" }, new[] { doing.name, ObjectFinder.Seek(doing, "bg").GetComponent<UISprite>().spriteName, ObjectFinder.Seek(doing, "lbl_current").GetComponent<UILabel>().text });

				world.Server.On<CompleteAchievementListRequest>((request, paired) =>
				{
					var answer = (CompleteAchievementListResponse)paired;
					// the answer pays 5 of currency 2, the achievement's 5 stars.
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 2, 5, 0) } };
					return answer;
				});
				int cash = UserInfoManager.prop_Cash;
				window.GetComponentInChildren<view_doing>().OnClick_Get(doing);
				// waits on bit 1 of the completion list, the bit this test expects achievement 2
				// to set.
				GameWorld.Step(() => methods.m_AchievementCompleteBitList.IsEnable(1));
				var sent = world.Server.Received.OfType<CompleteAchievementListRequest>().Single();
				// the request names achievement 2 and a reward slot of id 2, count 5.
				Assert.Equal(new object[] { 2, 2, 5 }, new object[] { sent.AchievementId, sent.AcquireRewardStorageSlotList.Single().Id, sent.AcquireRewardStorageSlotList.Single().Count });
				Assert.Equal(cash + 5, UserInfoManager.prop_Cash);
				// with nothing left to collect, the badge is cleared.
				Assert.False(methods.m_MenuBarNew.activeSelf);

				window.OnClick_Tab(new GameObject("2"));
				// a title cell holds two titles; the first is achievement 2's.
				GameObject title = Cell(window, "view_title").transform.GetChild(0).gameObject;
				Assert.Equal(new[] { "2", "Decorator" }, new[] { title.name, ObjectFinder.Seek(title, "lbl_desc").GetComponent<UILabel>().text });
				window.GetComponentInChildren<view_title>().OnClick_Title(title);
				// waits until the chosen title is saved as my achievement.
				GameWorld.Step(() => UserInfoManager.m_Achievement == 2);
				// the view's title label shows the title now in use.
				Assert.Equal("Decorator", ObjectFinder.Seek(window.gameObject, "view_title", "[use_title]").GetComponent<UILabel>().text);
			}
		}
	}
}
