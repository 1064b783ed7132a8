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
	public class QuestTests
	{
		/// the quest list on the left of the town, the condition queue, and the quests loaded from the server (none done, none running)
		static void LoadQuests(GameWorld arg_World)
		{
			Undisposables.m_ResourcePool = HouseTests.Make(GameObject.Find("Undisposables"), "AssetResourcePool", typeof(AssetResourcePool)).GetComponent<AssetResourcePool>();
			HouseTests.Make(null, "Viewport/Objects/Houses");
			HouseTests.Make(null, "Viewport/Objects/BasicFactories");
			GameObject left = HouseTests.Make(arg_World.UI, "rootview_quest_LeftSide");
			HouseTests.Build(left, "view_QuestIcons=UIGrid", "view_QuestNum/lbl_value=UILabel");
			for (int i = 0; i < Quest.QUESTMAX; i++)
				HouseTests.Build(left, "view_QuestIcons/icon_" + i + "/spr_MandrakeIcon=UISprite", "view_QuestIcons/icon_" + i + "/guage_Quest=UISprite", "view_QuestIcons/icon_" + i + "/spr_StateBadge=UISprite");
			left.AddComponent<rootview_quest_LeftSide>();
			HouseTests.Make(null, "QuestConditionUpdater", typeof(QuestConditionUpdater));

			arg_World.Server.On<UserGameDataNormalQuestCompleteListRequest>((request, paired) =>
			{
				var answer = (UserGameDataNormalQuestCompleteListResponse)paired;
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
				UserInfoManager.prop_Level = 1;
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
					answer.CompleteConditionState = -1;
					return answer;
				});
				UserInfoManager.prop_Level = 2;
				new GameObject("tehandler_Quest").AddComponent<tehandler_Quest>().RefreshQuestList();
				Assert.Equal(QuestState.DONE, quest.m_State);
				GameWorld.Step(() => quest.m_Conditionstate[0] == -1);
				var update = world.Server.Received.OfType<NormalQuestConditionUpdateRequest>().Single();
				Assert.Equal(new object[] { 1, 0, 2 }, new object[] { update.QuestId, update.CompleteConditionIndex, update.ConditionStroageSlotGroup.UserStorageSlots[0].Count });

				world.Server.On<NormalQuestCompleteRequest>((request, paired) =>
				{
					var answer = (NormalQuestCompleteResponse)paired;
					answer.ChangedConditionStorageSlotGroupList = request.ConditionStorageSlotGroupList;
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 100, 0) } };
					answer.UserHouseIncreaseExp = new UserHouseIncreaseExp();
					answer.UserCharacterIncreaseExp = new UserCharacterIncreaseExp { CharacterLevel = 2, AcquireCharacterExp = 10, CharacterExp = 110 };
					answer.CurrentCoin = UserInfoManager.prop_Coin + 100;
					return answer;
				});
				bool completed = false;
				int coin = UserInfoManager.prop_Coin;
				model_NormalQuest.CompleteQuest(quest, arg_LevelUp => completed = true);
				GameWorld.Step(() => completed);

				// QuestList 1: reward_item '1,1,100' (coin 100)
				var slot = world.Server.Received.OfType<NormalQuestCompleteRequest>().Single().AcquireRewardStorageSlotList.Single();
				Assert.Equal(new object[] { StorageTypes.CURRENCY, 1, 100 }, new object[] { slot.StorageType, slot.Id, slot.Count });
				Assert.True(model_NormalQuest.prop_dic_CompletedQuest[1]);
				Assert.DoesNotContain(quest, model_NormalQuest.prop_list_Quest);
				Assert.Equal(coin + 100, UserInfoManager.prop_Coin);
				Assert.Equal(110, UserInfoManager.prop_Exp);
			}
		}

		[Fact]
		public void AFailedConditionUpdateLetsTheNextOneGoAndFreesTouch()
		{
			using (var world = new GameWorld())
			{
				LoadQuests(world);
				Quest first = new Quest { m_uid = 1, m_uid_Mandrake = 101 };
				Quest second = new Quest { m_uid = 2, m_uid_Mandrake = 101 };
				model_NormalQuest.prop_list_Quest.Add(second);
				world.Server.On<NormalQuestConditionUpdateRequest>((request, paired) =>
				{
					var answer = (NormalQuestConditionUpdateResponse)paired;
					answer.ResultNumber = request.QuestId == 1 ? (int)ErrorNumbers.NORMAL_QUEST_NOT_RUNNING : 0;
					answer.CompleteConditionState = -1;
					return answer;
				});
				QuestConditionUpdater updater = GameObject.Find("QuestConditionUpdater").GetComponent<QuestConditionUpdater>();
				updater.UpdateQuestCondition(first, 0, "GreaterEqual(Lv(),2)");
				updater.UpdateQuestCondition(second, 0, "GreaterEqual(Coin(),500)");
				GameWorld.Step(() => second.m_Conditionstate[0] == -1);

				Assert.Equal(new[] { 1, 2 }, world.Server.Received.OfType<NormalQuestConditionUpdateRequest>().Select(x => x.QuestId));
				Assert.False(ObjectFinder.Seek(world.UI, "rootview_MainCollider").activeSelf);
			}
		}
	}
}
