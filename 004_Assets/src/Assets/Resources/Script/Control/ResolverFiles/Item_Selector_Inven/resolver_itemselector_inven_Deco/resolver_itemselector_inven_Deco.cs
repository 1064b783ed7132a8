/*
 * Fills the inventory detail panel for a decoration and handles installing and selling it.
 * ShowView reads the selected uid from the root view's view_itemSelector_Inven, tags the slot with
 * it, loads one DecoSet record, and writes the name, description, thumbnail, up to four eco rows
 * and the sell price into the panels found at construction. In this class only ShowView assigns
 * m_SelectedUID, and Purchase and Sell both act on it. The seller popup reports back through
 * onresponse_Selling, which resets the inventory to the deco tab.
 */
using UnityEngine;

public class resolver_itemselector_inven_Deco : Resolver
{
    CostType m_CostType;
    int m_SellingPrice;

    public resolver_itemselector_inven_Deco(GameObject arg_go_RootView) : base(arg_go_RootView)
    {
        // Both views are looked up once here, and every other method uses them, so view_Deco and
        // its view_Building child must exist under the root view.
        m_go_MainView = ObjectFinder.Seek ( m_go_RootView, "view_Deco" );
        m_go_SlotView = ObjectFinder.Seek ( m_go_MainView, "view_Building" );
    }

    public override void HideUnusedCell()
    {
        base.HideUnusedCell();
    }

    public override void ShowView(bool arg_Flag)
    {
        // A false flag only hides the panel and returns before the base call and before any query.
        if (false == arg_Flag)
        {
            m_go_MainView.SetActive(false);
            return;
        }
        base.ShowView(arg_Flag);
        m_SelectedUID = m_go_RootView.GetComponent<view_itemSelector_Inven>().prop_SelectedID;
        // The slot's tag_Item is given the same uid, so the slot refers to the item now shown.
        m_go_SlotView.GetComponent<tag_Item>().m_uid = m_SelectedUID;
        SQLiteQuery qr_Deco = dbwrapper_DecoSet.GetSingleRecord(
            arg_UID : m_SelectedUID,
            arg_Fields: new string[]
            {
                    "setid",
                    "name",
                    "ani",
                    "description",
                    "eco_1_type",
                    "eco_1_point",
                    "eco_2_type",
                    "eco_2_point",
                    "eco_3_type",
                    "eco_3_point",
                    "eco_4_type",
                    "eco_4_point",
                    "costtype_sell",
                    "cost_sell"
            }
        );
        
        QueryBuilder.ConvinientBlock(qr_Deco, () =>
        {
            int setId = qr_Deco.GetInteger("setid");
            GameObject ecoView = ObjectFinder.Seek(m_go_MainView, "view_Themepoint");

            UILabel lbl_Description = ObjectFinder.Seek(m_go_MainView, "lbl_Description").GetComponent<UILabel>();
            lbl_Description.text = qr_Deco.GetString("description");
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Title", "lbl_Name"), qr_Deco.GetString("name"));

            SetThumbnail(ObjectFinder.Seek(m_go_MainView, "view_Building"), m_SelectedUID);
            int visiableCounts = 0;
            // Each of the four eco slots maps to the eco_N_type and eco_N_point columns of the
            // record. A slot is shown only if its type uid matches an enabled row in the Eco
            // table, but its count label is written either way.
            for (int ii = 0; ii < 4; ++ii)
            {
                GameObject theEcoView = ObjectFinder.Seek(ecoView, string.Format("view_themepoint_{0}", ii + 1));
                int ecoUid = qr_Deco.GetInteger(string.Format("eco_{0}_type", ii + 1));
                SQLiteQuery qr_result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", ecoUid), false, new string[]
                {
                    "name",
                    "imgname",
                });
                if (qr_result.Step())
                {
                    ++visiableCounts;
                    theEcoView.SetActive(true);
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(theEcoView, "icon_Theme").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO,ecoUid, false);
                    ObjectFinder.Seek(theEcoView, "lbl_Name").GetComponent<UILabel>().text = qr_result.GetString("name");
                    qr_result.Release();
                }
                else
                {
                    theEcoView.SetActive(false);
                }

                UIHelper.SetLabelText(ObjectFinder.Seek(theEcoView, "lbl_Count"), qr_Deco.GetInteger(string.Format("eco_{0}_point", ii + 1)).ToString());
            }

            // Centers the visible rows 80 units apart. With 4 visible, x starts at -120 (-120,
            // -40, 40, 120); with 2 visible, it starts at -40 (-40, 40). The first visiableCounts
            // children of ecoView are moved by index.
            float x_pos = -120 + 40 * (4 - visiableCounts);
            for (int ii = 0; ii < visiableCounts; ++ii)
            {
                ecoView.transform.GetChild(ii).localPosition = new Vector2(x_pos + 80 * ii, 0);
            }

            // The sell cost type and amount come from the costtype_sell and cost_sell columns of
            // the same record.
            SetSellingPrice(qr_Deco.GetString("costtype_sell"), qr_Deco.GetInteger("cost_sell"));
        });
    }

    public override void Purchase(GameObject arg_Sender)
    {
        // After the base step, the inventory closes, the menu bar switches to edit mode, and the
        // map editor starts placing this decoration as an inventory install.
        base.Purchase(arg_Sender);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>().Hide();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent <rootview_MenuBar>().onclick_EditMode(true);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.DECO, m_SelectedUID, InstallType.FROM_INVENTORY);
    }

    public override void Sell(GameObject arg_Sender)
    {
        base.Sell(arg_Sender);
        // The popup is given the item kind and uid, and its result arrives in onresponse_Selling.
        PopupManager.showpopup_Seller(PopupManager.SellerType.DECO, m_SelectedUID, onresponse_Selling);
    }

    public override int GetMaxCount()
    {
        return base.GetMaxCount();
    }

    public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
    }

    /// <summary>
    /// Ignores all four arguments. It always closes open popups and switches the inventory to the
    /// deco tab, whatever the sale result.
    /// </summary>
    public void onresponse_Selling(bool arg_Result, int arg_UID, int Count, int Price)
    {
        rootview_Inventory inventory = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>();
        inventory.HideUnusedPopup();
        inventory.ChangeTab(Category.DECO);
    }

    void SetThumbnail(GameObject arg_Cell, int arg_Uid)
    {
        UISprite spr_Thumbnail = ObjectFinder.Seek (arg_Cell, "img_Object").GetComponent<UISprite>();
        // Thumbnails come from the DECO atlas, keyed by the item uid.
        m_ResourcePool.SetSprite(spr_Thumbnail, AssetResourcePool.AtlasType.DECO, arg_Uid, true);
    }

    void SetSellingPrice(string arg_Type, int arg_Price)
    {
        // Stores the converted cost type and the price for later use, and sets the sell button's
        // normal label from localized text.
        m_CostType = TypeFactory.GetCostType(arg_Type);
        m_Price = arg_Price;
        ObjectFinder.Seek(m_go_MainView, "btn_Sell", "lbl_Normal").GetComponent < UILabel>().text = TextConvertor.Load(1610);
    }
}
