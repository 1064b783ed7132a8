/*
 * Builds the side panel of the hotdog minigame: the two running characters, the reward ladder, the
 * score digits and a talk bubble. SetReward reads the reward tiers from the local database and
 * marks those today's best score has already reached. It stores the tier scores in rewardScores
 * and the highest reached tier in currentRewardIndex, which Score then advances during play.
 * SetReward must run before Score, because Score reads rewardScores. The newReward flag is cleared
 * by SetPair and set by Score when a new tier is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using ShareLogic;
using Spine;
using Spine.Unity;
using VELROVIK;
using IgaworksUnityAOS;

public class view_info : MonoBehaviour
{
	private UILabel scoreLbl;
	/// <summary>
	/// Tier thresholds in query row order, filled by SetReward; list child i shows tier i.
	/// </summary>
	private List<int> rewardScores;
	/// <summary>
	/// Index of the highest tier reached so far; -1 means none.
	/// </summary>
	private int currentRewardIndex = -1;
	/// <summary>
	/// Once set, every later SetScore call gets red digits until SetPair clears the flag.
	/// </summary>
	private bool newReward;

	public void SetPair(int index, int mandrakeUid, int hotdogNumber)
	{
		var character = transform.Find("pair").GetChild(index).Find("character").GetComponent<SkeletonAnimation>();
		if (character.SkeletonDataAsset == null)
		{
			character.GetComponent<CharacterLoader>().Load();
		}

		SpineHelper.ChangeMandrakeAvatar(character, mandrakeUid, true);
		character.state.SetAnimation(0, "running_hotdog", true);
		// A time scale of zero holds the running animation still until the game drives it.
		character.timeScale = 0;

		// hotdogNumber is zero-based, so 0 selects part "3_hotdog1".
		var skeletonName = string.Format("3_hotdog{0}", hotdogNumber + 1);
		SpineHelper.SwapAvatarPart(character, SpineHelper.AvatarPart.WEAPON, skeletonName);

		Reset();
	}

	public void Score(int score)
	{
		// Checks that a next tier exists, then whether the score reaches it; only one tier can
		// advance per call. Example: tiers [10,20,30], index -1, score 12 gives Count 3 ≥ 1 and 12
		// ≥ 10, so index becomes 0.
		if (rewardScores.Count >= currentRewardIndex + 2 && score >= rewardScores[currentRewardIndex + 1])
		{
			newReward = true;
			currentRewardIndex++;

			var list = transform.Find("view_reward").Find("[list]");
			var item = list.GetChild(currentRewardIndex);
			item.gameObject.SetActive(true);

			var lblScore = item.Find("lbl_score").GetComponent<UILabel>();
			var imgBGItem = item.Find("[group_icon]").Find("img_bg").GetComponent<UISprite>();

			var imgIcon = item.Find("img_icon").gameObject;
			var imgBG = item.Find("img_bg").GetComponent<UISprite>();

			imgIcon.SetActive(true);
			// Same reached-tier colours and sprite that SetReward uses.
			imgBG.color = new Color(0.7911111f, 1.0088888f, 1f);
			lblScore.color = new Color(0f, 0f, 200f/255f, 0.627451f);
			imgBGItem.spriteName = "rect_05_05";
		}

		transform.Find("score").GetComponent<view_score>().SetScore(score, newReward);
	}

	public void ShowScore(bool show)
	{
		transform.Find("score").gameObject.SetActive(show);
	}

	public void SetReward()
	{
		rewardScores = new List<int>();
		currentRewardIndex = -1;
		var todayScore = MinigameManager.GetScore_Today( MiniGameTypes.HOTDOG );
		var list = transform.Find("view_reward").Find("[list]");
		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MiniGameList", "game_id = " + (int) MiniGameTypes.HOTDOG, false, "score", "reward_item");
		var index = 0;

		while (query.Step())
		{
			rewardScores.Add(query.GetInteger("score"));
			// Rows are visited in order, so the index ends at the last row whose score today's
			// score meets.
			if (todayScore >= query.GetInteger("score"))
			{
				currentRewardIndex = index;
			}
			
			var item = list.GetChild(index);
			item.gameObject.SetActive(true);

			var imgIcon = item.Find("[group_icon]").Find("img_icon").GetComponent<UISprite>();
			var lblValue = item.Find("[group_icon]").Find("lbl_value").GetComponent<UILabel>();
			var imgBGItem = item.Find("[group_icon]").Find( "img_bg" ).GetComponent<UISprite>();

			var storageSlot = InventoryManager.GetUserStorageSlotList(query.GetString("reward_item"))[0];

			Undisposables.m_ResourcePool.SetSprite(imgIcon, storageSlot.StorageType, storageSlot.Id, false);
			lblValue.text = storageSlot.Count.ToString();
			// Badge widens with the digit count: 1500 gives 55, 500 gives 45, 50 gives 35.
			imgBGItem.width = storageSlot.Count > 1000 ? 55 : storageSlot.Count > 100 ? 45 : 35;

			var lblScore = item.Find("lbl_score").GetComponent<UILabel>();
			lblScore.text = string.Format(TextConvertor.Load(3308), query.GetInteger("score"));

			var imgIconResult = item.Find("img_icon").gameObject;
			var imgBG = item.Find("img_bg").GetComponent<UISprite>();
			imgIconResult.SetActive(todayScore >= query.GetInteger("score"));
			
			imgBG.color = todayScore >= query.GetInteger("score") ? new Color(0.7911111f, 1.0088888f, 1f) : new Color(1.1333333f, 0.7911111f, 0.7911111f);
			lblScore.color = todayScore >= query.GetInteger("score") ? new Color(0f, 0f, 200f/255f, 0.627451f) : new Color(0.8888889f, 0f, 0f, 0.627451f);
			imgBGItem.spriteName = todayScore >= query.GetInteger("score") ? "rect_05_05" : "rect_05_04";

			index++;
		}

		// Hides leftover list slots beyond the number of tiers returned.
		for(var i = index; i < list.childCount; i++)
		{
			list.GetChild(i).gameObject.SetActive(false);
		}

		// Height Reset
		var window = transform.Find("view_reward").Find("[window]").Find("frame_Normal").GetComponent<UISprite>();
		// One 60-unit row per tier plus 55 for the frame, so 3 tiers gives 235.
		window.height = (index * 60) + 55;

		query.Release();
	}

	public void ShowTalk(int id)
	{
		transform.Find("talk").gameObject.SetActive(true);

		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HotdogTalk", string.Format("mandId = {0}", id), false, "count(mandid) count");
		query.Step();
		// The integer overload of Random.Range excludes its maximum, so the result runs from 1 up
		// to count minus 1.
		var index = Random.Range(1, query.GetInteger("count"));
		query.Release();

		var label = transform.Find("talk").Find("bg").Find("lbl").GetComponent<UILabel>();

		// Steps a second query forward index times, leaving it on that row of text.
		query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HotdogTalk", string.Format("mandId = {0}", id), false, "txt");
		for (var i = 0; i < index; ++i)
		{
			query.Step();
		}
		label.text = query.GetString("txt");

		query.Release();
	}

	public void HideTalk()
	{
		transform.Find("talk").gameObject.SetActive(false);
	}

	private void Reset()
	{
		newReward = false;
	}
}
