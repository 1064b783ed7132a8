/*
 * Runs the exploration screen for one treasure entry. Show builds the view once through
 * Initialize, then resets the log and event markers with Clear, fills the title, background and
 * member slots, and lets Refresh choose between scrolling and finished display. While scrolling,
 * Update moves the background tiles and calls SetProgress every frame. SetProgress turns the time
 * left into a fraction done and reveals event results up to that fraction through SetEventResult,
 * which appends log rows, reward markers and dialogue bubbles. The finish button asks for cash and
 * sends a request; a successful response squeezes the time left into three seconds and speeds up
 * the animation.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class view_TreasureStage : MonoBehaviour
{
	/// <summary>
	/// Each tile moves left by speed × 30 × deltaTime, so at speed 1 it moves 30 units per second
	/// and at speed 5 it moves 150. A tile past x = -1400 is placed 1497 units to the right of its
	/// partner. Tile 0's partner is tile 1, and every other index's partner is tile 0.
	/// </summary>
	private void Update()
	{
		if (!this.m_Scroll)
		{
			return;
		}
		for (int i = 0; i < this.m_Textures.Length; i++)
		{
			this.m_Textures[i].transform.localPosition += Vector3.left * (this.m_ScrollSpeed * Time.deltaTime * 30f);
			if (this.m_Textures[i].transform.localPosition.x < -1400f)
			{
				Vector3 position = this.m_Textures[(i != 0) ? 0 : 1].transform.localPosition + Vector3.right * 1497f;
				this.m_Textures[i].transform.localPosition = position;
			}
		}
		// SetProgress runs only from here, so the gauge, timer, cost and event reveal stop
		// updating once Refresh clears m_Scroll.
		this.SetProgress();
	}

	/// <summary>
	/// Caches every child lookup by its hierarchy path; the other methods use these fields without
	/// checks, so this must run first, which Show does on first use.
	/// </summary>
	public void Initialize()
	{
		this.m_Initialized = true;
		this.m_ResourcePool = Undisposables.m_ResourcePool;
		this.view_Indicators = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_Indicator]"
		});
		this.view_Gauge = ObjectFinder.Seek(this.view_Indicators, new string[]
		{
			"[event_gauge]"
		}).GetComponent<UIProgressBar>();
		this.m_Time = ObjectFinder.Seek(this.view_Indicators, new string[]
		{
			"[event_desc]",
			"lbl_value"
		}).GetComponent<UILabel>();
		this.m_Cost = ObjectFinder.Seek(this.view_Indicators, new string[]
		{
			"[event_desc]",
			"[btn_complete]",
			"lbl"
		}).GetComponent<UILabel>();
		this.m_BtnComplete = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_Indicator]",
			"[event_desc]",
			"[btn_complete]"
		});
		this.m_BtnExit = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[Title]",
			"[btn_close]"
		}).GetComponent<UIButton>();
		this.view_EventPoints = ObjectFinder.Seek(this.view_Indicators, new string[]
		{
			"[event_point]"
		}).transform;
		this.view_Background = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_stage]",
			"[group_stage]"
		}).transform;
		this.view_Subtitles = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_log]",
			"log_list"
		});
		this.m_Mandrakes = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_mandrakes]"
		});
		this.m_Members = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_members]"
		});
		this.view_Bubbles = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_dialogue]"
		}).transform;
		this.m_DialogueDict = new Dictionary<int, string>();
		// Every direct child of the stage group becomes a scrolling tile, and SetBG gives all of
		// them the same sprite.
		this.m_Textures = new GameObject[this.view_Background.childCount];
		for (int i = 0; i < this.view_Background.childCount; i++)
		{
			this.m_Textures[i] = this.view_Background.GetChild(i).gameObject;
		}
		// Expects at least five children under the character group, and loads skeleton data only
		// for those that have none yet.
		for (int j = 0; j < 5; j++)
		{
			SkeletonAnimation component = this.m_Mandrakes.transform.GetChild(j).GetComponent<SkeletonAnimation>();
			if (component.SkeletonDataAsset == null)
			{
				component.GetComponent<CharacterLoader>().Load();
				component.Initialize(true);
			}
		}
	}

	/// <summary>
	/// Clear must run before Refresh, because a completed entry makes Refresh call SetEventResult,
	/// which depends on the indices and pooled rows that Clear resets.
	/// </summary>
	public void Show(TreasureInfo arg_Info)
	{
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Hide), false);
		if (!this.m_Initialized)
		{
			this.Initialize();
		}
		this.m_TotalExploreTime = arg_Info.m_TotalExploreTime;
		this.m_ScrollSpeed = 1f;
		base.gameObject.SetActive(true);
		this.m_BtnComplete.SetActive(true);
		this.m_BtnExit.enabled = true;
		this.m_Info = arg_Info;
		this.Clear();
		this.SetTitle();
		this.SetBG();
		this.SetMandrakes();
		this.Refresh();
	}

	public void Hide()
	{
		// Removal uses a fresh delegate to the same method, matching the one registered in Show.
		ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(this.Hide));
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// An exploring entry starts scrolling and walking at speed 1. A completed entry that is
	/// showing stops both, shows zero time and a full gauge, and appends only the last event
	/// result.
	/// </summary>
	public void Refresh()
	{
		if (this.m_Info != null && this.m_Info.m_State == TreasureState.EXPLORING)
		{
			this.m_Scroll = true;
			this.MandWalk(true, 1);
		}
		if (base.gameObject.activeSelf && this.m_Info.m_State == TreasureState.COMPLETED)
		{
			this.m_Scroll = false;
			this.MandWalk(false, 1);
			this.m_BtnComplete.SetActive(false);
			this.m_BtnExit.enabled = true;
			this.SetTime("00:00:00");
			this.view_Gauge.value = 1f;
			// Needs at least one event result, since it reads the entry at Count - 1.
			this.SetEventResult(this.m_Info.m_list_EventResult[this.m_Info.m_list_EventResult.Count - 1]);
		}
	}

	private void SetTitle()
	{
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[Title]",
			"lbl_Name"
		}).GetComponent<UILabel>().text = this.m_Info.m_Title;
	}

	private void SetBG()
	{
		for (int i = 0; i < this.m_Textures.Length; i++)
		{
			UISprite component = this.m_Textures[i].GetComponent<UISprite>();
			this.m_ResourcePool.SetSprite(component, AssetResourcePool.AtlasType.TREASURE_BG, this.m_Info.m_Uid, false);
		}
	}

	/// <summary>
	/// Fills slot i of the walking characters, the member cards and the bubbles for each member;
	/// slots at or past the member count are hidden at the end.
	/// </summary>
	private void SetMandrakes()
	{
		for (int i = 0; i < this.m_Info.m_MandArray.Count; i++)
		{
			int num = this.m_Info.m_MandArray[i].m_Uid;
			SkeletonAnimation component = this.m_Mandrakes.transform.GetChild(i).GetComponent<SkeletonAnimation>();
			SpineHelper.ChangeMandrakeAvatar(component, num, false);
			UISprite component2 = this.m_Members.transform.GetChild(i).Find("img_mand").GetComponent<UISprite>();
			this.m_ResourcePool.SetSprite(component2, AssetResourcePool.AtlasType.MAND_FACE, num, false);
			UISprite component3 = this.view_Bubbles.transform.GetChild(i).Find("img_mand").GetComponent<UISprite>();
			this.m_ResourcePool.SetSprite(component3, AssetResourcePool.AtlasType.MAND_FACE, num, false);
			GameObject gameObject = ObjectFinder.Seek(this.m_Members.transform.GetChild(i).gameObject, new string[]
			{
				"[group_rank]"
			});
			GameObject child = ObjectFinder.Seek(this.m_Members.transform.GetChild(i).gameObject, new string[]
			{
				"[group_class]"
			});
			SQLiteQuery qr_HouseInfo = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(num), new string[]
			{
				"mandrake_grade",
				"mandrake_class"
			});
			qr_HouseInfo.Step();
			// Class 1 gets one class icon and every other class gets the other; star sprites use
			// class 2 as their split instead.
			int integer = qr_HouseInfo.GetInteger("mandrake_class");
			ObjectFinder.Seek(child, new string[]
			{
				"img_icon"
			}).GetComponent<UISprite>().spriteName = ((integer != 1) ? "icon_mandrake_r" : "icon_mandrake_n");
			int integer2 = qr_HouseInfo.GetInteger("mandrake_grade");
			qr_HouseInfo.Release();
			// Centres the visible stars, which sit 14 units apart. For grade 3 the first offset is
			// -28 + 7 × 2 = -14, so the stars sit at -14, 0 and 14; grade 5 gives -28 to 28.
			int num2 = -28 + 7 * (5 - integer2);
			for (int j = 0; j < 5; j++)
			{
				gameObject.transform.GetChild(j).gameObject.SetActive(j < integer2);
				gameObject.transform.GetChild(j).localPosition = new Vector2((float)(num2 + 14 * j), 0f);
				gameObject.transform.GetChild(j).GetComponent<UISprite>().spriteName = ((integer != 2) ? "icon_rank_star02_small" : "icon_rank_star_small");
			}
		}
		// Assumes no more than five members, since only five slots exist in each group.
		for (int k = 0; k < 5; k++)
		{
			this.m_Mandrakes.transform.GetChild(k).gameObject.SetActive(k < this.m_Info.m_MandArray.Count);
			this.m_Members.transform.GetChild(k).gameObject.SetActive(k < this.m_Info.m_MandArray.Count);
		}
	}

	/// <summary>
	/// The speed becomes the skeleton time scale. Standing uses an animation named after each
	/// member's personality, and walking uses a shared front walk.
	/// </summary>
	private void MandWalk(bool arg_Walk, int arg_Speed)
	{
		for (int i = 0; i < this.m_Info.m_MandArray.Count; i++)
		{
			SkeletonAnimation component = this.m_Mandrakes.transform.GetChild(i).GetComponent<SkeletonAnimation>();
			component.timeScale = (float)arg_Speed;
			component.AnimationName = ((!arg_Walk) ? ("stand_" + MandrakeManager.GetMandrakePersonality(this.m_Info.m_MandArray[i].m_Uid)) : "walk_Front");
		}
	}

	/// <summary>
	/// Hides every marker and log row but keeps them, so GetSubtitleObj can reuse the rows.
	/// m_CurrIndex = -1 makes the next SetProgress reveal from event 0.
	/// </summary>
	private void Clear()
	{
		this.m_LastType = SubtitleType.NONE;
		this.m_LastCommentMand = 0;
		for (int i = 0; i < this.view_EventPoints.childCount; i++)
		{
			this.view_EventPoints.GetChild(i).gameObject.SetActive(false);
			this.view_EventPoints.GetChild(i).Find("[item]").gameObject.SetActive(false);
		}
		foreach (Transform transform in this.view_Subtitles.transform)
		{
			transform.gameObject.SetActive(false);
		}
		this.m_CurrIndex = -1;
		this.m_ItemIndex = 0;
		this.m_SubtitleIndex = 0;
		this.m_DialogueDict.Clear();
		this.HideBubble();
	}

	/// <summary>
	/// Spreads the first m_MaxIndex markers evenly between From and To. With 5 events the step is
	/// 0.25, so x = -360, -270, -180, -90 and 0. Max(…, 1) avoids dividing by zero when there is
	/// only one event.
	/// </summary>
	private void SetEventCount()
	{
		for (int i = 0; i < this.view_EventPoints.childCount; i++)
		{
			this.view_EventPoints.GetChild(i).gameObject.SetActive(i < this.m_MaxIndex);
			this.view_EventPoints.GetChild(i).localPosition = Vector3.Lerp(this.From, this.To, (1f / (float)Mathf.Max(this.m_MaxIndex - 1, 1) * (float)i));
		}
		// The first marker, at the From end, is always hidden.
		this.view_EventPoints.GetChild(0).gameObject.SetActive(false);
	}

	/// <summary>
	/// Remaining time is whole milliseconds and turns negative after the end time. With a total of
	/// 600 s and 150 s left, the fraction is 1 - 150/600 = 0.75. With 5 results, floor(4 × 0.75) =
	/// 3, so results 1 to 3 are appended if only result 0 was shown before.
	/// </summary>
	private void SetProgress()
	{
		this.m_MaxIndex = this.m_Info.m_list_EventResult.Count;
		double num = (double)(int)(this.m_Info.m_ExploreEndTime - DateTime.Now).TotalMilliseconds;
		float num2 = 1f - (float)(num / 1000.0) / this.m_TotalExploreTime;
		this.m_CompleteCash = ShareLogic.GameLogic.GeneralLogic.CalucateNeedCashWithIntervalPerCash(num / 1000.0, this.m_Info.m_SecPerCash);
		this.view_Gauge.value = num2;
		int num3 = (int)Mathf.Floor((float)(this.m_MaxIndex - 1) * num2);
		// Past the end time the fraction exceeds 1, so the target index is capped; the i <
		// m_MaxIndex check below still keeps list reads in range.
		if (num3 > this.m_MaxIndex)
		{
			num3 = this.m_MaxIndex;
		}
		// Results are appended only once each, in order, because m_CurrIndex records the highest
		// index already revealed.
		if (num3 > this.m_CurrIndex)
		{
			for (int i = this.m_CurrIndex + 1; i < num3 + 1; i++)
			{
				if (i < this.m_MaxIndex)
				{
					this.SetEventResult(this.m_Info.m_list_EventResult[i]);
				}
			}
			this.m_CurrIndex = num3;
			this.SetEventCount();
		}
		this.SetTime(TimeToString.SecToString((int)(num / 1000.0)));
		this.SetCost(this.m_CompleteCash);
	}

	private void SetTime(string arg_Time)
	{
		this.m_Time.text = arg_Time;
	}

	private void SetCost(int arg_Cost)
	{
		this.m_Cost.text = arg_Cost.ToString();
	}

	/// <summary>
	/// Each event adds rows in a fixed order: description lines, then a reward line, then member
	/// dialogue. A coloured header goes only on the first row of a run of the same kind, and for
	/// dialogue also when the speaker changes.
	/// </summary>
	private void SetEventResult(TreasureEventInfo arg_Info)
	{
		// The checkpoint row is matched by group id, the lower-cased type name and sub id. If
		// there is no row, no description rows are added, but the query is still released below.
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TreasureCheckPoints", string.Format("check_point_group_id = {0} and type = '{1}' and sub_id = {2}", arg_Info.m_EventId, arg_Info.m_Type.ToString().ToLower(), arg_Info.m_EventSubId), false, new string[]
		{
			"description"
		});
		if (queryResult.Step())
		{
			string text = string.Format("[0080ff]{0}[-]", TextConvertor.Load(23));
			string[] array = queryResult.GetString("description").Split(new string[]
			{
				"\n",
				"\r\n"
			}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < array.Length; i++)
			{
				GameObject subtitleObj = this.GetSubtitleObj();
				subtitleObj.GetComponent<view_SubtitleUnit>().SetContent((this.m_LastType != SubtitleType.SYSTEM) ? text : null, array[i]);
				this.m_LastType = SubtitleType.SYSTEM;
			}
		}
		queryResult.Release();
		// m_ItemIndex advances for every event, with or without a reward, so marker k always
		// belongs to the k-th event shown since Clear.
		if (arg_Info.m_ItemType != RewardTypes.NONE)
		{
			string format = string.Format("[80C080]{0}[-]", TextConvertor.Load(2415));
			string content = null;
			GameObject gameObject = this.view_EventPoints.GetChild(this.m_ItemIndex).gameObject;
			string rewardItemName = DBWrapper.GetRewardItemName(arg_Info.m_ItemType, arg_Info.m_ItemUid);
			content = string.Format("{0} {1}{2}", rewardItemName, arg_Info.m_ItemCount, TextConvertor.Load(17));
			ObjectFinder.Seek(gameObject, new string[]
			{
				"[item]"
			}).SetActive(true);
			UISprite component = ObjectFinder.Seek(gameObject, new string[]
			{
				"[item]",
				"img_item"
			}).GetComponent<UISprite>();
			this.m_ResourcePool.SetSprite(component, arg_Info.m_ItemType, arg_Info.m_ItemUid, false);
			GameObject subtitleObj2 = this.GetSubtitleObj();
			subtitleObj2.GetComponent<view_SubtitleUnit>().SetContent((this.m_LastType != SubtitleType.REWARD) ? format : null, content);
			this.m_LastType = SubtitleType.REWARD;
			this.m_ItemIndex++;
		}
		else
		{
			GameObject gameObject2 = this.view_EventPoints.GetChild(this.m_ItemIndex).gameObject;
			ObjectFinder.Seek(gameObject2, new string[]
			{
				"[item]"
			}).SetActive(false);
			this.m_ItemIndex++;
		}
		foreach (int num in arg_Info.m_list_CommentMand)
		{
			SQLiteQuery queryResult2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TreasureDialogue", string.Format("dialogue_id = {0} and mand_id = {1}", arg_Info.m_DialogueId, num), false, new string[]
			{
				"dialogue"
			});
			if (queryResult2.Step())
			{
				// Keeps only the latest dialogue per member id, which ShowBubble shows when that
				// member's card is clicked.
				if (this.m_DialogueDict.ContainsKey(num))
				{
					this.m_DialogueDict[num] = queryResult2.GetString("dialogue");
				}
				else
				{
					this.m_DialogueDict.Add(num, queryResult2.GetString("dialogue"));
				}
				// Turns the member id into its slot index; ShowBubble ignores any index outside
				// the member range.
				int arg_Index = this.m_Info.m_MandArray.IndexOf(this.m_Info.m_MandArray.Find((MandrakeInfo x) => x.m_Uid == num));
				this.ShowBubble(arg_Index);
				string mandrakeName = DBWrapper.GetMandrakeName(num);
				string str = string.Format("[ff8000]{0}[-]", mandrakeName);
				string[] array2 = queryResult2.GetString("dialogue").Split(new string[]
				{
					"\n",
					"\r\n"
				}, StringSplitOptions.RemoveEmptyEntries);
				for (int j = 0; j < array2.Length; j++)
				{
					GameObject subtitleObj3 = this.GetSubtitleObj();
					subtitleObj3.GetComponent<view_SubtitleUnit>().SetContent((this.m_LastType != SubtitleType.SCRIPT || this.m_LastCommentMand != num) ? str : null, array2[j]);
					subtitleObj3.transform.parent = this.view_Subtitles.transform;
					this.m_LastType = SubtitleType.SCRIPT;
					this.m_LastCommentMand = num;
				}
			}
			queryResult2.Release();
		}
		// The grid lays out the new rows, and Arrange resets the scroll view one frame later,
		// after that layout has run.
		this.view_Subtitles.GetComponent<UIGrid>().repositionNow = true;
		base.StartCoroutine(this.Arrange());
	}

	/// <summary>
	/// Expects an object name of the form prefix_N, where N is the member slot index; any other
	/// form makes the parse throw.
	/// </summary>
	public void Onclick_ShowBubble(GameObject arg_Object)
	{
		int arg_Index = int.Parse(arg_Object.name.Split(new char[]
		{
			'_'
		})[1]);
		this.ShowBubble(arg_Index);
	}

	/// <summary>
	/// Hides every bubble first, so at most one is visible, and shows one only for a member that
	/// has stored dialogue.
	/// </summary>
	private void ShowBubble(int arg_Index)
	{
		this.HideBubble();
		if (0 <= arg_Index && arg_Index < this.m_Info.m_MandArray.Count)
		{
			int uid = this.m_Info.m_MandArray[arg_Index].m_Uid;
			if (this.m_DialogueDict.ContainsKey(uid))
			{
				this.view_Bubbles.GetChild(arg_Index).gameObject.SetActive(true);
				ObjectFinder.Seek(this.view_Bubbles.GetChild(arg_Index).gameObject, new string[]
				{
					"lbl_dialogue"
				}).GetComponent<UILabel>().text = this.m_DialogueDict[uid];
			}
		}
	}

	private void HideBubble()
	{
		foreach (object obj in this.view_Bubbles)
		{
			((Transform)obj).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The one-frame wait lets the grid reposition before the scroll view resets to the new
	/// content.
	/// </summary>
	private IEnumerator Arrange()
	{
		yield return null;
		ObjectFinder.Seek(base.gameObject, new string[]
		{
			"[group_log]"
		}).GetComponent<UIScrollView>().ResetPosition();
		yield break;
	}

	/// <summary>
	/// Reuses log rows by m_SubtitleIndex and creates a row from the prefab only past the existing
	/// children, so rows built for an earlier entry are reused later.
	/// </summary>
	private GameObject GetSubtitleObj()
	{
		GameObject gameObject;
		if (this.view_Subtitles.transform.childCount > this.m_SubtitleIndex)
		{
			this.view_Subtitles.transform.GetChild(this.m_SubtitleIndex).gameObject.SetActive(true);
			gameObject = this.view_Subtitles.transform.GetChild(this.m_SubtitleIndex).gameObject;
		}
		else
		{
			gameObject = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/view_SubtitleUnit")) as GameObject);
			gameObject.transform.parent = this.view_Subtitles.transform;
			gameObject.transform.localScale = Vector3.one;
		}
		this.m_SubtitleIndex++;
		return gameObject;
	}

	/// <summary>
	/// Does nothing when three seconds or less remain. Otherwise it shows a cash confirmation with
	/// two delegates; the second one is empty.
	/// </summary>
	public void Onclick_FinishExplore()
	{
		if (this.m_Info.m_ExploreEndTime.AddSeconds(-3.0) > DateTime.Now)
		{
			List<mbox_Window_Confirm.OnEndDelegate> list_onEndDelegate = new List<mbox_Window_Confirm.OnEndDelegate>();
			list_onEndDelegate.Add(delegate()
			{
				// m_CompleteCash is read when the delegate runs, so it uses the cost SetProgress
				// last computed rather than the cost at the moment of the click.
				if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, this.m_CompleteCash))
				{
					return;
				}
				TreasureSuccessWithCashRequest treasureSuccessWithCashRequest = default(TreasureSuccessWithCashRequest);
				treasureSuccessWithCashRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				treasureSuccessWithCashRequest.TreasureId = this.m_Info.m_Uid;
				treasureSuccessWithCashRequest.CurrentCash = UserInfoManager.prop_Cash;
				treasureSuccessWithCashRequest.CurrentCoin = UserInfoManager.prop_Coin;
				treasureSuccessWithCashRequest.UseCurrency = new UserCost(VELROVIK.CostTypes.CASH, this.m_CompleteCash);
				Undisposables.m_NetworkManager.Send<TreasureSuccessWithCashRequest, TreasureSuccessWithCashResponse>(treasureSuccessWithCashRequest, delegate(BinaryPacket<TreasureSuccessWithCashResponse> response)
				{
					this.response_TreasureSuccessWithCashResponse(response);
				});
				Debug.Log("* TreasureSuccessWithCashRequest sent *");
			});
			list_onEndDelegate.Add(delegate()
			{
			});
			MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), this.m_CompleteCash, list_onEndDelegate);
		}
	}

	/// <summary>
	/// Result 0 is success. The new transaction serial and the changed cash or coin balance are
	/// stored before the view is fast-forwarded.
	/// </summary>
	public void response_TreasureSuccessWithCashResponse(BinaryPacket<TreasureSuccessWithCashResponse> packet)
	{
		Debug.Log("* TreasureSuccessWithCashResponse : " + ((TreasureSuccessWithCashResponse.Result)packet.Data.ResultNumber).ToString());
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			bool flag;
			TreasureSuccessWithCashResponse data = packet.Data;
			flag = (data.ChangedResultCurrency.CostType == VELROVIK.CostTypes.CASH);
			bool flag2;
			TreasureSuccessWithCashResponse data2 = packet.Data;
			flag2 = (data2.ChangedResultCurrency.CostType == VELROVIK.CostTypes.COIN);
			if (flag)
			{
				TreasureSuccessWithCashResponse data3 = packet.Data;
				UserInfoManager.prop_Cash = data3.ChangedResultCurrency.Cost;
			}
			if (flag2)
			{
				TreasureSuccessWithCashResponse data4 = packet.Data;
				UserInfoManager.prop_Coin = data4.ChangedResultCurrency.Cost;
			}
			UserInfoManager.Refresh();
			this.m_ScrollSpeed = 5f;
			this.MandWalk(true, 5);
			// Keeps the gauge continuous: the current fraction f is kept and the total becomes 3 /
			// (1 - f). For f = 0.4 the total is 5 s, so 3 s left still reads 1 - 3/5 = 0.4, and
			// the gauge reaches 1 as the new end time arrives.
			double num = (double)(int)(this.m_Info.m_ExploreEndTime - DateTime.Now).TotalMilliseconds;
			float num2 = 1f - (float)(num / 1000.0) / this.m_TotalExploreTime;
			this.m_Info.m_ExploreEndTime = DateTime.Now.AddSeconds(3.0);
			this.m_TotalExploreTime = 3f / (1f - num2);
			this.m_BtnComplete.SetActive(false);
			// The exit button stays disabled until Refresh sees the completed state and enables it
			// again.
			this.m_BtnExit.enabled = false;
			NewManager.SetNewIcon(NewManager.Type.TREASURE_COMPLETE, true);
		}
		else
		{
			Debug.Log("TreasureSuccessWithCashResponse " + ((TreasureSuccessWithCashResponse.Result)packet.Data.ResultNumber).ToString());
		}
	}

	private bool m_Initialized;

	private bool m_Scroll;

	private AssetResourcePool m_ResourcePool;

	private TreasureInfo m_Info;

	private Transform view_Background;

	private GameObject view_Indicators;

	private UIProgressBar view_Gauge;

	private Transform view_EventPoints;

	private float m_ScrollSpeed = 1f;

	/// <summary>
	/// Marker line endpoints used by SetEventCount.
	/// </summary>
	private Vector3 From = new Vector3(-360f, 0f, 0f);

	private Vector3 To = new Vector3(0f, 0f, 0f);

	private int m_MaxIndex;

	/// <summary>
	/// Highest event index already revealed; -1 means none.
	/// </summary>
	private int m_CurrIndex;

	private UILabel m_Time;

	private UILabel m_Cost;

	private GameObject m_BtnComplete;

	private UIButton m_BtnExit;

	private GameObject[] m_Textures;

	private GameObject view_Subtitles;

	private GameObject m_Mandrakes;

	private GameObject m_Members;

	private Transform view_Bubbles;

	/// <summary>
	/// Kind of the last log row, together with the speaker of the last dialogue row, which decides
	/// whether the next row gets a header.
	/// </summary>
	private SubtitleType m_LastType;

	private int m_LastCommentMand;

	/// <summary>
	/// Next marker child used by SetEventResult.
	/// </summary>
	private int m_ItemIndex;

	/// <summary>
	/// Next log row that GetSubtitleObj hands out.
	/// </summary>
	private int m_SubtitleIndex;

	/// <summary>
	/// Latest dialogue per member id, rebuilt from empty by Clear.
	/// </summary>
	private Dictionary<int, string> m_DialogueDict;

	private int m_CompleteCash;

	/// <summary>
	/// Duration in seconds that SetProgress divides by; the cash finish replaces it.
	/// </summary>
	private float m_TotalExploreTime;
}
