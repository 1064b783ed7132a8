/*
 * Drives a store window whose items fall into five categories: house, factory, deco, tile and
 * theme. Category-specific work is delegated to one resolver object per category, built in Awake.
 * The store's click handlers read the category from the sender's tag_Item and forward to the
 * matching resolver. ChangeTab swaps the active resolver, switches each reusable cell's subview,
 * and refreshes the infinite scroll view. The deco and tile install flows keep the chosen cell,
 * hide the store, and ask for confirmation in a message box; confirming purchases through the
 * active resolver. Hide stores the scroll x position so that RefreshDeco can restore it.
 */
using System.Collections.Generic;
using UnityEngine;

public class rootview_Store : View
{
    #region Member_Variables
    [HideInInspector]
    public UIScrollView m_scrv_This;
    [HideInInspector]
    public UIWrapContent m_wcontent_This;
    [HideInInspector]
    public GameObject m_go_Contents;

    [HideInInspector]
    public view_SetPopup m_view_SetPopup;
    [HideInInspector]
    public view_SetPopup m_view_ThemePopup;

    /// <summary>
    /// One resolver per category, filled in Awake with all five Category values that the handlers
    /// look up.
    /// </summary>
    private Dictionary<Category, catresolver_Store> m_dic_Resolver;
    /// <summary>
    /// Resolver of the current tab, set only by ChangeTab; the message box confirm handlers
    /// purchase through it.
    /// </summary>
    private catresolver_Store m_catresolver_Store;

    private List<GameObject> m_list_Cells;
    /// <summary>
    /// Cell kept by an install handler until the confirm handler of its message box uses it.
    /// </summary>
    private GameObject m_SelectedCell;

    private GameObject m_go_ItemSelector;

    /// <summary>
    /// Scroll x position saved on Hide and reapplied by RefreshDeco.
    /// </summary>
    private float m_XValueWhenHide;
    #endregion

    #region Life_Cycle
    void Awake()
    {
        m_list_Cells = new List<GameObject>();

        m_scrv_This = ObjectFinder.Seek(gameObject, "Root", "view_SlotBase", "view_SlotContainer").GetComponent<UIScrollView>();
        m_go_Contents = ObjectFinder.Seek(gameObject, "Root", "view_SlotBase", "view_SlotContainer", "view_Contents");

        m_view_SetPopup = ObjectFinder.Seek(gameObject, "Root", "view_SetPopup").GetComponent<view_SetPopup>();
        m_view_ThemePopup = ObjectFinder.Seek(gameObject, "Root", "view_ThemePopup").GetComponent<view_SetPopup>();
        m_go_ItemSelector = ObjectFinder.Seek(gameObject, "Root", "view_ItemSelector");

        m_wcontent_This = m_go_Contents.GetComponent<UIWrapContent>();

        m_dic_Resolver = new Dictionary<Category, catresolver_Store>();
        m_dic_Resolver.Add(Category.HOUSE, new catresolver_store_House(this));
        m_dic_Resolver.Add(Category.FACTORY, new catresolver_store_Factory(this));
        m_dic_Resolver.Add(Category.DECO, new catresolver_store_Deco(this));
        m_dic_Resolver.Add(Category.TILE, new catresolver_store_Tile(this));
        m_dic_Resolver.Add(Category.THEME, new catresolver_store_Theme(this));

        // Each child of the content container becomes a reusable store cell. The list order
        // matches the child order, and ChangeSubviewOfCells relies on that.
        for (int i = 0; i < m_go_Contents.transform.childCount; i++)
        {
            GameObject cell = m_go_Contents.transform.GetChild(i).gameObject;
            m_list_Cells.Add(cell);
            cell.GetComponent<cell_Store>().Initialize();
        }

        m_view_SetPopup.Initialize();
        m_view_ThemePopup.Initialize();
    }

    #endregion

    #region Methods
    public override void Show(params object[] arg_Params)
    {
        // Resets the item selector and both popups before ShowShop opens the theme tab, so no
        // earlier popup stays open on reopening.
        base.Show(arg_Params);

        gameObject.SetActive(true);
        m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide();
        m_view_SetPopup.Onclick_Close();
        m_view_ThemePopup.Onclick_Close();
        ShowShop();
    }    

    public override void Hide()
    {
        // Saved before anything is hidden, while the scroll view still holds the position the user
        // left it at.
        m_XValueWhenHide = m_scrv_This.transform.localPosition.x;
        m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide();
        m_view_SetPopup.Onclick_Close();
        m_view_ThemePopup.Onclick_Close();
        onclick_Close();

        GameObject rootview_MapEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor");
        // While the map editor is active, the store only deactivates itself and hands control back
        // to the editor's bottom UI, and base.Hide is not called.
        if(rootview_MapEditor.activeSelf)
        {
            this.gameObject.SetActive(false);
            rootview_MapEditor.GetComponent<rootview_MapEditor>().ShowBot();
        }
        else
        {            
            base.Hide();
        }        
    }
    #endregion

    #region methods
    public void Initialize()
    {
        Show();
    }

