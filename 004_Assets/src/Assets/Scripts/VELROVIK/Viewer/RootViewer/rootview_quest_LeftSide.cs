/*
 * Fills the quest icon column from model_NormalQuest.prop_list_Quest: Refresh hides every icon
 * child, then shows and sets up one icon per quest at the same child index, storing the quest in
 * m_Quests under that index. A click parses the index from the icon's name and opens that quest.
 * ShowForcedQuest picks at most one FORCE or EVENT quest to open by itself. Opening accepts a new
 * FORCE or EVENT quest at once and follows with a dialog or the detail window; any other quest
 * gets a freshly instantiated detail window.
 */
using UnityEngine;
using VELROVIK;
using System;
using QuestType = VELROVIK.QuestTypes;

public class rootview_quest_LeftSide : View
{
	private AssetResourcePool m_ResourcePool;
	private GameObject m_view_QuestIcons;
	/// <summary>
	/// Refresh fills it by icon child index; with QUESTMAX entries, a longer quest list would throw
	/// there.
	/// </summary>
	private Quest[] m_Quests;
	private  bool m_Init = false;

	public override void Initialize (bool arg_ApplySub = false)
	{
		base.Initialize(arg_ApplySub);
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_view_QuestIcons = ObjectFinder.Seek(this.gameObject, "view_QuestIcons");
		m_Quests = new Quest[Quest.QUESTMAX];
		m_Init = true;

		// m_Init is set before this call because HideAllQuestIcons calls Initialize while m_Init
		// is false.
		HideAllQuestIcons();
	}

	public override void Show (params object[] arg_Params)
	{
		// Only activates the object; the icons change only through Refresh.
		gameObject.SetActive(true);
	}

	public override void Hide ()
	{
		gameObject.SetActive(false);
	}

	//////////////////////////////////////////////////////////////////////////////////////////
	public void Refresh(bool arg_ShowForcedQuest = true)
	{
		HideAllQuestIcons();

		SetQuestCount(model_NormalQuest.prop_list_Quest.Count);

		for (int i = 0; i < model_NormalQuest.prop_list_Quest.Count; ++i)
		{			
			// GetChild(i) requires at least as many icon children as there are quests.
			GameObject icon = m_view_QuestIcons.transform.GetChild(i).gameObject;
			Quest quest = model_NormalQuest.prop_list_Quest[i];
			Debug.Log("model_NormalQuest.prop_list_Quest " + quest.m_uid);
			m_Quests[i] = quest;

			SetMandrakeImage(icon, quest);
			// SetQuestProgress runs after SetQuestType so a finished quest's completed sprites
			// replace the type sprites.
			SetQuestType(icon, quest);
			SetQuestProgress(icon, quest);

			if (!icon.activeInHierarchy)
			{
				icon.SetActive(true);
			}
		}

		// Runs after the loop so the grid lays out the icons as just activated.
		m_view_QuestIcons.GetComponent<UIGrid>().Reposition();

		if (arg_ShowForcedQuest)
		{
			ShowForcedQuest();
		}
	}

	public void ShowForcedQuest()
	{
		// Nothing opens while the list is missing or another window is up, as reported by
		// ESCWindowCloser.NothingPopedUp.
		if(model_NormalQuest.prop_list_Quest == null
			||ESCWindowCloser.NothingPopedUp() == false)
		{
			return;
		}

		// First pass: the earliest FORCE or EVENT quest still NEW. Only when there is none does
		// the second pass look for a FORCE quest in CHECK, which is turned into DONE before
		// opening; each call opens at most one quest.
		for (int i = 0; i <  model_NormalQuest.prop_list_Quest.Count; ++i)
		{
			Quest quest = model_NormalQuest.prop_list_Quest[i];

			if ( quest.m_Type == QuestType.FORCE
				|| quest.m_Type == QuestType.EVENT )
			{	//강제, 선택 퀘스트를			
				// 받지 않은 상태면 보여주고
				if (quest.m_State == QuestState.NEW)
				{
					ShowSelectedQuest(i);
					return;
				}
			}
		}

		for (int i = 0; i < model_NormalQuest.prop_list_Quest.Count; ++i)
		{
			Quest quest = model_NormalQuest.prop_list_Quest[i];

			if ( quest.m_Type == QuestType.FORCE )
			{	//강제 퀘스트를
				//Check이면 Done으로 세팅한 후 보여준다.
				if (quest.m_State == QuestState.CHECK)
				{
					quest.m_State = QuestState.DONE;
					ShowSelectedQuest(i);
					return;
				}
			}
		}
	}

	//Callback로 넘겨진 gameobject
	public void onclick_ShowSelectedQuest( string arg_IconName )
	{
		// For an icon named, say, "icon_3", the text after the last underscore gives index 3.
		int index_Selected = GetQuestIconIndex(arg_IconName);
		ShowSelectedQuest(index_Selected);
	}

