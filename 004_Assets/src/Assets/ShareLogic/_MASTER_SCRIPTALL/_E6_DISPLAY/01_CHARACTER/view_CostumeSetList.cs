/*
 * Shows costume sets in a pooled NGUI wrap list. Initialize keeps the caller's set dictionary and
 * prunes it in INVENTORY mode. It then snapshots the keys into a list so each real wrap index maps
 * to a set uid, and hooks UpdateCell. Refresh toggles between the list and the empty placeholder,
 * and UpdateCell passes each cell its uid, CostumeDetail and the mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class view_CostumeSetList : MonoBehaviour
{
    private bool m_Initialized = false;
    private rootview_Costume.Mode m_Mode;

    private int m_Count = 0;
    private UIWrapContent m_List;
    private SpineHelper.AvatarPart m_Type;
    private Dictionary<int, CostumeDetail> m_Dic_SetList_Sell;
    /// <summary>
    /// Key snapshot in the dictionary's enumeration order; RemoveNotExistSet rebuilds it after
    /// pruning so its length matches the dictionary's count.
    /// </summary>
    private List<int> m_Dic_KeyList;

    void OnEnable()
    {
        if (m_List != null)
        {
            m_List.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    public void Initialize(Dictionary<int, CostumeDetail> arg_List, rootview_Costume.Mode arg_Mode)
    {
        m_Initialized = true;

        m_Mode = arg_Mode;

        m_Dic_SetList_Sell = arg_List;
        // Must run before Refresh, since CheckCount and UpdateCell rely on the pruned dictionary
        // and on m_Dic_KeyList.
        RemoveNotExistSet();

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
                m_List.transform.GetChild(i).GetComponent<view_CostumeSetListUnit>().RefreshState();
            }
        }
    }

    /// <summary>
    /// In INVENTORY mode a set is kept only if at least one of its parts has its image in the owned
    /// costume list for that part. Other sets are removed from the same dictionary object the
    /// caller passed in.
    /// </summary>
    private void RemoveNotExistSet()
    {
        if (m_Mode == rootview_Costume.Mode.INVENTORY)
        {
            // Removals are collected first because changing a Dictionary while enumerating it
            // throws.
            List<int> del = new List<int>();

            foreach (KeyValuePair<int, CostumeDetail> item in m_Dic_SetList_Sell)
            {
                bool has = false;

                foreach (SpineHelper.AvatarPart part in System.Enum.GetValues(typeof(SpineHelper.AvatarPart)))
                {
                    // Example: a set flagged HAT and DRESS checks only those two parts' images,
                    // and one match is enough to stop checking.
                    if ((item.Value.m_Part & part) != 0)
                    {
                        int image = item.Value.GetImage(part);

                        if (InventoryManager.m_list_Costume[part].Contains(image))
                        {
                            has = true;
                            break;
                        }
                    }
                }

                if (!has)
                {
                    del.Add(item.Key);
                }
            }

            foreach (int uid in del)
            {
                m_Dic_SetList_Sell.Remove(uid);
            }
        }
        
        m_Dic_KeyList = m_Dic_SetList_Sell.Keys.ToList();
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
        m_Count = m_Dic_SetList_Sell.Count;
        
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

        int uid = m_Dic_KeyList[arg_RealIndex];
        CostumeDetail detail = m_Dic_SetList_Sell[uid];

        arg_Sender.GetComponent<view_CostumeSetListUnit>().SetUnit(uid, detail, m_Mode);
    }
}
