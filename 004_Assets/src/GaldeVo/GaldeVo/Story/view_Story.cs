/*
 * Shows a scrollable list of Story_PlantBook stories, each unlocked by an opened sudden event or a
 * completed quest. SettingData finds the widgets on first use, binds the wrap content to
 * CreateStory, sets the title and counts unlocked stories. CreateStory fills each recycled row,
 * and OnClick_Story plays an unlocked story or shows its condition text. Open hides the main UI
 * and registers Close for ESC; Close restores the UI, runs a mail check and destroys the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_Story : MonoBehaviour
{
    private UIWrapContent wrap;
    private bool m_Init;
    private List<int> m_Data;
    private rootview_Dialog m_Dialog;
    private GameObject m_StoryBG;
    private UILabel m_Count;
    private bool m_Rootview;


    private void Init()
    {
        wrap = ObjectFinder.Seek(gameObject, "[group_list]", "[list]").GetComponent<UIWrapContent>();
        m_Count = ObjectFinder.Seek(gameObject, "[group_storylist_num]", "lbl_value").GetComponent<UILabel>();

        m_Dialog = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Dialog").GetComponent<rootview_Dialog>();
        m_StoryBG = ObjectFinder.Seek(gameObject, "StoryBG");
    }

    public void Open()
    {
        m_Rootview = true;
        // Only in build-index-4 scenes are the dandelions hidden.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4)
        {
            GameObject bgm = ObjectFinder.Seek(GameObject.Find("Objects"), "Dandelion");
            if (bgm.activeSelf)
            {
                ObjectFinder.Seek(bgm, "Dandelions").SetActive(false);
            }
        }
        // Close is registered so ESC runs it; Close removes it again before destroying the window.
        ESCWindowCloser.Register(gameObject, Close);
        MapManager.Show_MainUI(false, name);
    }

    public void Close()
    {
        m_Rootview = false;
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("1_FXS_ui_system");
        ESCWindowCloser.Remove(Close);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4)
        {
            MandrakeManager.MandrakeTalk();
            MandrakeManager.WalkerTalk();
        }

        // Restores the dandelions in whatever scene is active when the window closes.
        GameObject bgm = ObjectFinder.Seek(GameObject.Find("Objects"), "Dandelion");
        if (bgm.activeSelf)
        {
            ObjectFinder.Seek(bgm, "Dandelions").SetActive(true);
        }
        MapManager.Show_MainUI(true, name);
        ObjectFinder.Seek(GameObject.Find("System"), "Tools", "MailRefreshLooper").GetComponent<MailRefreshLooper>().CheckNew();
        // Destroying ends this view; a new instance is needed to show stories again.
        Destroy(gameObject);
    }

    public void SettingData(List<int> data)
    {
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        m_Data = data;

        // The wrap uses indices from 0 down to -(n-1), so CreateStory negates realIndex: realIndex
        // -2 maps to m_Data[2].
        wrap.minIndex = -(m_Data.Count - 1);
        wrap.onInitializeItem = CreateStory;
        wrap.ResetChildPositions();

        // Requires a non-empty list; the first uid picks the mandrake used for the title.
        SQLiteQuery m_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid={0}", m_Data[0]), false, new string[] { "*" });
        m_Query.Step();
        int mand = m_Query.GetInteger("uid_mandrake");
        m_Query.Release();

        // m_Rootview is set only by Open, so calling Open before SettingData switches the title to
        // the fixed text 1079.
        if (!m_Rootview)
        {
            m_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", mand), false, new string[] { "*" });
            m_Query.Step();
            ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(1811), m_Query.GetString("name"));
            m_Query.Release();
        }
        else
        {
            ObjectFinder.Seek(gameObject, "[window_header]", "lbl_title").GetComponent<UILabel>().text = TextConvertor.Load(1079);
        }
        int count = 0;

        // Runs one query per story to build the unlocked count, e.g. "3 / 5".
        for (int i = 0; i < m_Data.Count; ++i)
        {
            m_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid={0}", m_Data[i]), false, new string[] { "*" });
            m_Query.Step();
            if (Active_Story(m_Query))
            {
                count++;
            }
            m_Query.Release();
        }
        m_Count.text = string.Format("{0} / {1}", count, m_Data.Count);
    }

    private void CreateStory(GameObject arg_This, int wrapIndex, int realIndex)
    {
        int ind = -realIndex;
        // Indices past the list leave the row unchanged.
        if (ind < m_Data.Count)
        {
            // The row name keeps the story uid, which OnClick_Story reads back for its query.
            arg_This.name = m_Data[ind].ToString();

            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid={0}", m_Data[ind]), false, new string[] { "*" });
            query.Step();

            ObjectFinder.Seek(arg_This, "lbl_story_name").GetComponent<UILabel>().text = query.GetString("title");

            UISprite icon_story = ObjectFinder.Seek(arg_This, "img_icon_story").GetComponent<UISprite>();
            UILabel lblst = ObjectFinder.Seek(arg_This, "[btn_normal]", "lbl_Normal").GetComponent<UILabel>();
            if (Active_Story(query))
            {
                icon_story.color = Color.white;
                lblst.text = TextConvertor.Load(1809);
            }
            else
            {
                icon_story.color = Color.grey;
                // Locked rows use text 1905 when opened through Open, otherwise text 1810.
                if (m_Rootview)
                {
                    lblst.text = TextConvertor.Load(1905);
                }
                else
                {
                    lblst.text = TextConvertor.Load(1810);
                }
            }
            query.Release();
        }
    }

    private bool Active_Story(SQLiteQuery data)
    {
        bool active = false;
        // Types other than sudden, quest and main are always locked.
        switch (data.GetString("type"))
        {
            case "sudden":
                active = Check_Sudden(data.GetInteger("uid_type"));
                break;
            case "quest":
            case "main":
                active = Check_Quest(data.GetInteger("uid_type"));
                break;
        }

        return active;
    }

    private bool Check_Sudden(int uid)
    {
        return MandTalkManager.GetSuddenEventOpened(uid);
    }

    private bool Check_Quest(int uid)
    {
        return model_NormalQuest.prop_dic_CompletedQuest[uid];
    }

    public void OnClick_Story(GameObject obj)
    {
        SQLiteQuery lQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook", string.Format("uid={0}", obj.name), false, new string[] { "*" });
        lQuery.Step();

		// The unlocked state is read back from the button label: only rows CreateStory labelled
		// with text 1809 play.
		if (ObjectFinder.Seek(obj, "[btn_normal]", "lbl_Normal").GetComponent<UILabel>().text.Equals(TextConvertor.Load(1809)))
        {
            // scenekey must hold at least two comma-separated integers, e.g. "12,3" calls
            // ShowDialog(12, 3, ...); otherwise int.Parse or the index throws.
            string[] sk = lQuery.GetString("scenekey").Split(new char[] { ',' });
            int key1 = int.Parse(sk[0]);
            int key2 = int.Parse(sk[1]);
            m_Dialog.ShowDialog(key1, key2, true, null, 1);
            m_StoryBG.SetActive(true);
            // Set after ShowDialog, so the background shown above is hidden when the dialog ends.
            m_Dialog.m_OnEnd = () =>
            {
                m_StoryBG.SetActive(false);
            };
        }
        else
        {
            MessageBoxManager.ShowSimpleCheckBox(lQuery.GetString("condition_text"));
        }
        lQuery.Release();
    }
}