    public void ChangeTab(Category arg_Category)
    {
        // Cells switch to the new category's subview before the resolver fills them, and the
        // infinite scroll refresh runs after both steps.
        ChangeSubviewOfCells(arg_Category);
        m_catresolver_Store = m_dic_Resolver[arg_Category];
        m_catresolver_Store.ChangeTab();

        ObjectFinder.Seek(gameObject, "Root", "view_SlotBase").GetComponent<scrview_Infinite>().Refresh();
        
        // Clears the new-item mark for factory, deco and tile; house and theme have no mark
        // cleared here.
        switch (arg_Category)
        {
            case Category.FACTORY:
                NewManager.SetNewIcon(NewManager.Type.SHOP_FACTORY, false);
                break;

            case Category.DECO:
                NewManager.SetNewIcon(NewManager.Type.SHOP_DECO, false);
                break;

            case Category.TILE:
                NewManager.SetNewIcon(NewManager.Type.SHOP_TILE, false);
                break;
        }

        

        GameObject DecoOption = ObjectFinder.Seek(gameObject, "Root", "view_DecoOption");
        // The deco option panel is visible only on the deco tab.
        DecoOption.SetActive(arg_Category == Category.DECO);
    }

    public void ChangeTabVisual(Category arg_Category)
    {
        GameObject view_Tabs = ObjectFinder.Seek(gameObject, "Root", "view_Tabs");

        ObjectFinder.Seek(view_Tabs, "view_toggle_House", "toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.HOUSE);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Factory", "toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.FACTORY);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Deco", "toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.DECO);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Tile", "toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.TILE);
        // The theme toggle is always cleared here, whatever the category.
        ObjectFinder.Seek(view_Tabs, "view_toggle_Theme", "toggle_Normal").GetComponent<UIToggle>().Set(false);
    }

    public void ShowDetail(Category arg_Cat, int arg_Id)
    {
        // House and factory items open the item selector directly. Deco and tile first look up the
        // uid of the first row whose setid equals arg_Id and pass both values to the resolver.
        // Theme and other categories do nothing.
        switch (arg_Cat)
        {
            case Category.HOUSE:
            case Category.FACTORY:
                {
                    ObjectFinder.Seek(gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(arg_Cat, arg_Id);
                }

                break;

            case Category.DECO:
                {
                    SQLiteQuery sr;
                    sr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid = {0}", arg_Id), false, "uid");
                    sr.Step();
                    m_dic_Resolver[arg_Cat].Show(arg_Id, sr.GetInteger("uid"));
                    sr.Release();
                }

                break;

            case Category.TILE:
                {
                    SQLiteQuery sr;
                    sr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid = {0}", arg_Id), false, "uid");
                    sr.Step();
                    m_dic_Resolver[arg_Cat].Show(arg_Id, sr.GetInteger("uid"));
                    sr.Release();
                }

                break;
        }                
    }

	public void RefreshDeco()
    {
        gameObject.SetActive(true);
        m_dic_Resolver[Category.DECO].Refresh();
        // Restores the x position saved by Hide. The panel's clip offset is set to its negation so
        // the clipped content stays aligned; for example, x = -300 gives a clip offset of 300. The
        // y value is reset to 0.
        m_scrv_This.transform.localPosition = new Vector2(m_XValueWhenHide, 0);
        m_scrv_This.GetComponent<UIPanel>().clipOffset = new Vector2(-m_XValueWhenHide, 0);
    }

    public void RefreshTheme()
    {
        m_dic_Resolver[Category.THEME].Refresh();
    }

    public override void Refresh()
    {
        // Re-sorts the wrap content children by name and then snaps the scroll view back to its
        // start.
        m_wcontent_This.SortAlphabetically();
        m_scrv_This.ResetPosition();
    }
    #endregion

    #region Private_methods
    private void ChangeSubviewOfCells(Category arg_Category)
    {
        // Loops over the current child count and indexes m_list_Cells, so the container must not
        // gain children after Awake.
        for (int i = 0; i < m_go_Contents.transform.childCount; i++)
        {
            m_list_Cells[i].GetComponent<cell_Store>().ChangeSubview(arg_Category);
        }
    }

    private void InitializeTab()
    {
        GameObject view_Tabs = ObjectFinder.Seek(gameObject, "Root", "view_Tabs");

        ObjectFinder.Seek(view_Tabs, "view_toggle_House", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Factory", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Deco", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        ObjectFinder.Seek(view_Tabs, "view_toggle_Tile", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        // Only the theme toggle is checked, which matches the ChangeTab(Category.THEME) call in
        // ShowShop.
        ObjectFinder.Seek(view_Tabs, "view_toggle_Theme", "toggle_Normal").GetComponent<UIToggle>().Set(true);
    }

    private void HideUnusedPopup()
    {
        m_go_ItemSelector.SetActive(false);
    }

    private void ShowShop()
    {
        ChangeTab(Category.THEME);
        InitializeTab();
        HideUnusedPopup();
    }
    #endregion

    #region onclick_Event_Methods
    public void onclick_Close()
    {
    }

    public void onclick_itemselector_Close() { m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide(); }

    public void onclick_ChangeTab(GameObject arg_Toggle)
    {
        // Only a toggle that has just been checked switches the tab; an unchecked toggle only gets
        // restyled below.
        if (UIHelper.IsToggleChecked(arg_Toggle))
        {
            switch (arg_Toggle.transform.parent.name)
            {
                case "view_toggle_House":
                    ChangeTab(Category.HOUSE);
                    break;
                case "view_toggle_Factory":
                    ChangeTab(Category.FACTORY);
                    break;
                case "view_toggle_Deco":
                    ChangeTab(Category.DECO);
                    break;
                case "view_toggle_Tile":
                    ChangeTab(Category.TILE);
                    break;
                case "view_toggle_Theme":
                    ChangeTab(Category.THEME);
                    break;
            }
        }

        // Checked toggles get an opaque label and a white background. Unchecked toggles get a
        // semi-transparent label and a gray background.
        ObjectFinder.Seek(arg_Toggle, "lbl_Title").GetComponent<UILabel>().color = UIHelper.IsToggleChecked(arg_Toggle) ?
            new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.5882353f);
        ObjectFinder.Seek(arg_Toggle, "img_Background").GetComponent<UISprite>().color = UIHelper.IsToggleChecked(arg_Toggle) ?
            new Color(1.0f, 1.0f, 1.0f, 1) : new Color(0.5019608f, 0.5019608f, 0.5019608f, 1);
    }

    public void onclick_Show(GameObject arg_Sender)
    {
        Category l_Category = arg_Sender.GetComponent<tag_Item>().m_Category;
        // The sender's tag_Item category picks the resolver. The same pattern is used by Purchase
        // and UnLock below.
        m_dic_Resolver[l_Category].Show(arg_Sender);
    }

    public void onclick_Purchase(GameObject arg_Sender)
    {
        Category l_Category = arg_Sender.GetComponent<tag_Item>().m_Category;
        m_dic_Resolver[l_Category].Purchase(arg_Sender);
    }

    public void onclick_UnLock(GameObject arg_Sender)
    {
        Category l_Category = arg_Sender.GetComponent<tag_Item>().m_Category;
        m_dic_Resolver[l_Category].UnLock(arg_Sender);
    }

    public void onclick_InstallDeco(GameObject arg_Source)
    {
        int l_DecoUID = arg_Source.GetComponent<tag_Item>().m_uid;
        string[] l_DecoConditionString = dbwrapper_DecoSet.GetConditionString(l_DecoUID);

        List<mbox_Window_Confirm.OnEndDelegate> l_ButtonList = new List<mbox_Window_Confirm.OnEndDelegate>();
        // The cell is kept and the store hidden before the message box opens. Hide also records
        // the scroll position and may hand control to the map editor.
        m_SelectedCell = arg_Source;
        Hide();
        // If the conditions are met, a two-button confirm box is shown (confirm, then cancel).
        // Otherwise a one-button notice is shown.
        if (ConditionChecker.Check(l_DecoConditionString))
        {
            l_ButtonList.Add(onclick_mb_installdeco_Confirm);
            l_ButtonList.Add(onclick_mb_installdeco_Cancel);
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install Deco!", l_ButtonList);
        }
        else
        {
            l_ButtonList.Add(onclick_mb_installdecoerror_Confirm);
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", l_ButtonList);
        }
    }

    /// <summary>
    /// Follows the same flow as onclick_InstallDeco, using tile conditions and tile message box
    /// handlers.
    /// </summary>
    public void onclick_InstallTile(GameObject arg_Source)
    {
        int l_TileUID = arg_Source.GetComponent<tag_Item>().m_uid;
        string[] l_TileConditionString = dbwrapper_TileSet.GetConditionString(l_TileUID);

        List<mbox_Window_Confirm.OnEndDelegate> l_ButtonList = new List<mbox_Window_Confirm.OnEndDelegate>();

        m_SelectedCell = arg_Source;
        Hide();
        if (ConditionChecker.Check(l_TileConditionString))
        {
            l_ButtonList.Add(onclick_mb_installtile_Confirm);
            l_ButtonList.Add(onclick_mb_installtile_Cancel);
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install tile!", l_ButtonList);
        }
        else
        {
            l_ButtonList.Add(onclick_mb_installtileerror_Confirm);
            MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", l_ButtonList);
        }
    }
    #endregion

    #region messagebox_Event_Methods
    public void onclick_mb_installdeco_Confirm()
    {
        // Purchases through the resolver of the active tab, not through one looked up from the
        // selected cell's category.
        m_catresolver_Store.Purchase(m_SelectedCell);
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
        m_catresolver_Store.Purchase(m_SelectedCell);
    }

    public void onclick_mb_installtile_Cancel()
    {
        Debug.Log("Cancel installing a tile.");
    }

    public void onclick_mb_installtileerror_Confirm()
    {
        Debug.Log("Insufficient conditions.");
    }
    #endregion
}
