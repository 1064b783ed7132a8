/*
 * Drives the detail window for a single quest. Show takes the Quest as its first parameter, runs
 * Initialize once to cache widget references, and then Refresh opens the quest row and, from its
 * uid_mandrake column, the mandrake row, filling the face, texts, condition rows, rewards and
 * buttons from them. Hide releases both queries. The buttons send accept, complete, cash-complete
 * or cancel requests through model_NormalQuest, and the response callbacks close the window before
 * starting a dialog or a character reaction. SetButtonState records in m_qstate_btn_OK which
 * action onclick_OK takes.
 */
using UnityEngine;
using VELROVIK;
using FOM.StaticDataFormat;
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;
using System;
using QuestType = VELROVIK.QuestTypes;

public class rootview_quest_Center : View
{
	/// <summary>
	/// Atlas of the first condition icon as it is before any Refresh; SetQuestConditionSprite puts
	/// it back on every icon before setting a sprite name, so fixed names such as icon_group_house
	/// are looked up in this atlas.
	/// </summary>
	private UIAtlas m_OriginAtlasBackup;
	private AssetResourcePool m_ResourcePool;
	private UILabel m_lbl_QuestTitle;
	private UILabel m_lbl_QuestMessage;
	private GameObject m_go_view_RewardItem;
	private GameObject m_go_view_EXP;
	private GameObject m_go_view_Coin;
	private GameObject m_go_view_Desire;
	private UILabel m_lbl_reward_EXP;
	private UILabel m_lbl_reward_Coin;
	private UILabel m_lbl_reward_Desire;
	/// <summary>
	/// Opened by Refresh, read by the Set helpers and onclick_InstantWork, then released and set to
	/// null by Hide.
	/// </summary>
	private SQLiteQuery m_qr_QuestInfo;
	private SQLiteQuery m_qr_MandrakeInfo;
	private GameObject m_go_btn_OK;
	private GameObject m_go_btn_InstantWork;
	private GameObject m_go_btn_Cancel;
	private GameObject m_go_RewardBoard;
	private GameObject m_go_Frame;
	/// <summary>
	/// Set by SetButtonState to NEW, DONE or PROGRESSING; onclick_OK accepts on NEW, completes on
	/// DONE and does nothing on PROGRESSING.
	/// </summary>
	private QuestState m_qstate_btn_OK;

	private Quest m_LinkedQuest;
	private bool m_Initiazlied = false;

	/// <summary>
	/// Caches the labels, reward slots, buttons and frame under Root/view_QuestList that Refresh
	/// and its helpers write to, so it has to run before Refresh.
	/// </summary>
	public override void Initialize (bool arg_ApplySub = false)
	{
		base.Initialize(arg_ApplySub);

		DebugHelper.Log("rootview_quest_Center : AWake!");
		GameObject view_Base = ObjectFinder.Seek(this.gameObject, "Root", "view_QuestList");
		GameObject grid_Quests = ObjectFinder.Seek(view_Base, "grid_DetailQuests");

		m_ResourcePool = Undisposables.m_ResourcePool;
		m_go_Frame = ObjectFinder.Seek(view_Base, "[window]");
		m_go_RewardBoard = ObjectFinder.Seek(view_Base, "view_RewardBoard");
		m_lbl_QuestTitle = ObjectFinder.Seek(view_Base, "[window_header]", "lbl_title").GetComponent<UILabel>();
		m_lbl_QuestMessage = ObjectFinder.Seek(view_Base, "lbl_Message").GetComponent<UILabel>();
		m_go_view_EXP = ObjectFinder.Seek(m_go_RewardBoard, "view_Exp");
		m_go_view_Coin = ObjectFinder.Seek(m_go_RewardBoard, "view_Coin");
		m_go_view_Desire = ObjectFinder.Seek(m_go_RewardBoard, "view_Desire");
		m_go_view_RewardItem = ObjectFinder.Seek(m_go_RewardBoard, "view_Item");
		m_lbl_reward_EXP = ObjectFinder.Seek(m_go_view_EXP, "lbl_value").GetComponent<UILabel>();
		m_lbl_reward_Coin = ObjectFinder.Seek(m_go_view_Coin, "lbl_value").GetComponent<UILabel>();
		m_lbl_reward_Desire = ObjectFinder.Seek(m_go_view_Desire, "lbl_value").GetComponent<UILabel>();
		m_go_btn_OK = ObjectFinder.Seek(view_Base, "btn_OK");
		m_go_btn_InstantWork = ObjectFinder.Seek(view_Base, "btn_InstantWork");
		m_go_btn_Cancel = ObjectFinder.Seek(view_Base, "btn_Cancel");

		GameObject quest_0 = ObjectFinder.Seek(grid_Quests, string.Format("DetailQuest_{0}",0));
		UISprite spr_QstIcon = ObjectFinder.Seek(quest_0, "spr_Resource").GetComponent<UISprite>();

		// Taken here, before any Refresh has changed an icon, so the backup is the prefab's own
		// atlas.
		m_OriginAtlasBackup = spr_QstIcon.atlas;

		m_Initiazlied = true;
	}

