/*
 * Base for paged map editor lists. Subclasses fill m_List with ids and set m_Count in CheckCount,
 * then call UpdateCell. UpdateCell shows one page of the child cells under [list] and gives each
 * visible cell its id. The page size is the child count read at initialization. Refresh and the
 * prev and next handlers all go through CheckCount, so subclasses rebuild their data on every page
 * change.
 */
using UnityEngine;

using System.Collections.Generic;

public class view_MapEditor_List : MonoBehaviour
{
	protected bool m_Initialized;

	protected List<int> m_List;
    protected int m_Count;
    protected int m_PageIndex;
    protected int m_PageUnitCount;
    protected Transform m_Parent;

	/// <summary>
	/// Initialization runs once, on the first enable; later enables only refresh.
	/// </summary>
	protected virtual void OnEnable()
	{
		if(!m_Initialized)
		{
			Initialize();
		}

		Refresh ();
    }

    protected virtual void Initialize()
    {
		m_Parent = ObjectFinder.Seek(base.gameObject, new string[]{"[list]"}).transform;
		m_PageUnitCount = m_Parent.childCount;
		m_Initialized = true;
	}

    public virtual void Refresh()
    {
        CheckCount();
    }

    public virtual void Onclick_Prev()
    {
        int min = 0;
        // The last page index is ceil(count / page size) - 1. For example, 25 items in pages of 10
        // allow pages 0 to 2.
        int max = Mathf.CeilToInt((float)m_Count / (float)m_PageUnitCount) - 1;

        m_PageIndex = Mathf.Clamp(m_PageIndex - 1, min, max);

        CheckCount();
    }

    public virtual void Onclick_Next()
    {
        int min = 0;
        int max = Mathf.CeilToInt((float)m_Count / (float)m_PageUnitCount) - 1;

        m_PageIndex = Mathf.Clamp(m_PageIndex + 1, min, max);

        CheckCount();
    }

    protected virtual void CheckCount()
    {
    }
    
    protected virtual void UpdateCell()
    {
        if(m_Count > 0)
        {
            ObjectFinder.Seek(base.gameObject, new string[]{"[list]"}).SetActive(true);
            ObjectFinder.Seek(base.gameObject, new string[]{"[list_empty]"}).SetActive(false);
        }
        else
        {
            ObjectFinder.Seek(base.gameObject, new string[]{"[list]"}).SetActive(false);
            ObjectFinder.Seek(base.gameObject, new string[]{"[list_empty]"}).SetActive(true);
        }
        
        // Cell i shows item startIndex + i, and cells past the last item are hidden. For example,
        // page 2 with 10 cells and 25 items shows items 20 to 24 and hides five cells.
        int startIndex = m_PageIndex * m_PageUnitCount;
        int endIndex = (m_PageIndex + 1) * m_PageUnitCount;
        
        for(int i = 0; i < m_Parent.childCount; i++)
        {
            int index = startIndex + i;
            bool enable = index < endIndex && index < m_Count;
            
            m_Parent.GetChild(i).gameObject.SetActive(enable);
            
            if(enable)
			{
				// Every cell under [list] must carry a view_MapEditor_Unit to receive its id.
				m_Parent.GetChild(i).GetComponent<view_MapEditor_Unit>().SetUid(m_List[index]);
			}
        }
    }
}
