/*
 * Drives the inventory panel. Awake caches the slot scroll view, its wrap content, the item
 * selector and every existing cell under the contents object, and maps each of four categories to
 * its own resolver. Initialize shows the panel and then selects a tab; selecting a tab resets the
 * tab toggles and calls ChangeTab. ChangeTab switches every cell's subview, makes that category's
 * resolver current and refreshes the scroller. Purchase and unlock clicks, and the confirm
 * callbacks of the deco and tile install boxes, are forwarded to the current resolver, so a tab
 * must have been selected before they fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Inventory : View
{
	// Public. ------------------------------------------------------------------
	[HideInInspector] public UIScrollView m_scrv_This;
	[HideInInspector] public UIWrapContent m_wcontent_This;
	[HideInInspector] public GameObject m_go_Contents;
	[HideInInspector] public GameObject m_Empty;
	
	// Private. -----------------------------------------------------------------
	private Dictionary<Category, catresolver_Inven> m_dic_Resolver;
	
	/// <summary>
	/// Resolver of the selected tab. It stays null until ChangeTab first runs, and every purchase,
	/// unlock and install confirm goes through it.
	/// </summary>
	private catresolver_Inven m_catresolver_Inven;
	/// <summary>
	/// Cells gathered in child order by Awake. ChangeSubviewOfCells indexes this list by child
	/// position, so it must keep matching the children of the contents object one for one.
	/// </summary>
	private List<GameObject> m_list_Cells;
	/// <summary>
	/// Cell passed to the last install click, held so the message box's confirm callback can
	/// purchase it after the box closes.
	/// </summary>
	private GameObject m_SelectedCell;
	
	private GameObject m_go_ItemSelector;



	void Awake()
	{
		DebugHelper.Log("-------------------------- Inventory AWAKE! ---------------------------");

        m_list_Cells = new List<GameObject>();
		m_Empty = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_SlotBase", "Empty"});
		m_scrv_This = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_SlotBase", "view_SlotContainer"}).GetComponent<UIScrollView>();
		m_go_Contents = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_SlotBase", "view_SlotContainer", "view_Contents"});
		m_go_ItemSelector = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_ItemSelector"});
		m_wcontent_This = m_go_Contents.GetComponent<UIWrapContent>();
		
		// Category resolver. ---
		m_dic_Resolver = new Dictionary<Category, catresolver_Inven>();
		// Each resolver gets this view so it can act on the inventory. ChangeTab looks up
		// resolvers here by category, so a category without an entry throws KeyNotFoundException.
		m_dic_Resolver.Add(Category.HOUSE,   new catresolver_inven_House(this));
		m_dic_Resolver.Add(Category.FACTORY, new catresolver_inven_Factory(this));
		m_dic_Resolver.Add(Category.DECO,    new catresolver_inven_Deco(this));
		m_dic_Resolver.Add(Category.TILE,    new catresolver_inven_Tile(this));
		
		for(int k=0; k<m_go_Contents.transform.childCount; k++)
		{
			GameObject go = m_go_Contents.transform.GetChild(k).gameObject;
			m_list_Cells.Add(go);
			// Cells are initialized once here, before any tab has set their subview.
			go.GetComponent<cell_Inven>().Initialize();
		}
	}
	
     public override void Show(params object[] arg_Params)
	 {
         base.Show(arg_Params);
	}
	
	public override void Hide()
	{
		m_go_ItemSelector.GetComponent<view_itemSelector_Inven>().Hide();
		onclick_Close();
        base.Hide();

        // MapEditor is Running?
        if (ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_MapEditor"}).GetComponent<rootview_MapEditor>().prop_AlreadyOn == true) {
            // When the map editor reports it is already on, MapManager.Show_MainUI is called with
            // false after the inventory closes.
            MapManager.Show_MainUI(false, "none");

        }
    }
	public void Initialize(Category arg_Category = Category.HOUSE)
	{
		// Show() with no arguments binds to the public params override, while Show(arg_Category)
		// binds to the private Show(Category) because an exact match beats the params form. So the
		// panel is shown first and the tab is selected second.
		Show();
		Show(arg_Category);
	}
	
	
	
	// Interaction. ---------------------------------------------------------
	public void ChangeTab(Category arg_Category)
	{
		// Cells switch subview before the resolver's ChangeTab runs, and the scroller is refreshed
		// after both, so it redraws cells already set for the new category.
		this.ChangeSubviewOfCells(arg_Category);
		m_catresolver_Inven = m_dic_Resolver[arg_Category];
		m_catresolver_Inven.ChangeTab();

		GameObject go = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_SlotBase"});
		go.GetComponent<scrview_Infinite>().Refresh();

        // Opening a tab clears the new-item badge for that category.
        switch (arg_Category)
        {
            case Category.HOUSE: NewManager.SetNewIcon(NewManager.Type.INVEN_HOUSE, false); break;
            case Category.FACTORY: NewManager.SetNewIcon(NewManager.Type.INVEN_FACTORY, false); break;
            case Category.DECO: NewManager.SetNewIcon(NewManager.Type.INVEN_DECO, false); break;
            case Category.TILE: NewManager.SetNewIcon(NewManager.Type.INVEN_TILE, false); break;
        }

        GameObject view_Option = ObjectFinder.Seek(gameObject, new string[] { "Root", "view_Option" });
        // The option view is visible only on the HOUSE tab.
        view_Option.SetActive(arg_Category == Category.HOUSE);
    }
	
	
	public void HideUnusedPopup()
	{
		m_go_ItemSelector.GetComponent<view_itemSelector_Inven>().Hide();
	}
	
	
	// Click events.
	public void onclick_Close()
	{
    }

	public void onclick_itemselector_Close()
	{
		m_go_ItemSelector.SetActive(false);
	}
	
	
	public void onclick_ChangeTab(GameObject arg_Toggle)
	{
		// Only a checked toggle switches tabs, chosen by its parent's name. An unchecked one still
		// gets its colours updated below.
		if(UIHelper.IsToggleChecked(arg_Toggle))
		{
			DebugHelper.Log(arg_Toggle.transform.parent.name);
			
			switch(arg_Toggle.transform.parent.name)
			{
			case "view_toggle_House"  : this.ChangeTab(Category.HOUSE); break;
			case "view_toggle_Factory": this.ChangeTab(Category.FACTORY); break;
			case "view_toggle_Deco"   : this.ChangeTab(Category.DECO); break;
			case "view_toggle_Tile"   : this.ChangeTab(Category.TILE); break;
			}
		}
		
		// Text color change
		ObjectFinder.Seek(arg_Toggle, new string[]{"lbl_Title"}).GetComponent<UILabel>().color = UIHelper.IsToggleChecked(arg_Toggle) ? Color.white : new Color(1f, 1f, 1f, 0.5882353f);
		// Checked toggles get plain white, and unchecked ones get a translucent label and a grey
		// background.
		ObjectFinder.Seek(arg_Toggle, new string[]{"img_Background"}).GetComponent<UISprite>().color = UIHelper.IsToggleChecked(arg_Toggle) ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f);
	}
	
	
	public void onclick_Purchase(GameObject arg_Sender)
	{
		// Requires a tab to have been selected, because the resolver is set only by ChangeTab.
		m_catresolver_Inven.Purchase(arg_Sender);
	}
	
	
	public void onclick_UnLock(GameObject arg_Sender)
	{
		m_catresolver_Inven.UnLock(arg_Sender);
	}
	
	
	public void onclick_InstallDeco(GameObject arg_Source)
	{
		// The item id comes from the tag_Item on the clicked cell and selects the condition
		// strings to check.
		int id = arg_Source.GetComponent<tag_Item>().m_uid;

        string[] cdstr = dbwrapper_DecoSet.GetConditionString(id);

		List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
		
		m_SelectedCell = arg_Source;
		// The inventory is deactivated while the message box is up. The cell is stored first so
		// the confirm callback can still reach it.
		gameObject.SetActive(false);

		// If the conditions are met, confirm purchases through the current resolver and cancel
		// only logs. If they are not met, a single-button box is shown whose confirm only logs.
		if (ConditionChecker.Check(cdstr))
		{
			delegates.Add(onclick_mb_installdeco_Confirm);
			delegates.Add(onclick_mb_installdeco_Cancel);

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install Deco!", delegates);
		}
		else
		{
			delegates.Add(onclick_mb_installdecoerror_Confirm);

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", delegates);
		}
    }

	public void onclick_InstallTile(GameObject arg_Source)
	{
		int id = arg_Source.GetComponent<tag_Item>().m_uid;

        string[] cdstr = dbwrapper_TileSet.GetConditionString(id);

        List<mbox_Window_Confirm.OnEndDelegate> delegates = new List<mbox_Window_Confirm.OnEndDelegate>();
        {
            // Same flow as onclick_InstallDeco, but the conditions come from the tile set.
            m_SelectedCell = arg_Source;
            gameObject.SetActive(false);

            if (ConditionChecker.Check(cdstr))
            {
                delegates.Add(onclick_mb_installtile_Confirm);
                delegates.Add(onclick_mb_installtile_Cancel);

                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install tile!", delegates);
            }
            else
            {
                delegates.Add(onclick_mb_installtileerror_Confirm);

                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", delegates);
            }
        }
	}
	
	
	public void onclick_mb_installdeco_Confirm()
	{
		// Uses the cell stored by the last install click. A later install click made before
		// confirming would replace it.
		m_catresolver_Inven.Purchase(m_SelectedCell);
	}
	
	
	public void onclick_mb_installdeco_Cancel()
	{
		Debug.Log("Cancel installing a deco.");
	}

    public void onclick_mb_installdecoerror_Confirm()
    {
        Debug.Log("Insufficient conditions.");
    }
    
	
	public void onclick_mb_installtile_Confirm()
	{
		m_catresolver_Inven.Purchase(m_SelectedCell);
	}
	
	
	public void onclick_mb_installtile_Cancel()
	{
		Debug.Log("Cancel installing a tile.");
    }

    public void onclick_mb_installtileerror_Confirm()
    {
        Debug.Log("Insufficient conditions.");
    }

    
	
	private void ChangeSubviewOfCells(Category arg_Category)
	{
		for(int k=0; k<m_go_Contents.transform.childCount; k++)
		{
			m_list_Cells[k].GetComponent<cell_Inven>().ChangeSubview(arg_Category);
		}
	}
	
	
	private void InitializeTab()
	{
		// Puts the tab bar in its default state: the House toggle on, the other three off, and
		// each title label set from a text id.
		GameObject _container = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_Tabs"});
		
		// Initialize toggle.
        ObjectFinder.Seek(_container, new string[]{"view_toggle_House",   "toggle_Normal"}).GetComponent<UIToggle>().Set(true);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_House",   "toggle_Normal", "lbl_Title"}).GetComponent<UILabel>().text = TextConvertor.Load(1013);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Factory", "toggle_Normal"}).GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Factory", "toggle_Normal", "lbl_Title"}).GetComponent<UILabel>().text = TextConvertor.Load(1014);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Deco",    "toggle_Normal"}).GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Deco",    "toggle_Normal", "lbl_Title"}).GetComponent<UILabel>().text = TextConvertor.Load(1015);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Tile",    "toggle_Normal"}).GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(_container, new string[]{"view_toggle_Tile",    "toggle_Normal", "lbl_Title"}).GetComponent<UILabel>().text = TextConvertor.Load(1016);
    }

    private void Show(Category arg_Category)
	{
		this.InitializeTab();

		// HOUSE, and any category not matched below, keeps the House toggle name.
		string _toggleName = "view_toggle_House";
		switch(arg_Category)
		{
		case Category.FACTORY: _toggleName = "view_toggle_Factory"; break;
		case Category.DECO   : _toggleName = "view_toggle_Deco"; break;
		case Category.TILE   : _toggleName = "view_toggle_Tile"; break;
		}
		GameObject _container = ObjectFinder.Seek(gameObject, new string[]{"Root", "view_Tabs"});
		// InitializeTab has just switched House on, so it is turned off before the chosen toggle
		// is turned on. For FACTORY this leaves only Factory set, and for HOUSE the same toggle
		// goes off and then on again.
		ObjectFinder.Seek(_container, new string[]{"view_toggle_House", "toggle_Normal"}).GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek(_container, new string[]{_toggleName, "toggle_Normal"}).GetComponent<UIToggle>().Set(true);

		this.ChangeTab(arg_Category);
	}

	
}