	public override void Show (params object[] arg_Params)
	{
		base.Show();
		m_Prefab = true;

		if (m_Initiazlied == false)
		{
			Initialize();
		}

		GameObject view = ObjectFinder.Seek(this.gameObject, "Root");
		UIPanel panel = view.GetComponent<UIPanel>();
		panel.alpha = 1.0f;

		// The first parameter is cast to Quest; an empty parameter list or an argument of another
		// type makes this line throw.
		m_LinkedQuest = (Quest)arg_Params[0];
		gameObject.SetActive(true);

		Refresh();
	}

	public override void Hide ()
	{
		base.Hide();

		// The null checks let Hide run before any Refresh or more than once; setting the fields to
		// null marks the queries as released.
		if (m_qr_MandrakeInfo != null)
		{
			m_qr_MandrakeInfo.Release();
			m_qr_MandrakeInfo = null;
		}
		if (m_qr_QuestInfo != null)
		{
			m_qr_QuestInfo.Release();
			m_qr_QuestInfo = null;
		}

	}

	public override void Refresh ()
	{
		base.Refresh();
  		DebugHelper.Log(string.Format("[Veltalor] Show Quest! / QuestUID => {0}", m_LinkedQuest.m_uid));

		m_qr_QuestInfo = DBWrapper.GetQuestInfo(m_LinkedQuest.m_uid);
		// Step moves to the first result row; the mandrake lookup needs uid_mandrake from that
		// row, so the two queries must be opened in this order.
		m_qr_QuestInfo.Step();
		m_qr_MandrakeInfo = DBWrapper.GetMandrakeInfo(m_qr_QuestInfo.GetInteger("uid_mandrake"));
		m_qr_MandrakeInfo.Step();

		SetMandrakeNameAndMessage();
		SetQuestTitleAndMessage();
		// SetQuestsState ends with SetWindowSize, which puts the buttons at their default places;
		// SetButtonState runs afterwards so its cancel-button position for event and other quests
		// wins.
		SetQuestsState();
		SetRewards();
		SetButtonState();
	}

	public void onclick_CloseQuest()
	{
		Hide();
	}

	public void onclick_OK()
	{
		if (m_qstate_btn_OK == QuestState.NEW)
		{
			model_NormalQuest.AcceptQuest(m_LinkedQuest, response_AcceptQuest);
		}
		else if (m_qstate_btn_OK == QuestState.DONE)
		{
			DebugHelper.Log("QuestUID - Complete {0}", m_LinkedQuest.m_uid);
			model_NormalQuest.CompleteQuest(m_LinkedQuest, response_CompleteQuest);
		}
	}

	public void onclick_InstantWork()
	{
		List<mbox_Window_Confirm.OnEndDelegate> listCallback = new List<mbox_Window_Confirm.OnEndDelegate>();
		// The cost comes from the cash_instant column of the current quest row; when the player
		// lacks that much cash, no box is shown and nothing happens.
		bool bool_IsEnoughCash = UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_qr_QuestInfo.GetInteger("cash_instant"));

