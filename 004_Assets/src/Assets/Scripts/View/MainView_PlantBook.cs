/*
 * Runs a two-tab plant book window, with a Mandrake tab and an Illust tab. Awake caches the header
 * label, the tab buttons and the scroll views, and hides every tab's state marker. Show opens the
 * Mandrake tab first. Each tab click then calls TabSwitch to restyle the tab buttons, followed by
 * a Choice method. The Choice method sets the title and the collection counter, which it reads
 * from a local database table count, and then shows only its own scroll content.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class rootview_PlantBook : View
{
    /// <summary>
    /// Number of tabs, taken from the tab container's child count; every per-tab list below is
    /// indexed up to this value.
    /// </summary>
    private int m_viewCount = 0;
    private int m_BeforeIllustCount = 0;

    [HideInInspector]
    public List<GameObject> m_TabState = new List<GameObject>();

    private UILabel lbl_Title = null;
    private List<GameObject> m_View = new List<GameObject>();
    private List<UIScrollView> m_Scroll = new List<UIScrollView>();
    private List<UISprite> m_TabImg = new List<UISprite>();
    private List<UILabel> m_TabLabel = new List<UILabel>();
    private List<UIProgressBar> m_Count = new List<UIProgressBar>();
    private List<UIButton> m_TabButton = new List<UIButton>();

    private void Awake()
    {
        lbl_Title = ObjectFinder.Seek(this.gameObject, "Root", "[window_header]", "lbl_title").GetComponent<UILabel>();
        GameObject ViewTab = ObjectFinder.Seek(this.gameObject, "Root", "[window_tab]");
        m_viewCount = ViewTab.transform.childCount;

        m_Scroll.Add(ObjectFinder.Seek(this.gameObject, "Root", "Container_Mandrake").GetComponent<UIScrollView>());
        m_Scroll.Add(ObjectFinder.Seek(this.gameObject, "Root", "Container_Illust").GetComponent<UIScrollView>());

        m_Count.Add(ObjectFinder.Seek(this.gameObject, "Root", "[mand_count]").GetComponent<UIProgressBar>());
        m_Count.Add(ObjectFinder.Seek(this.gameObject, "Root", "[illust_count]").GetComponent<UIProgressBar>());

        // The loop indexes m_Scroll, which holds exactly the two scroll views added above, so the
        // tab container must have no more than two children.
        for (int i = 0; i < m_viewCount; ++i)
        {
            m_View.Add(ObjectFinder.Seek(m_Scroll[i].gameObject, "view_Scroll"));
            m_TabButton.Add(ObjectFinder.Seek(ViewTab.transform.GetChild(i).gameObject, "toggle_Normal").GetComponent<UIButton>());
            m_TabImg.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "icon").GetComponent<UISprite>());
            m_TabLabel.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "lbl_title").GetComponent<UILabel>());
            m_TabState.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "state"));
            m_TabState[i].SetActive(false);
        }
    }

    public override void Show(params object[] arg_Params)
    {
        gameObject.SetActive(true);
        // Lights the first tab's state marker only when new mandrakes are listed; Awake has
        // already turned every marker off.
        if (UserInfoManager.m_NewMandList.Count != 0)
        {
            Debug.Log("New Mand");
            m_TabState[0].SetActive(true);
        }
        // The tab styling and its content are switched together so the highlighted tab always
        // matches the visible view.
        TabSwitch(0);
        ChoiceMandrake();
        base.Show();
        this.m_Prefab = true;
        NewManager.SetNewIcon(NewManager.Type.PLANTBOOK, false);

    }    

    /// <summary>
    /// Counts every row of the table named "&lt;str&gt;_PlantBook" by stepping through it; the
    /// "1=1" condition selects all rows. For example, "Mandrake" queries Mandrake_PlantBook, and 12
    /// rows return 12. The query is released before returning.
    /// </summary>
    int CountPlantBook(string str)
    {
        int count = 0;
        SQLiteQuery sr = null;
        sr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("{0}_PlantBook", str), string.Format("1=1"), false, "*");

        while (sr.Step())
        {
            ++count;
        }
        sr.Release();
        return count;
    }

    void ChoiceMandrake()
    {
        //버튼 선택
        lbl_Title.text = TextConvertor.Load(1803);

        // The label and the bar share one ratio, owned over total: with 3 owned and 12 in the
        // table, the label reads "3 / 12" and the bar value is 0.25. CountPlantBook runs its query
        // once for each use here.
        ObjectFinder.Seek(m_Count[0].gameObject, "lbl_count").GetComponent<UILabel>().text =
            string.Format("{0} / {1}", UserInfoManager.m_MandList.Count, CountPlantBook("Mandrake"));
        m_Count[0].value = (float)UserInfoManager.m_MandList.Count / (float)CountPlantBook("Mandrake");

        m_View[0].GetComponent<view_Mandrake>().OpenMandrake();
        m_Count[0].gameObject.SetActive(true);
        m_Count[1].gameObject.SetActive(false);
        ContentsSwitch(0);
        // Drag amount and position are reset and the panel is refreshed, so the list reopens
        // scrolled to its start.
        m_Scroll[0].SetDragAmount(0.0f, 0.0f, false);
        m_Scroll[0].ResetPosition();
        m_Scroll[0].GetComponent<UIPanel>().Refresh();
    }

    void ChoiceIllust()
    {
        lbl_Title.text = TextConvertor.Load(1804);

        ObjectFinder.Seek(m_Count[1].gameObject, "lbl_count").GetComponent<UILabel>().text =
            string.Format("{0} / {1}", 0, CountPlantBook("Illust"));

        m_View[1].GetComponent<view_Illust>().OpenIllust();
        m_Count[0].gameObject.SetActive(false);
        m_Count[1].gameObject.SetActive(true);
        ContentsSwitch(1);
        m_Scroll[1].SetDragAmount(0.0f, 0.0f, false);
    }
    
    /// <summary>
    /// The selected tab gets a white, full-colour look and its button is disabled so it can't be
    /// pressed again. Every other tab is grayed, gets a black label and stays clickable. If num
    /// matches no tab, every tab is left grayed and enabled.
    /// </summary>
    void TabSwitch(int num)
    {
        for (int i = 0; i < m_viewCount; ++i)
        {
            m_TabImg[i].color = Color.gray;
            m_TabLabel[i].color = new Color(0, 0, 0);
            m_TabImg[i].GrayScale(true);
            m_TabButton[i].enabled = true;
            if (i == num)
            {
                m_TabImg[i].color = Color.white;
                m_TabLabel[i].color = Color.white;
                m_TabImg[i].GrayScale(false);
                m_TabButton[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// Deactivates all content views and then reactivates only the one at num, so at most one is
    /// visible.
    /// </summary>
    void ContentsSwitch(int num)
    {
        for (int i = 0; i < m_viewCount; ++i)
        {
            m_View[i].gameObject.SetActive(false);
            if (i == num)
            {
                m_View[i].gameObject.SetActive(true);
            }
        }
    }

    public void OnClickTab(GameObject obj)
    {
        // Dispatches on the clicked object's name; any name other than the two toggles does
        // nothing.
        switch (obj.name)
        {
            case "view_toggle_00":
                TabSwitch(0);
                ChoiceMandrake();
                break;

            case "view_toggle_01":
                TabSwitch(1);
                ChoiceIllust();
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
