/*
 * Switches the map editor's right panel between an inventory group and a store group. It plays
 * show and hide animations through each group's MapEditor_AnimationCallback. Initialize must run
 * before the Show methods, which use the cached groups and components. The current mode decides
 * which group's list Refresh reloads; with NONE it does nothing.
 */
using UnityEngine;

public class view_MapEditor_Right : MonoBehaviour
{
    public delegate void OnRefresh();

    private enum Mode
    {
        NONE,
        INVENTORY,
        STORE
    }

    private Mode m_Mode;
    /// <summary>
    /// Callback from the last Show_Inven; it runs once the inventory show has started.
    /// </summary>
    private OnRefresh m_OnRefresh;

    private GameObject m_Inven;
    private GameObject m_Store;

    private MapEditor_AnimationCallback m_List_Inven;
    private MapEditor_AnimationCallback m_List_Store;

    public void Initialize()
    {
        m_Inven = ObjectFinder.Seek(base.gameObject, new string[]{"[group_inven]"});
        m_Store = ObjectFinder.Seek(base.gameObject, new string[]{"[group_store]"});
        
        m_List_Inven = m_Inven.GetComponent<MapEditor_AnimationCallback>();
        m_List_Store = m_Store.GetComponent<MapEditor_AnimationCallback>();
    }
    
    public void Refresh()
    {
        if(m_Mode == Mode.INVENTORY)
        {
            ObjectFinder.Seek(base.gameObject, new string[]{"[group_inven]"}).GetComponent<view_MapEditor_List>().Refresh();
        }
        else if(m_Mode == Mode.STORE)
        {
            ObjectFinder.Seek(base.gameObject, new string[]{"[group_store]"}).GetComponent<view_MapEditor_List>().Refresh();
        }
    }

    public void Show_Inven(OnRefresh arg_Refresh)
    {
        m_OnRefresh = arg_Refresh;
        
        m_Inven.SetActive(true);

        // If the inventory is already open, it animates out and back in, and the callback runs
        // only after hide finishes. Otherwise show starts and the callback runs at once.
        if(m_Mode == Mode.INVENTORY)
        {
            m_List_Inven.Animate("hide", delegate
            {
                m_List_Inven.Animate("show", null);

	            if (m_OnRefresh != null)
		            m_OnRefresh ();
            });
        }
        else
        {
            m_List_Inven.Animate("show", null);
            
	        if (m_OnRefresh != null)
		        m_OnRefresh ();
        }
        
        // Mode is set after the branch because the branch must see the previous mode.
        m_Mode = Mode.INVENTORY;
    }

    public void Show_Store()
    {
        m_Store.SetActive(true);
        m_Mode = Mode.STORE;
        
        m_List_Store.Animate("show", null);
    }

    public void Hide()
    {
        // Hide deactivates both groups with no animation and clears the mode.
        m_Inven.SetActive(false);
        m_Store.SetActive(false);
        m_Mode = Mode.NONE;
    }
}