	public void ShowSelectedQuest( int arg_Index )
	{
		GameObject go_UI = GameObject.Find("UI");
		// Reads the quest cached by the last Refresh, not the live list.
		Quest quest_Linked = m_Quests[arg_Index];
		string NovelHeadKey =  DBHelper.QUEST.GetNovelHeadKeyByQuestUID(quest_Linked.m_uid);

		// A NEW FORCE or EVENT quest is accepted right away; in the accept callback a NovelHeadKey
		// of the form group,key,uid opens that dialog with the quest, and without a key the
		// existing rootview_quest_Center under UI is shown.
		if ((quest_Linked.m_Type == QuestType.FORCE || quest_Linked.m_Type == QuestType.EVENT)
			&& quest_Linked.m_State == QuestState.NEW)
		{
			if (NovelHeadKey != null)
			{
				string[] splitKey = NovelHeadKey.Split(',');
				int group = int.Parse(splitKey[0]);
				int key = int.Parse(splitKey[1]);
				int uid = int.Parse(splitKey[2]);

				model_NormalQuest.AcceptQuest(
					quest_Linked
					, () =>
					{
						DebugHelper.Log("[Veltalor] HeadKey : {0}", NovelHeadKey);

						ObjectFinder.Seek(go_UI, "rootview_Dialog")
							.GetComponent<rootview_Dialog>().ShowDialog(group, key, true, quest_Linked,uid);
					}
					);
			}
			else
			{
				model_NormalQuest.AcceptQuest(
					quest_Linked
					, () =>
					{
						GameObject rootview_Quest_Center = ObjectFinder.Seek(go_UI, "rootview_quest_Center");
						rootview_Quest_Center.GetComponent<rootview_quest_Center>().Show(quest_Linked);
					});
			}
		}
		else
		{
			//유저의 수락을 요하는 임무의 경우 창을 띄운다.
			GameObject rootview_Quest_Center = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Rootviews/rootview_quest_Center"));
			rootview_Quest_Center.GetComponent<rootview_quest_Center>().Show(quest_Linked);
		}
	}
	//////////////////////////////////////////////////////////////////////////////////////////////
	private void HideAllQuestIcons()
	{
		if (!m_Init)
		{
			Initialize();
		}

		for (int i = 0; i < m_view_QuestIcons.transform.childCount; ++i)
		{
			m_view_QuestIcons.transform.GetChild(i).gameObject.SetActive(false);

			UISprite spr_Icon = ObjectFinder.Seek(m_view_QuestIcons.transform.GetChild(i).gameObject, "spr_MandrakeIcon").GetComponent<UISprite>();
			// Hidden icons are marked with true; SetMandrakeImage marks each shown icon false
			// again.
			m_ResourcePool.SetSpriteDisposable(spr_Icon, true);
		}
	}

	private int GetQuestIconIndex( string arg_IconName )
	{
		string[] split = arg_IconName.Split('_');
		return int.Parse( split[split.Length - 1]);
	}

	//n/5
	private void SetQuestCount(int arg_Count)
	{
		UILabel lbl_QuestCntNum = ObjectFinder.Seek(this.gameObject, "view_QuestNum", "lbl_value").GetComponent<UILabel>();
		lbl_QuestCntNum.text = string.Format("{0}/{1}", arg_Count, Quest.QUESTMAX);
	}

	//이미지
	private void SetMandrakeImage(GameObject arg_Icon, Quest arg_Quest)
	{
		UISprite spr_MandrakeImage = ObjectFinder.Seek(arg_Icon, "spr_MandrakeIcon").GetComponent<UISprite>();
		m_ResourcePool.SetSprite(spr_MandrakeImage, AssetResourcePool.AtlasType.MAND_FACE, arg_Quest.m_uid_Mandrake);
		m_ResourcePool.SetSpriteDisposable(spr_MandrakeImage, false);
	}

	private void SetQuestType(GameObject arg_Icon, Quest arg_Quest)
	{
		UISprite spr_Progress_BG = ObjectFinder.Seek(arg_Icon, "guage_Quest").GetComponent<UISprite>();
		UISprite spr_StateBadge = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

		if (arg_Quest.m_Type == QuestType.FORCE)
		{
			spr_Progress_BG.spriteName = "pb_bar_01_00";//진하게
			spr_StateBadge.spriteName = "icon_talkbox_05_01";
		}
		else
		{
			spr_Progress_BG.spriteName = "pb_bar_01_01";//연하게
			spr_StateBadge.spriteName = "icon_talkbox_05_00";
		}
	}

	/// <summary>
	/// Maps state to badge: NONE hides it, CHECK and DONE show Completed, NEW shows New, and
	/// PROGRESSING shows prg_Normal for NORMAL quests and prg_Forced for the rest.
	/// </summary>
	private void SetQuestState( GameObject arg_Icon, Quest arg_Quest )
	{
		UISprite spr_StateBadge = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

		switch( arg_Quest.m_State )
		{
			// 없음.
			case QuestState.NONE:
				spr_StateBadge.gameObject.SetActive(false);
				break;
			case QuestState.CHECK:
			case QuestState.DONE:
				spr_StateBadge.gameObject.SetActive(true);
				spr_StateBadge.spriteName = "Completed";
				break;
			case QuestState.NEW:
				spr_StateBadge.gameObject.SetActive(true);
				spr_StateBadge.spriteName = "New";
				break;
			//퀘스트 진행 중.
			case QuestState.PROGRESSING:
				spr_StateBadge.gameObject.SetActive(true);

				if ( arg_Quest.m_Type == QuestType.NORMAL)
					spr_StateBadge.spriteName = "prg_Normal";
				else
					spr_StateBadge.spriteName = "prg_Forced";
				break;
		}
	}

	private void SetQuestProgress(GameObject arg_Icon, Quest arg_Quest)
	{
		UISprite spr_Progress_BG = ObjectFinder.Seek(arg_Icon, "guage_Quest").GetComponent<UISprite>();
		UISprite spr_StateBadge = ObjectFinder.Seek(arg_Icon, "spr_StateBadge").GetComponent<UISprite>();

		// fillAmount takes the completion ratio as is; only exactly 1.0 swaps in the completed bar
		// and badge, overriding what SetQuestType chose.
		spr_Progress_BG.fillAmount = arg_Quest.m_PercentageOfQuestCompletion;

		// 완료.
		if ( arg_Quest.m_PercentageOfQuestCompletion == 1.0f )
		{
			spr_Progress_BG.spriteName = "pb_bar_01_02";//완료된 경우
			spr_StateBadge.spriteName = "icon_talkbox_05_02";
		}
	}
}
