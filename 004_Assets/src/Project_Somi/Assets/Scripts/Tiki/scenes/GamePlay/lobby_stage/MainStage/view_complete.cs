/*
 * Shows the completed achievements in a recycled NGUI scroll list that category buttons can
 * filter. Init caches the scroll view, the wrap content, the empty-state view, the parent
 * rootview_Achievement and the shared rootview_Methods, so it has to run before the other methods.
 * Setting builds m_ProcessData from every completed entry in m_Methods.m_Data and turns all filter
 * buttons white. OnClick_Filter then removes or re-adds one category. Each rebuild sorts the list,
 * sets the wrap's minIndex and updates the count label, and CreateComplete fills each visible row
 * from the list on demand.
 */
using UnityEngine;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using System.Collections.Generic;

public class view_complete : MonoBehaviour {

    private UIScrollView m_Scroll;
    private UIWrapContent m_Wrap;
    private rootview_Achievement m_Root;
    private rootview_Methods m_Methods;

    private GameObject m_Empty;

    /// <summary>
    /// Completed achievements currently shown, sorted by their sorting value. The list is null
    /// until SettingData runs and null again after OnDisable.
    /// </summary>
    private List<rootview_Achievement.AChieve> m_ProcessData;


    /// <summary>
    /// Each time the view is shown, this puts the scroll back at a fixed top position and clip
    /// offset so it reopens at the first row. The null checks skip this work before Init has run.
    /// </summary>
    private void OnEnable()
    {
        if (m_Wrap != null)
        {
            m_Scroll.ResetPosition();
            m_Wrap.onInitializeItem = CreateComplete;
            m_Wrap.ResetChildPositions();
        }
        if(m_Scroll != null)
        {
            m_Scroll.transform.localPosition = new Vector3(0f, 112f , 0f);
            m_Scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -139f);
        }
    }


    /// <summary>
    /// Dropping the list here means the next SettingData call builds a new one instead of appending
    /// to the old entries.
    /// </summary>
    private void OnDisable()
    {
        if (m_ProcessData != null)
        {
            m_ProcessData.Clear();
            m_ProcessData = null;
        }
    }

    public void OnClick_Title(GameObject obj)
    {
        Debug.Log(obj.name);
    }

    /// <summary>
    /// A filter's spr sprite is white while its category is shown and gray while it is hidden. A
    /// click toggles the colour and removes or re-adds that category in m_ProcessData.
    /// </summary>
    public void OnClick_Filter(GameObject obj)
    {

        // Starts at 5 and loses one for each gray filter button, so with five buttons it counts
        // the categories still switched on. For example, four gray buttons leave 1.
        int nCount = 5;

        for(int i=0; i<obj.transform.parent.childCount; i++)
        {
            if (obj.transform.parent.GetChild(i).GetComponent<UIButton>() != null)
            {
                if (ObjectFinder.Seek(obj.transform.parent.GetChild(i).gameObject, "spr").GetComponent<UISprite>().color == Color.gray)
                    --nCount;
            }
        }

        GameObject spr = ObjectFinder.Seek(obj, "spr");

        if (spr.GetComponent<UISprite>().color == Color.white)
        {
            // When the count is below 2 the click is ignored, which keeps at least one category
            // switched on.
            if (nCount < 2)
                return;

            spr.GetComponent<UISprite>().color = Color.gray;

            RemoveData(obj.name);
        }
        else
        {
            spr.GetComponent<UISprite>().color = Color.white;
            SettingData(obj.name);
        }

        // Rebuilding the wrap content and resetting the scroll makes CreateComplete refill the
        // rows from the changed list.
        m_Wrap.onInitializeItem = CreateComplete;
        m_Wrap.ResetChildPositions();
        m_Scroll.ResetPosition();
        return;
    }

    /// <summary>
    /// UIWrapContent calls this for each row. Real indices run downward from 0 because minIndex is
    /// -Count, so negating one gives the list position. With 3 items, real index -2 maps to entry
    /// 2, and -3 maps to 3, which is past the end and hides the row.
    /// </summary>
    private void CreateComplete(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
    {
        int index = arg_RealIndex;

        if (index != 0)
            index *= -1;

        if(m_ProcessData != null)
        {
            // An empty list returns without touching the row, because SettingData or RemoveData
            // already shows the empty-state view instead.
            if (m_ProcessData.Count == 0)
                return;

            if (index < m_ProcessData.Count)
            {
                arg_Sender.SetActive(true);

                arg_Sender.name = m_ProcessData[index].uid.ToString();

                GameObject group_active = ObjectFinder.Seek(arg_Sender, "[group_enable]");

                ObjectFinder.Seek(group_active, "lbl_title").GetComponent<UILabel>().text = m_ProcessData[index].title;
                ObjectFinder.Seek(group_active, "lbl_desc").GetComponent<UILabel>().text = m_ProcessData[index].desc;

                // An entry with no current text hides that label. Otherwise the text is used as a
                // format string whose {0} receives 5.
                if(m_ProcessData[index].current == string.Empty)
                {
                    ObjectFinder.Seek(group_active, "lbl_current").SetActive(false);
                }
                else
                {
                    ObjectFinder.Seek(group_active, "lbl_current").GetComponent<UILabel>().text = string.Format(m_ProcessData[index].current, 5);
                }

                // Only the reward's first storage slot is shown, as an icon and a count.
                List<UserStorageSlot> lstBox = new List<UserStorageSlot>();
                lstBox = InventoryManager.GetUserStorageSlotList(m_ProcessData[index].reward_item);

                Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(group_active, "icon_reward").GetComponent<UISprite>(), lstBox[0].StorageType, lstBox[0].Id, false);
                ObjectFinder.Seek(group_active, "lbl_reward").GetComponent<UILabel>().text = lstBox[0].Count.ToString();
            }
            else
            {
                arg_Sender.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Removes every entry whose category contains the clicked button's name, then re-sorts and
    /// refreshes the count.
    /// </summary>
    private void RemoveData(string str)
    {
        if(m_ProcessData.Count != 0)
        {
            // Walking backward keeps the remaining indices valid as entries are removed.
            for (int i = m_ProcessData.Count - 1; i >= 0; i--)
            {
                if (m_ProcessData[i].category.Contains(str))
                    m_ProcessData.Remove(m_ProcessData[i]);
            }

            if (m_ProcessData.Count != 0)
            {
                m_Empty.SetActive(false);
                m_Wrap.gameObject.SetActive(true);
                m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });
            }
            else
            {
                m_Empty.SetActive(true);
                m_Wrap.gameObject.SetActive(false);
            }

            // The negative minIndex matches the negation in CreateComplete. The label shows
            // entries shown over all entries in m_Data, for example 4 / 30.
            m_Wrap.minIndex = -m_ProcessData.Count;
            m_Root.m_AchievementCount.text = string.Format("{0} / {1}", m_ProcessData.Count, m_Methods.m_Data.Count);
        }
    }


    /// <summary>
    /// With str null, this adds every completed entry. With a category name, it appends only the
    /// completed entries in that category to the existing list.
    /// </summary>
    private void SettingData(string str = null)
    {
        if (m_ProcessData == null)
            m_ProcessData = new List<rootview_Achievement.AChieve>();

        for (int i = 0; i< m_Methods.m_Data.Count; i++)
        {
            if(str == null)
            {
                // Completion bits are indexed from zero while uid starts at one, so uid 1 reads
                // bit 0.
                if (m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid - 1))
                    m_ProcessData.Add(m_Methods.m_Data[i]);
            }
            else
            {
                if (m_Methods.m_Data[i].category.Contains(str))
                {
                    if (m_Methods.m_AchievementCompleteBitList.IsEnable(m_Methods.m_Data[i].uid - 1))
                        m_ProcessData.Add(m_Methods.m_Data[i]);
                }
            }
        }

        if (m_ProcessData.Count != 0)
        {
            m_Empty.SetActive(false);
            m_Wrap.gameObject.SetActive(true);
            m_ProcessData.Sort((rootview_Achievement.AChieve s1, rootview_Achievement.AChieve s2) => { return s1.sorting.CompareTo(s2.sorting); });
        }
        else
        {
            m_Empty.SetActive(true);
            m_Wrap.gameObject.SetActive(false);
        }

        m_Wrap.minIndex = -m_ProcessData.Count;
        m_Root.m_AchievementCount.text = string.Format("{0} / {1}", m_ProcessData.Count, m_Methods.m_Data.Count);
    }

    /// <summary>
    /// Does a full rebuild: it loads all completed entries and marks every filter button as on.
    /// </summary>
    public void Setting()
    {
        SettingData();

        GameObject vew_filter = ObjectFinder.Seek(this.gameObject, "[vew_filter]");
        for (int i = 0; i < vew_filter.transform.childCount; i++)
        {
            if (vew_filter.transform.GetChild(i).GetComponent<UIButton>() != null)
            {
                GameObject spr = ObjectFinder.Seek(vew_filter.transform.GetChild(i).gameObject, "spr");
                spr.GetComponent<UISprite>().color = Color.white;
            }
        }
    }


    public void Init()
    {
        m_Scroll = ObjectFinder.Seek(this.gameObject, "[group_list]").GetComponent<UIScrollView>();
        m_Wrap = ObjectFinder.Seek(m_Scroll.gameObject, "contents").GetComponent<UIWrapContent>();

        // Depends on rootview_Achievement sitting exactly four levels up the hierarchy.
        m_Root = this.gameObject.transform.parent.parent.parent.parent.GetComponent<rootview_Achievement>();

        m_Empty = ObjectFinder.Seek(this.gameObject, "[vew_empty]");

        m_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
    }
}
