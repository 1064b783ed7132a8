/*
 * Tracks each minigame's score for today and its all-time best score, both as reported by the
 * server, and reports finished games. request_MiniGameCheckRequest fetches the score list, fills
 * both dictionaries, records when today's scores reset, and then calls the continuation passed to
 * Initialize. Result sends a score to the server only when it beats today's stored score;
 * otherwise a failure box with a retry callback is shown. Rewards from the server are added to the
 * inventory and shown one box at a time, with each closing box opening the next. Initialize must
 * run first, because it stores the continuation and the audio manager that both display paths use.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK;

using System;
using ShareLogic;
using SyleRen;
using SyleRen.Network;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

using VELROVIK.ShareDataFormat;



public class MinigameManager
{
	/// <summary>
	/// Local time when today's scores should be zeroed. Each successful response sets it to
	/// DateTime.Now plus the server's NextInitTime, so it stays at DateTime.MinValue until the
	/// first response.
	/// </summary>
	static DateTime RefreshTime;

	/// <summary>
	/// Entries exist only for game types the server has reported. GetScore_Today, GetScore_Best and
	/// GetRewardCount throw KeyNotFoundException for any other type.
	/// </summary>
	static Dictionary<MiniGameTypes, long> scores_Today = new Dictionary<MiniGameTypes, long>();
	static Dictionary<MiniGameTypes, long> scores_Best = new Dictionary<MiniGameTypes, long>();

	/// <summary>
	/// Continuation called with true after a successful check response only; a failed check never
	/// calls it.
	/// </summary>
	static Execution.Delegate next;

	public static void Initialize( Execution.Delegate arg_Next )
	{
		next = arg_Next;
		// Needs an active object named AudioManager in the scene, or GetComponent is called on
		// null and throws.
		audioManager = GameObject.Find( "AudioManager" ).GetComponent<AudioManager>();
	}

	public static void Refresh()
	{
		// Zeros today's scores and keeps the best scores. RefreshTime is not advanced here, so
		// every call after the reset time zeros again until a new server response moves it
		// forward.
		if(DateTime.Now >= RefreshTime)
		{
			// The keys are copied first because writing to the dictionary while enumerating its
			// own Keys collection invalidates that enumerator.
			var lists = new List<MiniGameTypes> (scores_Today.Keys);
			for (int i = 0; i < lists.Count; ++i)
				scores_Today[lists[i]] = 0;
		}
	}

	public static long GetScore_Today( MiniGameTypes arg_Type )
	{
		return scores_Today[arg_Type];
	}

	public static long GetScore_Best( MiniGameTypes arg_Type )
	{
		return scores_Best[arg_Type];
	}

	public static void Result( MiniGameTypes arg_Type, long arg_Score )
	{
		request_MiniGameCompleteRequest(arg_Type, arg_Score);
	}

	public static void request_MiniGameCheckRequest()
	{
		var p = new MiniGameCheckRequest();
		// Every successful response stores a new serial, and the next request carries that serial.
		p.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;

		Undisposables.m_NetworkManager.Send<MiniGameCheckRequest, MiniGameCheckResponse>( p, response_MiniGameCheckResponse );
	}

	static void response_MiniGameCheckResponse( BinaryPacket<MiniGameCheckResponse> packet )
	{
		Debug.Log("* MiniGameCheckResponse : " + (MiniGameCheckResponse.Result)packet.Data.ResultNumber);

		// Only a zero result is treated as success; any other result is logged and nothing else
		// changes.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// NextInitTime is a span added to the current time. For example, a 3-hour span
			// received at 21:00 gives a reset at 00:00.
			RefreshTime = DateTime.Now + packet.Data.NextInitTime;

			Debug.Log( RefreshTime);
			Debug.Log( "packet.Data.MiniGameList.Count = " + packet.Data.MiniGameList.Count );
			for (int i = 0; i < packet.Data.MiniGameList.Count; ++i)
			{
				Debug.Log( "TodayMaxScore / " + packet.Data.MiniGameList[i].TodayMaxScore );
				Debug.Log( "MaxScore / " + packet.Data.MiniGameList[i].MaxScore );

				// Insert-or-update, so repeated check responses overwrite the earlier values
				// instead of throwing on duplicate keys.
				if (scores_Today.ContainsKey( packet.Data.MiniGameList[i].GameType ))
					scores_Today[packet.Data.MiniGameList[i].GameType] = packet.Data.MiniGameList[i].TodayMaxScore;
				else
					scores_Today.Add( packet.Data.MiniGameList[i].GameType, packet.Data.MiniGameList[i].TodayMaxScore );

				if (scores_Best.ContainsKey( packet.Data.MiniGameList[i].GameType ))
					scores_Best[packet.Data.MiniGameList[i].GameType] = packet.Data.MiniGameList[i].MaxScore;
				else
					scores_Best.Add( packet.Data.MiniGameList[i].GameType, packet.Data.MiniGameList[i].MaxScore );
			}

			if (next != null)
				next(true);
		}
		else
		{
			Debug.Log( "MiniGameCompleteResponse " + (MiniGameCompleteResponse.Result)packet.Data.ResultNumber );
		}
	}

	/// <summary>
	/// The last submitted score, kept across the network round trip for the text of the failure box
	/// and the reward boxes.
	/// </summary>
	static long score = 0;
	static AudioManager audioManager;

	static void request_MiniGameCompleteRequest( MiniGameTypes arg_Type, long arg_Score )
	{
		score = arg_Score;

		// True only when the score is strictly higher than today's stored score. With today at
		// 120, a score of 120 opens the failure box and a score of 121 is sent to the server.
		if (GetRewardCount( arg_Type, arg_Score )) 
		{
			var p = new MiniGameCompleteRequest();
			p.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			p.GameType = arg_Type;
			p.Score = arg_Score;

			Undisposables.m_NetworkManager.Send<MiniGameCompleteRequest, MiniGameCompleteResponse> (p, response_MiniGameCompleteResponse);
		} 
		else
		{
			ShowResult();
		}
	}

	static void response_MiniGameCompleteResponse( BinaryPacket<MiniGameCompleteResponse> packet )
	{
		Debug.Log("* MiniGameCompleteResponse : " + (MiniGameCompleteResponse.Result)packet.Data.ResultNumber);

		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// The indexer inserts missing keys, so this also works for a type that has no check
			// entry yet.
			scores_Best[packet.Data.MiniGame.GameType] = packet.Data.MiniGame.MaxScore;
			scores_Today[packet.Data.MiniGame.GameType] = packet.Data.MiniGame.TodayMaxScore;

			RefreshTime = DateTime.Now + packet.Data.NextInitTime;
			Debug.Log( RefreshTime);

			Debug.Log( "MaxScore / " + packet.Data.MiniGame.MaxScore );
			Debug.Log( "TodayMaxScore / " + packet.Data.MiniGame.TodayMaxScore );

			// Each reward is added to the inventory before any box is shown, so closing the boxes
			// early does not lose items.
			foreach (var reward in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(reward);
				Debug.Log(reward.AcquireRewardSlot.RewardType + " / " + reward.AcquireRewardSlot.RewardId + " / " + reward.AcquireRewardSlot.RewardCount);			
			}

			// ShowReward only passes arg_Score along its recursion; the text it displays uses the
			// static score field.
			ShowReward(packet.Data.RewardUnitList, packet.Data.MiniGame.LastRewardScore);
		}
		else
		{
			Debug.Log( "MiniGameCompleteResponse " + (MiniGameCompleteResponse.Result)packet.Data.ResultNumber );
		}
	}

	static void ShowResult()
	{
		// Two callbacks go with the two button texts: the first starts a new game through the
		// HotdogShop view, and the second does nothing.
		audioManager.PlayFX("17_FXS_hotdog_fail");

		List< mbox_Window_Confirm.OnEndDelegate > l_Delegates = new List< mbox_Window_Confirm.OnEndDelegate >();
		l_Delegates.Add( delegate()
		{
			RootviewDictionary.HotdogShop.NewGame();
		});
		l_Delegates.Add( delegate(){} );
		MessageBoxManager.ShowMessageBox( MessageBoxManager.Type.CONFIRM_BOTTOM,
			string.Format(TextConvertor.Load(3303), score),
			TextConvertor.Load(3304),
			TextConvertor.Load(3305),
			l_Delegates);
	}

	static bool GetRewardCount(MiniGameTypes arg_Type, long arg_Score)
	{
		bool isReward = false;

		if(arg_Score > scores_Today[arg_Type])
			isReward = true;

		return isReward;
	}

	static void ShowReward(List<RewardNormalTypeResultUnit> rewardUnitList, long arg_Score)
	{
		// An empty list falls back to the failure box. The recursive call below reaches this case
		// after the last reward, so the reward sequence also ends with this box.
		if(rewardUnitList.Count == 0)
		{
			ShowResult();
			return;
		}

		audioManager.PlayFX("8_FXS_ui_levelup");

		// Handles only the head of the list. The list is the packet's own list and is shortened in
		// place before each recursive call.
		RewardNormalTypeResultUnit reward = rewardUnitList[0];
		if(reward.AcquireRewardSlot.RewardType != RewardTypes.NONE)
		{
			var messageBoxReward = MessageBoxManager.ShowRewardBox();
			messageBoxReward.m_Close = false;
			messageBoxReward.SetReward(reward.AcquireRewardSlot.RewardType, reward.AcquireRewardSlot.ItemId, reward.AcquireRewardSlot.ItemCount);
			messageBoxReward.SetTitle(string.Empty, string.Empty, false);	
			
			messageBoxReward.SetContents(TextConvertor.Load(3307),  string.Format(TextConvertor.Load(3306), score));
			// The next reward is shown only when this box's delegate runs, which puts the boxes in
			// sequence rather than stacking them.
			messageBoxReward.SetDelegate(delegate(){ 
				rewardUnitList.RemoveAt(0);
				ShowReward(rewardUnitList, arg_Score);

			});
		}
		else
		{
			// Entries of type NONE are dropped without a box, but the level-up sound above has
			// already played for them.
			rewardUnitList.RemoveAt(0);
			ShowReward(rewardUnitList, arg_Score);
		}
	}
}
