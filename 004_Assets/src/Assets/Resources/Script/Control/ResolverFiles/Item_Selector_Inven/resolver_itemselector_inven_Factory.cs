/*
 * Fills the inventory detail panel for a factory and sends the factory to the map editor when it
 * is installed. ShowView takes the selected uid from view_itemSelector_Inven, tags the slot,
 * queries the Factories table for that uid, and writes the name, thumbnail, product icons and
 * description. SetProductsPosition lays out the product slots in two rows of four before the icon
 * loop turns each icon on or off by productcount. Purchase hides the inventory, enters edit mode
 * and installs the factory identified by m_SelectedUID.
 */
using UnityEngine;

public class resolver_itemselector_inven_Factory : Resolver
{
    public resolver_itemselector_inven_Factory(GameObject arg_go_RootView) : base ( arg_go_RootView )
    {
        m_go_MainView = ObjectFinder.Seek(m_go_RootView, "view_Factory");
        m_go_SlotView = ObjectFinder.Seek(m_go_MainView, "view_Building");

    }

    public override void HideUnusedCell()
    {
        base.HideUnusedCell();
    }
    
    public override void ShowView(bool arg_Flag)
    {
        if (false == arg_Flag)
        {
            m_go_MainView.SetActive(false);
            return;
        }
        base.ShowView(arg_Flag);
        // Unlike the hide path, this path also activates the panel explicitly after the base call.
        m_go_MainView.SetActive(arg_Flag);
        m_SelectedUID = m_go_RootView.GetComponent<view_itemSelector_Inven>().prop_SelectedID;
        m_go_SlotView.GetComponent<tag_Item>().m_uid = m_SelectedUID;

        Debug.Log(string.Format("Selected fatory UID => {0}", m_SelectedUID));
        SQLiteQuery qr_Factories = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", m_SelectedUID), false, new string[]
        {
                "uid",
                "name",
                "maxcount",
                "description",
                "isnew",
                "discount",

                "costtype",
                "cost",
                "costtype_unlock",
                "cost_unlock",
                "condition1",
                "condition2",
                "condition3",
                "buildtime",

                "productcount",
                "product_1_uid",
                "product_2_uid",
                "product_3_uid",
                "product_4_uid",
                "product_5_uid",
                "product_6_uid",
                "product_7_uid",
                "product_8_uid",
        });
        QueryBuilder.ConvinientBlock(qr_Factories, () =>
        {
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Title", "lbl_Name"), qr_Factories.GetString("name"));
            // The thumbnail uses the result's uid column, which is the same uid the query filtered
            // on.
            SetThumbnail(ObjectFinder.Seek(m_go_MainView, "view_Building"), qr_Factories.GetInteger("uid"));
            Transform products = ObjectFinder.Seek(m_go_MainView, "view_Product").transform;

            int productcount = qr_Factories.GetInteger("productcount");
            // Slot containers are laid out first, and the loop below then sets each slot's
            // img_Resource child.
            SetProductsPosition(productcount, products);
            for (int ii = 0; ii < products.childCount; ++ii)
            {
                GameObject theIcon = ObjectFinder.Seek(products.GetChild(ii).gameObject, "img_Resource");
                // Icons at or past productcount are hidden. Icon ii reads product_(ii+1)_uid, so
                // product columns are consumed in order starting from product_1_uid.
                if (ii < productcount)
                {
                    theIcon.SetActive(true);
                    int productUid = qr_Factories.GetInteger(string.Format("product_{0}_uid", ii + 1));
                    m_ResourcePool.SetSprite(theIcon.GetComponent<UISprite>(),  AssetResourcePool.AtlasType.RESOURCE, productUid, false);
                }
                else
                {
                    theIcon.SetActive(false);
                }
            }

            UILabel lbl_Description = ObjectFinder.Seek(m_go_MainView, "lbl_Description").GetComponent<UILabel>();
            lbl_Description.text = qr_Factories.GetString("description");
        });
    }

    public override void Purchase(GameObject arg_Sender)
    {
        base.Purchase(arg_Sender);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>().Hide();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode(true);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.FACTORY, m_SelectedUID, InstallType.FROM_INVENTORY);
    }

    void SetProductsPosition(int arg_Count, Transform arg_Parent)
    {
        // Expects at least eight children under arg_Parent: 0 to 3 form the top row and 4 to 7 the
        // bottom row, both at x = -120, -40, 40, 120. A child is active only when its index is
        // below arg_Count.
        for (int ii = 0; ii < 4; ++ii)
        {
            Transform thePos = arg_Parent.GetChild(ii);
            if (ii < arg_Count)
            {
                thePos.gameObject.SetActive(true);
            }
            else
            {
                thePos.gameObject.SetActive(false);
            }
            // The top row sits at y 40 when there are more than four products, otherwise at 0. For
            // example, count 6 puts children 0 to 3 at y 40 and shows children 4 and 5 at (-120,
            // -40) and (-40, -40).
            thePos.transform.localPosition = new Vector2(-80 * (3 - ii) + 120, arg_Count > 4 ? 40 : 0);
        }
        for (int ii = 4; ii < 8; ++ii)
        {
            Transform thePos = arg_Parent.GetChild(ii);
            if (ii < arg_Count)
            {
                thePos.gameObject.SetActive(true);
            }
            else
            {
                thePos.gameObject.SetActive(false);
            }
            // Bottom-row positions are fixed at y -40 whether or not those slots are shown.
            thePos.transform.localPosition = new Vector2(-80 * ( 7- ii) + 120, -40);
        }
    }

    void SetThumbnail(GameObject arg_Cell, int arg_Uid)
    {
        UISprite spr_Thumbnail = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
        // Factory thumbnails come from the FACTORY atlas.
        m_ResourcePool.SetSprite(spr_Thumbnail, AssetResourcePool.AtlasType.FACTORY, arg_Uid, true);
    }
}
