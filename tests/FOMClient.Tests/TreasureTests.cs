using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;
using static FOMClient.Tests.FactoryTests;

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class TreasureTests
	{
		[Fact]
		public void AMerchantQuestCompletedWithEnoughResourcesTakesThemFromTheInventory()
		{
			using (var world = new GameWorld())
			{
				innerpopup_MerchantQuestDetail detail = Merchant();
				InventoryManager.SetResource(1, 5, 3);
				world.Server.On<MerchantWandererQuestCompleteRequest>((request, paired) =>
				{
					var answer = (MerchantWandererQuestCompleteResponse)paired;
					UserItem used = request.UseTradeItemList.Single();
					answer.ChangedUseTradeItemList = new List<UserItem> { new UserItem(used.StorageSlotKey, used.Id, 5 - used.Count) };
					answer.RewardUnitList = new List<RewardNormalTypeResultUnit> { new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot(RewardTypes.CURRENCY, -1, 1, 300, 0) } };
					return answer;
				});

				detail.Initialize(1);
				detail.Onclick_Complete();
				GameWorld.Step(() => InventoryManager.GetResourceAmount(1) == 2);
				UserItem sent = world.Server.Received.OfType<MerchantWandererQuestCompleteRequest>().Single().UseTradeItemList.Single();
				Assert.Equal((3, 1, 3), (sent.StorageSlotKey, sent.Id, sent.Count));
				Assert.Equal(1300, UserInfoManager.prop_Coin);
				Assert.Equal("Bread and embroidery", Label(RootviewDictionary.WanderingMerchant.gameObject, "view_List", "Row_0", "view_Text", "lbl_Normal"));
			}
		}

		[Fact]
		public void AMerchantQuestWithTooFewResourcesIsRefusedBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				innerpopup_MerchantQuestDetail detail = Merchant();
				InventoryManager.SetResource(1, 2, 3);

				detail.Initialize(1);
				detail.Onclick_Complete();
				GameWorld.Step(() => true);
				Assert.Empty(world.Server.Received);
				Assert.Equal("(2/3)", Label(detail.gameObject, "Row_0", "lbl_Count"));
			}
		}

		// ---- the scene's part: the objects the scripts seek

		/// the merchant on the map with quests 1 and 2, and his window (Prefabs/Rootviews/rootview_WanderingMerchant)
		/// opened on the detail of a quest
		static innerpopup_MerchantQuestDetail Merchant()
		{
			Hud();
			new GameObject("Timer").AddComponent<Timer>();
			rootview_Methods methods = Make(new GameObject("Tools"), "Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>();
			methods.m_AchievementCompleteBitList = new SyleRen.BitList(null);
			methods.SettingData();
			GameObject viewport = new GameObject("Viewport");
			GameObject.Find("Objects").transform.SetParent(viewport.transform);
			Make(viewport, "Objects/Buildings/WanderingMerchant", typeof(WanderingMerchant)).GetComponent<WanderingMerchant>().m_UidList = new List<int> { 1, 2 };

			GameObject root = Make(GameObject.Find("UI"), "rootview_WanderingMerchant/Root");
			foreach (string part in new[] { "view_Upgrading/btn_TextIcon/lbl_Normal", "view_Upgrading/lbl_desc", "view_Request/lbl_Normal_Time", "view_NotArrived/lbl_Normal_Time" })
				Make(root, part);
			Make(root, "view_Upgrading/[group_progress]/pb_bar", typeof(UISprite));
			for (int i = 0; i < 3; i++)
			{
				GameObject row = Make(root, "view_Request/view_List/Row_" + i);
				foreach (string part in new[] { "view_Completed", "view_Process/Cell_0/lbl_Normal", "view_Process/view_Text/lbl_Normal" })
					Make(row, part);
				Make(row, "view_Process/Cell_0/spr_reward", typeof(UISprite));
			}
			GameObject detail = Make(root, "innerpopup_MerchantQuestDetail/Root");
			foreach (string part in new[] { "view_Reward/Cell_0/lbl_Normal", "btn_TextIcon" })
				Make(detail, part);
			foreach (string part in new[] { "view_Reward/Cell_0/spr_Resource", "[window]/frame_Normal", "[window]/frame_Normal_2", "[window]/frame_Normal_3" })
				Make(detail, part, typeof(UISprite));
			Make(detail, "Label", typeof(UILabel));
			for (int i = 0; i < 4; i++)
			{
				GameObject row = Make(detail, "view_List/Row_" + i);
				Make(row, "lbl_Normal");
				Make(row, "lbl_Count");
				Make(row, "spr_Check");
				foreach (string part in new[] { "spr_Resource", "spr_Count_bg", "frame_bg" })
					Make(row, part, typeof(UISprite));
			}
			rootview_WanderingMerchant view = root.transform.parent.gameObject.AddComponent<rootview_WanderingMerchant>();
			view.Initialize();
			return detail.transform.parent.gameObject.AddComponent<innerpopup_MerchantQuestDetail>();
		}
	}
}