		if (bool_IsEnoughCash)
		{
			// The first callback sends the cash completion, answered by response_CompleteQuest;
			// the second entry is empty, so only the first one leads to an action.
			listCallback.Add( () =>
				{
					model_NormalQuest.CompleteQuestWithCash( m_LinkedQuest , response_CompleteQuest );
				});

			listCallback.Add( () =>
				{
				});

			MessageBoxManager.ShowResourceConfirmBox( CostType.CASH, TextConvertor.Load(18), m_qr_QuestInfo.GetInteger("cash_instant"), listCallback);
		}
	}

	public void onclick_Cancel()
	{
		List<mbox_Window_Confirm.OnEndDelegate> listCallback = new List<mbox_Window_Confirm.OnEndDelegate>();

		listCallback.Add( () =>
			{
				model_NormalQuest.CancelQuest( m_LinkedQuest , response_CancelQuest );
			});

		listCallback.Add( () =>
			{
			});

		MessageBoxManager.ShowMessageBox( MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1900), listCallback );
	}

	public void response_AcceptQuest()
	{
		Hide();
	}

	public void response_CancelQuest()
	{
		Hide();
		GameObject go_Character = GameObject.Find("Viewport");
		UserCharacter user = ObjectFinder.Seek(go_Character, "Objects", "Characters", "UserCharacter").GetComponent<UserCharacter>();
		user.Unhappy();
	}

	public void response_CompleteQuest(bool arg_LevelUp)
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("9_FXS_ui_coin");
		Hide();

		GameObject UI = GameObject.Find("UI");
		string NovelTaleKey = DBHelper.QUEST.GetNovelTaleKeyByQuestUID(m_LinkedQuest.m_uid);

		if ( NovelTaleKey != null)
		{
			// The novel tale key is three comma-separated integers, group, key and uid in that
			// order; for example "4,10,2" gives group 4, key 10 and uid 2. Fewer than three parts
			// or a non-numeric part makes the parsing throw.
			string[] splitKey = NovelTaleKey.Split(',');
			int group = int.Parse(splitKey[0]);
			int key = int.Parse(splitKey[1]);
			int uid = int.Parse(splitKey[2]);
			rootview_Dialog ref_Dialog = ObjectFinder.Seek(UI, "rootview_Dialog").GetComponent<rootview_Dialog>();

			ref_Dialog.ShowDialog(group, key, true, null, uid);

			if (arg_LevelUp)
			{
				// When completing the quest also levelled the player up, the level-up is put on
				// the dialog's m_OnEnd instead of running at once; the assignment comes after
				// ShowDialog and replaces any handler held before.
				ref_Dialog.m_OnEnd = () =>
				{
					UserInfoManager.LevelUp();
				};
			}
		}
		else
		{
			GameObject go_Character = GameObject.Find("Viewport");
			ObjectFinder.Seek(go_Character, "Objects", "Characters", "UserCharacter").GetComponent<UserCharacter>().Happy();
		}
	}

	private void SetMandrakeNameAndMessage()
	{
		GameObject view_Base = ObjectFinder.Seek(this.gameObject, "Root", "view_QuestList");
		UISprite spr_MandrakeImage = ObjectFinder.Seek(view_Base, "[cha_image]", "spr_character").GetComponent<UISprite>();
		int mandrake_uid = m_qr_MandrakeInfo.GetInteger("uid");

		m_ResourcePool.SetSprite(spr_MandrakeImage, AssetResourcePool.AtlasType.MAND_FACE, mandrake_uid);
	}

	private void SetQuestTitleAndMessage()
	{
		m_lbl_QuestTitle.text = m_qr_QuestInfo.GetString("title");
		m_lbl_QuestMessage.text = m_qr_QuestInfo.GetString("message");
	}

	private void SetQuestsState()
	{
		GameObject view_Base = ObjectFinder.Seek(this.gameObject, "Root", "view_QuestList");
		GameObject grid_DetailQuests = ObjectFinder.Seek(view_Base, "grid_DetailQuests");
		int Quest_Cnt = 0;

		// Slot i of the grid shows column condition_complete_{i+1}: columns are numbered from 1,
		// slots from 0. A NULL column hides its slot, and every other one adds to Quest_Cnt, which
		// sizes the window after the loop.
		for (int i = 0; i < Quest.QUESTMAX; i++)
		{
			GameObject quest = ObjectFinder.Seek(grid_DetailQuests, string.Format("DetailQuest_{0}",i));
			UISprite spr_QstIcon = ObjectFinder.Seek(quest, "spr_Resource").GetComponent<UISprite>();
			GameObject spr_Toggle_Completion = ObjectFinder.Seek(quest, "spr_fgtoggle_Completion");
			GameObject spr_Highlighter = ObjectFinder.Seek(quest, "spr_Highlighter");
			GameObject spr_Completion_BG = ObjectFinder.Seek(quest, "spr_Completion_BG");
			GameObject lbl_Description = ObjectFinder.Seek(quest, "lbl_Description");
			GameObject lbl_Completion = ObjectFinder.Seek(quest, "lbl_Completion");

			if (m_qr_QuestInfo.IsNULL(string.Format("condition_complete_{0}", i + 1)))
			{
				quest.SetActive(false);
			}
			else
			{
				Quest_Cnt++;
				quest.SetActive(true);
				//질문 내용.------------------------------------------------------------
				// 완료 bool함수와 Parameter
				string questCondition = m_qr_QuestInfo.GetString(string.Format("condition_complete_{0}", i+1));

				// Takes everything after the first '(' minus the last character, and the first
				// comma-separated part of that gives the function name and argument. For
				// "A(B(5))", strPara is "B(5)", functionName "B" and paraList[0] "5"; for
				// "A(B())", paraList[0] is empty.
				string strCondition = questCondition.Split('(')[0];
				string strPara = questCondition.Substring(questCondition.IndexOf('(') + 1);
				strPara = strPara.Substring(0, strPara.Length - 1);
				string[] splitCondition = strPara.Split(',');

				string functionName = splitCondition[0].Split('(')[0];
				string paraForCondition = splitCondition[0].Substring(splitCondition[0].IndexOf('(') + 1);
				paraForCondition = paraForCondition.Substring(0, paraForCondition.Length - 1);
				string[] paraList = paraForCondition.Split(',');

				DebugHelper.Log(string.Format("[Veltalor] Function name = {0}", functionName));
				// An empty first argument becomes -1; any other value must parse as an integer or
				// int.Parse throws.
				int uid = string.IsNullOrEmpty(paraList[0]) ? -1: int.Parse(paraList[0]);

				SetQuestConditionSprite(spr_QstIcon, uid, functionName);
				// 질문 내용
				lbl_Description.GetComponent<UILabel>().text = model_NormalQuest.GetConditionDescription(m_qr_QuestInfo , i + 1);

				// value becomes the number after the slash in lbl_Completion, and rightvalue the
				// number before it.
				int value = QuestConditionValidator.GetRightValue( m_qr_QuestInfo, i );
				bool bool_ConditionInProgress = false;
				int rightvalue = 0;

				// Countable conditions depend on the quest state: a NEW quest shows 0/value as not
				// done, a condition whose m_Conditionstate entry is -1 shows value/value as done,
				// and otherwise the left value and the validator's check are used, as they always
				// are for non-countable conditions.
				if ( DBHelper.QUEST.IsCountableCondition(functionName) )
				{
					//취소 한 후 다시 수락한 경우
					if (m_LinkedQuest.m_State == QuestState.NEW)
					{
						bool_ConditionInProgress = false;
						rightvalue = 0;
					}
					else// 임무 중의 경우.
					{
						if (m_LinkedQuest.m_Conditionstate[i] == -1)
						{
							bool_ConditionInProgress = true;
							rightvalue = value;
						}
						else//진척도를 기록하는 퀘스트의 경우
						{
							rightvalue = QuestConditionValidator.GetLeftValue( m_qr_QuestInfo, i );
							bool_ConditionInProgress = QuestConditionValidator.CheckQuestCondition( m_qr_QuestInfo, i );
						}
					}
				}
				else//질문이 지금 당장 출력되는 퀘스트의 경우.
				{
					rightvalue = QuestConditionValidator.GetLeftValue( m_qr_QuestInfo, i );
					bool_ConditionInProgress = QuestConditionValidator.CheckQuestCondition( m_qr_QuestInfo, i );
				}

				// 완료.
				spr_Toggle_Completion.SetActive(bool_ConditionInProgress);
				// The completion flag picks the toggle, highlighter and background sprites; an
				// unfinished row's count is tinted (1, 179/255, 179/255).
				spr_Highlighter.GetComponent<UISprite>().spriteName  = (bool_ConditionInProgress)? "rect_03_01": "rect_03_03";
				spr_Completion_BG.GetComponent<UISprite>().spriteName = (bool_ConditionInProgress)? "rect_05_00": "rect_05_04";
				lbl_Completion.GetComponent<UILabel>().text = string.Format("{0}/{1}",rightvalue, value);
				lbl_Completion.GetComponent<UILabel>().color = (bool_ConditionInProgress)? Color.white: new Color(1.0f, 179/255.0f, 179/255.0f);
			}
		}
		// Layout runs after the loop because it needs the visible row count; the scroll view is
		// reset afterwards since rows were switched on or off.
		SetWindowSize(Quest_Cnt);
		UIScrollView scrollView = grid_DetailQuests.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}

	// 퀘스트 창의 크기를 퀘스트의 수에따라 변경한다.
	private void SetWindowSize( int arg_Count )
	{
		// distance is how far the window shrinks for missing rows: 0 at QUESTMAX rows, else 80 per
		// row below QUESTMAX - 1 plus 20. If QUESTMAX were 5 and 3 rows showed, distance = 80 * (4
		// - 3) + 20 = 100, so frame_Normal becomes 480 high, the buttons sit at y -128 and Root
		// moves to y -50.
		int distance = 0;

		if (arg_Count == Quest.QUESTMAX)
		{
			distance = 0;
		}
		else
		{
			distance =  80 * ((Quest.QUESTMAX - 1) - arg_Count) + 20;
		}

		ObjectFinder.Seek(m_go_Frame, "frame_Normal").GetComponent<UISprite>().height = 580 - distance;
		ObjectFinder.Seek(m_go_Frame, "frame_Normal_2").GetComponent<UISprite>().height = 570 - distance;
		ObjectFinder.Seek(m_go_Frame, "frame_Normal_3").GetComponent<UISprite>().height = 560 - distance;

		m_go_RewardBoard.transform.localPosition = new Vector2( 0, -116 + distance);
		// Cancel at x 95, instant work at -95 and OK at 0 are the defaults; SetButtonState may
		// move the cancel button afterwards.
		m_go_btn_Cancel.transform.localPosition = new Vector2( 95, -228 + distance);
		m_go_btn_InstantWork.transform.localPosition = new Vector2( -95, -228 + distance);
		m_go_btn_OK.transform.localPosition = new Vector2( 0, -228 + distance);

		GameObject go_Root = ObjectFinder.Seek(this.gameObject, "Root");
		go_Root.transform.localPosition = new Vector2( 0 , -distance * 0.5f);
	}

	/// <summary>
	/// Fills the EXP, coin and desirability labels from the quest row, shows the desire slot only
	/// for a non-zero desirability and the item slot only for a non-NULL reward_item, then lays the
	/// four slots out 110 units apart.
	/// </summary>
	private void SetRewards()
	{
		//EXP, Coin, Desire는 UI에서 각 슬롯별로 Disable처리 된 상태.
		//Reward
		m_lbl_reward_EXP.text = m_qr_QuestInfo.GetInteger("reward_exp").ToString();
		m_lbl_reward_Coin.text = m_qr_QuestInfo.GetInteger("reward_coin").ToString();
		m_lbl_reward_Desire.text = m_qr_QuestInfo.GetInteger("reward_desirability").ToString();

		bool hasDesireRwd = (m_qr_QuestInfo.GetInteger("reward_desirability") == 0)? false: true;
		bool hasItemRwd = false;

		if (!m_qr_QuestInfo.IsNULL("reward_item"))
		{
			hasItemRwd = true;
			string s_rewarditem_List = m_qr_QuestInfo.GetString("reward_item");
			UISprite spr_ItemImage = ObjectFinder.Seek(m_go_view_RewardItem, "spr_item").GetComponent<UISprite>();
			UILabel lbl_ItemCount = ObjectFinder.Seek(m_go_view_RewardItem, "lbl_value").GetComponent<UILabel>();

			// reward_item is parsed by InventoryManager, and only the first resulting slot is
			// displayed, with its count.
			UserStorageSlot rewarditem = InventoryManager.GetUserStorageSlotList(s_rewarditem_List)[0];

			switch (rewarditem.StorageType)
			{
				// VELROVIK.StorageTypes has no FUSION_ITEM; GIFT is the consumable (gift) inventory.
				// case StorageTypes.FUSION_ITEM:
				case StorageTypes.CONSUMABLE_ITEM_INVENTORY:
					// Consumable rewards get the fixed gift icon; every other storage type gets
					// the pool sprite for its type and Id.
					spr_ItemImage.spriteName = "icon_gift_accept";
					break;
				default:
					m_ResourcePool.SetSprite(spr_ItemImage, rewarditem.StorageType, rewarditem.Id);
					break;
			}

			lbl_ItemCount.text = rewarditem.Count.ToString();
		}

		if (hasDesireRwd)
		{
			UISprite spr_DesireImage = ObjectFinder.Seek(m_go_view_Desire, "spr_item").GetComponent<UISprite>();

			m_ResourcePool.SetSprite(spr_DesireImage, AssetResourcePool.AtlasType.MAND_FACE, m_LinkedQuest.m_uid_Mandrake);
		}

		m_go_view_Desire.SetActive(hasDesireRwd);
		m_go_view_RewardItem.SetActive(hasItemRwd);
		//출력 위치
		float adjustPosX = 0;
		// With exactly one of the two optional slots visible, all four slots shift by 55 so the
		// three shown sit symmetrically. Desire without item gives -55: coin at -110, EXP at 0,
		// desire at 110. Item without desire gives 55: item at -110, coin at 0, EXP at 110.
		if (hasDesireRwd && hasItemRwd || !hasDesireRwd && !hasItemRwd)
		{
			adjustPosX = 0;
		}
		else if (hasDesireRwd && !hasItemRwd)
		{
			adjustPosX = -55;
		}
		else if (!hasDesireRwd && hasItemRwd)
		{
			adjustPosX = 55;
		}

		m_go_view_RewardItem.transform.localPosition = new Vector3(-165 + adjustPosX, 0, 0);
		m_go_view_Coin.transform.localPosition = new Vector3(-55 + adjustPosX, 0, 0);
		m_go_view_EXP.transform.localPosition = new Vector3(55 + adjustPosX, 0, 0);
		m_go_view_Desire.transform.localPosition = new Vector3(165 + adjustPosX, 0, 0);
	}

	/// <summary>
	/// Three outcomes: a running quest in DONE or CHECK gets the complete button alone; any other
	/// running quest hides OK and shows cancel and instant work by quest type and flags; a quest
	/// that isn't running gets the accept button alone.
	/// </summary>
	private void SetButtonState()
	{
		if ( model_NormalQuest.IsItRunningQuest(m_LinkedQuest.m_uid) )
		{
			Quest quest = model_NormalQuest.prop_list_Quest.Find(( Quest x ) => { return x.m_uid == m_LinkedQuest.m_uid; } );
			if ( quest.m_State == QuestState.DONE || quest.m_State == QuestState.CHECK)
			{
				// CHECK is turned into DONE on the Quest object held in
				// model_NormalQuest.prop_list_Quest, so the change outlasts this window.
				quest.m_State = QuestState.DONE;
				m_qstate_btn_OK = QuestState.DONE;
				m_go_btn_OK.SetActive(true);
				ObjectFinder.Seek(m_go_btn_OK, "lbl_Normal").GetComponent<UILabel>().text = TextConvertor.Load(11);
				m_go_btn_Cancel.SetActive(false);
				m_go_btn_InstantWork.SetActive(false);
			}
			else
			{
				m_qstate_btn_OK = QuestState.PROGRESSING;
				m_go_btn_OK.SetActive(false);

				//포스 퀘스트, 취소 불가
				//선택 퀘스트, 취소불가
				//일반 퀘스트, 가능
				if (quest.m_Type == QuestType.FORCE)
				{
					m_go_btn_Cancel.SetActive(false);
				}
				else if (quest.m_Type == QuestType.EVENT)//이벤트 퀘스트, 이벤트 퀘스트 중에 수락해서 진행중인 경우에도 불가 우선 시간이 남지않았다. - 20151027
				{
					//남은 시간있는 지 체크
					bool isItAcceptableQuest = model_NormalQuest.IsItAcceptableQuest(quest.m_uid);
					m_go_btn_Cancel.SetActive(!isItAcceptableQuest);//가능하면 보이고, 불가능하면 감춘다.( 기간만료 같은 경우 임무 숨기기.)
					m_go_btn_Cancel.transform.localPosition = new Vector2( 0, m_go_btn_Cancel.transform.localPosition.y );//차지하는 빈 버튼 공간 제거.
				}
				else
				{
					m_go_btn_Cancel.SetActive(true);
					m_go_btn_Cancel.transform.localPosition = new Vector2( 95, m_go_btn_Cancel.transform.localPosition.y );//원위치
				}

				// Instant work appears only when the quest allows cash completion, with
				// m_InstantCash as its label.
				m_go_btn_InstantWork.SetActive(quest.m_CanCompleteWithCash);
				ObjectFinder.Seek(m_go_btn_InstantWork, "lbl_Cash").GetComponent<UILabel>().text = quest.m_InstantCash.ToString();
			}
		}
		else
		{
			m_qstate_btn_OK = QuestState.NEW;
			m_go_btn_OK.SetActive(true);
			ObjectFinder.Seek(m_go_btn_OK, "lbl_Normal").GetComponent<UILabel>().text = TextConvertor.Load(2174);
			m_go_btn_InstantWork.SetActive(false);
			m_go_btn_Cancel.SetActive(false);
		}
	}



	private void SetQuestConditionSprite(UISprite arg_Target, int arg_Uid, string arg_FunctionName)
	{
		// Restoring the backup atlas first means the names set below refer to that atlas; Lv,
		// Coin, SuddenTalk and any unlisted name keep the icon's previous sprite name on it.
		arg_Target.atlas = m_OriginAtlasBackup;

		switch( arg_FunctionName )
		{
			case "Lv":
				break;
			case "Coin":
				break;
			case "SpecificHouseHave":
			case "HouseLevelOnMap":
			case "HouseOnMapCount":
			case "HouseHaveCount":
				arg_Target.spriteName = "icon_group_house";
				break;
			case "Resource":
				// Resource conditions use the pool sprite for the parsed uid, which is -1 when the
				// argument was empty.
				m_ResourcePool.SetSprite( arg_Target , AssetResourcePool.AtlasType.RESOURCE, arg_Uid );
				break;
			case "SuddenTalk":
				break;
			case "DecoOnMapCount":
			case "SpecificDecoOnMapCount":
				arg_Target.spriteName = "icon_group_deco";
				break;
			case "TileOnMapCount":
			case "SpecificTileSetOnMapCount":
				arg_Target.spriteName = "icon_tile";
				break;
			case "SpecificMandTreasure":
			case "SpecificMandAnyTreasure":
				arg_Target.spriteName = "icon_group_tamhum";
				break;
			case "SpecificEcoPoint":
			case "EcoPoint":
				arg_Target.spriteName = "UI_icon_eco_0";
				break;
			case "SpecificFactoryHave":
			case "FactoryHaveCount":
				arg_Target.spriteName = "icon_group_factory";
				break;
			case "TownHallLv":
				arg_Target.spriteName = "icon_group_townhall";
				break;
			case "SpecificBasicFactoryLv":
			case "MerchantWandererHouseLv":
				arg_Target.spriteName = "icon_upgrade";
				break;
		}
	}
}
