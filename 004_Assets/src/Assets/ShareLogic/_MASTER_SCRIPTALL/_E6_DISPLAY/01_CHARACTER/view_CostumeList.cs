/*
 * Drives a pooled NGUI wrap list of costume items. Initialize stores the item ids with a parallel
 * list of avatar parts, finds the "[list]" UIWrapContent and hooks UpdateCell as its fill
 * callback. Refresh then shows either the list or the "[list_empty]" placeholder and bounds the
 * wrap range. As the list scrolls, UpdateCell hands each cell the id and part at its real index.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_CostumeList : MonoBehaviour
{
    /// <summary>
    /// Guards RefreshUnitState, because m_List stays null until an Initialize overload runs.
    /// </summary>
    private bool m_Initialized = false;
    private int m_Count = 0;
    private UIWrapContent m_List;
    private List<int> m_List_Item;
    private List<SpineHelper.AvatarPart> m_List_Type;

    void OnEnable()
    {
        if (m_List != null)
        {
            m_List.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    public void Initialize(SpineHelper.AvatarPart arg_Type, List<int> arg_List)
    {
        m_Initialized = true;

        // Builds one type entry per id so this list matches m_List_Item in length, which
        // UpdateCell relies on; an empty id list gives an empty type list.
        m_List_Type = new List<SpineHelper.AvatarPart>();
        foreach (int uid in arg_List)
        {
            m_List_Type.Add(arg_Type);
        }
        m_List_Item = arg_List;

        m_List = ObjectFinder.Seek(gameObject, new string[] { "[list]" }).GetComponent<UIWrapContent>();
        m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;

        Refresh();
    }

    /// <summary>
    /// Callers must pass lists of equal length, or UpdateCell will index past the end of the
    /// shorter one.
    /// </summary>
    public void Initialize(List<SpineHelper.AvatarPart> arg_Types, List<int> arg_List)
    {
        m_Initialized = true;

        m_List_Type = arg_Types;
        m_List_Item = arg_List;

        m_List = ObjectFinder.Seek(gameObject, new string[] { "[list]" }).GetComponent<UIWrapContent>();
        m_List.GetComponent<UIWrapContent>().onInitializeItem = UpdateCell;

        Refresh();
    }

    public void RefreshUnitState()
    {
        if (m_Initialized == true)
        {
            for (int i = 0; i < m_List.transform.childCount; ++i)
            {
                m_List.transform.GetChild(i).GetComponent<view_CostumeListUnit>().RefreshState();
            }
        }
    }

    private void Refresh()
    {
        CheckCount();

        ObjectFinder.Seek(gameObject, new string[] { "[list]" }).SetActive(m_Count > 0);
        ObjectFinder.Seek(gameObject, new string[] { "[list_empty]" }).SetActive(m_Count <= 0);

        if (m_Count > 0)
        {
            m_List.GetComponent<UIWrapContent>().maxIndex = m_Count - 1;
            m_List.GetComponent<UIWrapContent>().SortAlphabetically();
        }
    }

    private void CheckCount()
    {
        m_Count = m_List_Item.Count;

        // Hides pooled cells beyond the item count; for example, 3 items and 5 cells leave cells 0
        // to 2 active and 3 to 4 hidden.
        for (int i = 0; i < m_List.transform.childCount; ++i)
        {
            m_List.transform.GetChild(i).gameObject.SetActive(i < m_Count);
        }
    }

    private void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
    {
        if ((arg_RealIndex < 0) || (arg_RealIndex >= m_Count))
        {
            return;
        }

        arg_Sender.GetComponent<view_CostumeListUnit>().SetUnit(m_List_Item[arg_RealIndex], m_List_Type[arg_RealIndex]);
    }
}
