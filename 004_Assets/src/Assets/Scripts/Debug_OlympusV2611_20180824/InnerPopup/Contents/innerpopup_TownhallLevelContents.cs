/*
 * Builds a horizontally scrolling list of town hall level milestones from the local database and
 * shows progress toward the next one. Initialize self-joins the townhall table to pair each level
 * with the one before it, keeping only rows whose animation or map size changes. Refresh calls
 * Initialize on first use, then marks each milestone against the current level, shows the needed
 * cells and sizes the gauge. Show depends on the index Refresh sets to scroll the target into
 * view, and onInitializeItem fills cells as the wrap content recycles them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class innerpopup_TownhallLevelContents : MonoBehaviour
{
    public int m_NextLevel;
    public string m_NextDesc;
    public string m_NextAniName;
    public TownhallLevelInfo.Type m_NextType;

    private bool m_Initialized;
    private List<TownhallLevelInfo> m_List;
    private int m_StandardIndex;
    private int m_Count;
    private UIScrollView m_Scroll;
    private UIWrapContent m_Contents;
    private UISprite m_Gauge_Back;
    private UISprite m_Gauge_Front;
    private UISprite m_Gauge_Indicator;

    public void Initialize()
    {
        m_Initialized = true;
        m_List = new List<TownhallLevelInfo>();

        m_Scroll = ObjectFinder.Seek(gameObject, "scrview").GetComponent<UIScrollView>();
        m_Contents = ObjectFinder.Seek(gameObject, "scrview", "view_Cells").GetComponent<UIWrapContent>();
        m_Contents.onInitializeItem = onInitializeItem;

        m_Gauge_Back = ObjectFinder.Seek(gameObject, "scrview", "view_Gauge", "gauge_Back").GetComponent<UISprite>();
        m_Gauge_Front = ObjectFinder.Seek(gameObject, "scrview", "view_Gauge", "gauge_Front").GetComponent<UISprite>();
        m_Gauge_Indicator = ObjectFinder.Seek(gameObject, "scrview", "view_Gauge", "indicator", "gauge_Indicator").GetComponent<UISprite>();

        Transform tf_cells = ObjectFinder.Seek(this.gameObject, "scrview", "view_Cells").transform;
        foreach(Transform t in tf_cells)
        {
            t.gameObject.SetActive(false);
        }

        // The first clause pairs each level a with level a+1; the second clause can only match
        // when the highest level is 1.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "townhall a, townhall b", "b.lv-1 = a.lv or (a.lv = (select max(lv) from townhall) and a.lv=1)", false, "b.lv nextlv, a.mapsize presize, b.mapsize nextsize, a.ani preani, b.ani nextani");
        while(query.Step())
        {
            // Rows where neither the animation nor the map size changes are skipped, so the list
            // holds only levels that add something.
            if(query.GetString("preani").Equals(query.GetString("nextani")) && query.GetString("presize").Equals(query.GetString("nextsize")))
            {
                
            }
            else
            {
                TownhallLevelInfo info = new TownhallLevelInfo();
                info.m_Level = query.GetInteger("nextlv");
                // A level with an unchanged animation only grew the map and counts as TILE; any
                // animation change counts as BUILDING, even if the size changed too.
                info.m_Type = query.GetString("preani").Equals(query.GetString("nextani")) ? TownhallLevelInfo.Type.TILE : TownhallLevelInfo.Type.BUILDING;
                info.m_AniName = query.GetString("nextani");

                string[] before = query.GetString("presize").Split('x');
                string[] next = query.GetString("nextsize").Split('x');

                info.m_MapSize = query.GetString("nextsize");
                // Sizes must read as "WxH", or int.Parse throws; "10x10" followed by "12x14" gives
                // "2x4".
                info.m_AddedMapSize = string.Format("{0}x{1}", (int.Parse(next[0]) - int.Parse(before[0])), (int.Parse(next[1]) - int.Parse(before[1])));

                m_List.Add(info);
            }
        }

        query.Release();
    }

    public void Refresh()
    {
        if(!m_Initialized)
        {
            Initialize();
        }

        // Levels at or below the current one get state -1, only the first higher level becomes the
        // target with state 0, and later levels get state 1.
        bool bSetTarget = false;

        for(int i = 0; i < m_List.Count; ++i)
        {
            TownhallLevelInfo info = m_List[i];

            if(info.m_Level <= TownHallManager.prop_Level)
            {
                info.m_State = -1;
            }
            else if(bSetTarget == false && info.m_Level > TownHallManager.prop_Level)
            {
                bSetTarget = true;
                m_StandardIndex = i;
                m_NextLevel = info.m_Level;
                m_NextType = info.m_Type;
                // A building milestone shows text 2013, while a tile milestone shows its new map
                // size.
                m_NextDesc = (info.m_Type == TownhallLevelInfo.Type.BUILDING) ? TextConvertor.Load(2013) : info.m_MapSize;
                m_NextAniName = info.m_AniName;
                info.m_State = 0;
            }
            else
            {
                info.m_State = 1;
            }
        }

        m_Count = m_List.Count;
        Transform tf_cells = transform.Find("scrview").Find("view_Cells");

        for(int i = 0; i < tf_cells.childCount; ++i)
        {
            // Cells past the list length are hidden; if there are more milestones than cells, the
            // wrap content reuses them.
            tf_cells.GetChild(i).gameObject.SetActive(i < m_Count);
        }

        m_Contents.maxIndex = m_Count - 1;
        m_Contents.SortAlphabetically();
        m_Scroll.ResetPosition();

        // Each milestone is 250 units wide: with 4 milestones and the target at index 2, the back
        // bar is 1000, the front bar is 510 and the indicator sits at x 496. With no target, the
        // front bar is 1010.
        m_Gauge_Back.width = 250 * m_Count;
        m_Gauge_Front.width = 250 * (bSetTarget ? m_StandardIndex : m_Count) + 10;
        m_Gauge_Indicator.transform.localPosition = new Vector2(m_Gauge_Front.width - 14, 0);
    }

    public void Show()
    {
        ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(Onclick_Close), false);

        gameObject.SetActive(true);

        // Scrolls 250 units left for each milestone before the target, so index 2 gives -500.
        StartCoroutine(co_Move(-250 * m_StandardIndex));
    }

    public void Onclick_Close()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Onclick_Close));

        gameObject.SetActive(false);
    }

    void onInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if(realIndex < 0 || realIndex > m_Count - 1)
        {
            return;
        }

        go.GetComponent<view_TownhallLevelCell>().SetInfo(m_List[realIndex]);
    }

    IEnumerator co_Move(float x)
    {
        // Position and clip offset are reset so that every Show animates from the start.
        m_Scroll.transform.localPosition = new Vector3(0, 40, 0);
        m_Scroll.GetComponent<UIPanel>().clipOffset = new Vector2();

        // Lerp only approaches the goal, so the loop ends within 5 units of it. For index 0 the
        // goal is 0 and the loop never runs.
        while(m_Scroll.transform.localPosition.x > x + 5)
        {
            yield return null;

            m_Scroll.transform.localPosition = Vector3.Lerp(m_Scroll.transform.localPosition, new Vector3(x, 40, 0), Time.deltaTime * 5);
            // The clip offset mirrors the position, so the visible window stays still while the
            // content slides.
            m_Scroll.GetComponent<UIPanel>().clipOffset = new Vector2(-m_Scroll.transform.localPosition.x, 0);
        }
    }
}
