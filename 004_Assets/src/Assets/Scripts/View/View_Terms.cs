/*
 * Shows a paged terms dialog. Open resolves its child widgets once, loads every "context" value
 * from the local Terms table into a list, and shows the first page with a "current/total" counter.
 * Prev and Next step a page index within the list, toggle the end buttons and reset scrolling.
 * Closing hides the view only in build index 4 or when m_Check is set, and agreeing is passed to
 * the title scene manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class rootview_Terms : View
{
    private UIScrollBar m_ScrollBar;
    private UIScrollView m_ScrollView;
    public bool m_Check = false;

    private UILabel m_Text;
    private UILabel m_Num;

    private GameObject m_Prev;
    private GameObject m_Next;

    private bool m_Init = false;
    /// <summary>
    /// Zero-based index of the shown page in m_TermsList; the counter displays it plus one.
    /// </summary>
    private int m_Sink = 0;

    private List<string> m_TermsList = new List<string>();

    void Init()
    {
        GameObject go = ObjectFinder.Seek(this.gameObject, "Root");
        m_ScrollBar = ObjectFinder.Seek(go, "ScrollBar").GetComponent<UIScrollBar>();
        m_ScrollView = ObjectFinder.Seek(go, "scrview_Context").GetComponent<UIScrollView>();
        m_Text = ObjectFinder.Seek(go, "scrview_Context", "lbl_Normal").GetComponent<UILabel>();
        m_Num = ObjectFinder.Seek(go, "lbl_num").GetComponent<UILabel>();
        m_Prev = ObjectFinder.Seek(go, "btn_Prev");
        m_Next = ObjectFinder.Seek(go, "btn_Next");

        m_ScrollView.SetDragAmount(0.0f, 0.0f, false);
    }

    public override void Show(params object[] arg_Params)
    {
        base.Show(arg_Params);
        this.m_Prefab = true;
        GameObject text = ObjectFinder.Seek(this.gameObject, "Root", "scrview_Context", "lbl_Normal");
        UILabel label = text.GetComponent<UILabel>();
        BoxCollider2D boxcol = text.GetComponent<BoxCollider2D>();
        // Sizes the label's 2D collider to the label, then shifts it down by half the height
        // (height 400 gives offset -200).
        boxcol.size = new Vector2((float)label.width, (float)label.height);
        boxcol.offset = new Vector2(0, (float)(-(label.height / 2)));
        // Every Open resets to page 0, so there is no previous page to show.
        m_Prev.SetActive(false);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Open(bool option = false)
    {
        // Widget references are resolved only on the first Open, before anything below uses them.
        if (!m_Init)
        {
            m_Init = true;
            Init();
        }

        m_TermsList.Clear();
        SQLiteQuery sr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Terms", string.Empty, false, "*");
        while (sr.Step())
        {
            m_TermsList.Add(sr.GetString("context"));
        }
        sr.Release();

        m_Sink = 0;
        // Next appears only when a second page exists: with 3 terms, 0 < 2 shows it.
        m_Next.SetActive(m_Sink < m_TermsList.Count - 1);

        m_Num.text = string.Format("{0}/{1}", m_Sink + 1, m_TermsList.Count);
        // With an empty Terms table the list has no element 0, so this indexing throws.
        m_Text.text = m_TermsList[m_Sink];
        this.gameObject.SetActive(true);

        if (option)
        {
            GameObject go = ObjectFinder.Seek(gameObject, "Root");
            ObjectFinder.Seek(go, "btn_Text").SetActive(false);
            ObjectFinder.Seek(go, "btn_Text2").SetActive(true);
        }

        Show();
    }

    public void OnClick_Prev()
    {
        // Clamps at the first page, so extra clicks keep the index at 0.
        if (m_Sink > 0)
        {
            m_Sink--;
        }

        if (m_Sink != m_TermsList.Count - 1)
        {
            m_Next.SetActive(true);
        }

        if (m_Sink == 0)
        {
            m_Prev.SetActive(false);
        }

        m_Num.text = string.Format("{0}/{1}", m_Sink + 1, m_TermsList.Count);
        m_Text.text = m_TermsList[m_Sink];
        // Returns the scroll view to its start so each page is read from the top.
        m_ScrollView.SetDragAmount(0.0f, 0.0f, false);
    }

    public void OnClick_Next()
    {
        if (m_Sink < m_TermsList.Count - 1)
        {
            m_Sink++;
        }

        if (m_Sink != 0)
        {
            m_Prev.SetActive(true);
        }

        if (m_Sink == m_TermsList.Count - 1)
        {
            m_Next.SetActive(false);
        }

        m_Num.text = string.Format("{0}/{1}", m_Sink + 1, m_TermsList.Count);
        m_Text.text = m_TermsList[m_Sink];
        m_ScrollView.SetDragAmount(0.0f, 0.0f, false);
    }

    public void Onclick_AgreeTerms()
    {
        GameObject.Find("SceneManager").GetComponent<SceneManager_Title>().AgreeTerms();
    }

    public void OnClick_Close()
    {
        // In build index 4 Close always hides; elsewhere it needs m_Check to be set.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4)
        {
            Hide();
        }
        else if (m_Check)
        {
            Hide();
        }
    }
}
