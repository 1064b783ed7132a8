/*
 * Shows a house and its resident mandrake in the inventory detail panel, and routes the install
 * and unlock actions. The selected uid is copied into m_Uid only by GetMaxCount, so ShowView and
 * Purchase use whichever house was selected when GetMaxCount last ran. ShowView fills the
 * portrait, class icon, star rating and description from the Houses table. ChangeHouse then loads
 * the title, mandrake name, eco rows and thumbnail from the house info query.
 */
using UnityEngine;

public class resolver_itemselector_inven_House : Resolver
{
    /// <summary>
    /// Uid of the house on display. It is set in GetMaxCount and read by ShowView, ChangeHouse's
    /// tag update and Purchase.
    /// </summary>
    protected int m_Uid;

    public resolver_itemselector_inven_House(GameObject arg_go_RootView) : base ( arg_go_RootView )
    {
        m_go_MainView = ObjectFinder.Seek(m_go_RootView, "view_House");
    }

    /// <summary>
    /// Left empty, so the base HideUnusedCell never runs for houses.
    /// </summary>
    public override void HideUnusedCell()
    {
        
    }

    public override void ShowView(bool arg_Flag)
    {
        if (false == arg_Flag)
        {
            m_go_MainView.SetActive(false);
            return;
        }
        base.ShowView(arg_Flag);
        SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}",m_Uid), false, new string[]
        {
                    "costtype",
                    "cost",
                    "condition1",
                    "condition2",
                    "condition3",
                    "costtype_unlock",
                    "cost_unlock",
                    "mandrakeid",
                    "description",
                    "mandrake_grade",
                    "mandrake_class",
        });

        QueryBuilder.ConvinientBlock(qr_House, () =>
        {
            int mandrakeUid = qr_House.GetInteger("mandrakeid");
            UISprite spr_Portrait = ObjectFinder.Seek(m_go_MainView, "view_Mandrake", "img_Mandrake").GetComponent<UISprite>();
            m_ResourcePool.SetSprite(spr_Portrait, AssetResourcePool.AtlasType.MAND_FACE, mandrakeUid, true);

            GameObject ratingView = ObjectFinder.Seek(m_go_MainView, "[group_rank]");
            GameObject hmClassView = ObjectFinder.Seek(m_go_MainView, "[group_class]");
            int mandClass = qr_House.GetInteger("mandrake_class");
            // Class 1 gets icon_mandrake_n, and any other class value gets icon_mandrake_r.
            ObjectFinder.Seek(hmClassView, "Sprite").GetComponent<UISprite>().spriteName = mandClass == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

            int rateCount = qr_House.GetInteger("mandrake_grade");
            // Centers the shown stars 14 units apart. Grade 5 gives basePos -28 (stars at -28,
            // -14, 0, 14, 28), and grade 3 gives -14 (stars at -14, 0, 14). Stars at an index
            // equal to or above the grade are hidden, and grades above 5 still show five stars.
            int basePos = -7 * 4 + 7 * ( 5 - rateCount );
            for (int ii = 0; ii < 5; ++ii)
            {
                ratingView.transform.GetChild(ii).gameObject.SetActive(ii < rateCount);
                ratingView.transform.GetChild(ii).localPosition = new Vector2(basePos + 14 * ii, 0);
                // Class 2 uses icon_rank_star_small, and every other class uses
                // icon_rank_star02_small.
                ratingView.transform.GetChild(ii).GetComponent<UISprite>().spriteName = mandClass == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
            }

            UILabel lbl_Description = ObjectFinder.Seek(m_go_MainView, "lbl_Description").GetComponent<UILabel>();
            lbl_Description.text = qr_House.GetString("description");

        });

        // Runs after the block, so the title, eco rows and thumbnail are filled from a second
        // query on the same uid.
        ChangeHouse(m_Uid);
    }

    public override void Purchase(GameObject arg_Sender)
    {
        base.Purchase(arg_Sender);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>().Hide();
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().onclick_EditMode(true);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>().InstallObject(Category.HOUSE, m_Uid, InstallType.FROM_INVENTORY);

    }

    public override void UnLock(GameObject arg_Sender)
    {
        // Forwards straight to the store's unlock handler without calling the base UnLock.
        m_Store.onclick_UnLock(arg_Sender);
    }

    public override int GetMaxCount()
    {
        // Caches the current selection for ShowView and Purchase as a side effect, then always
        // reports zero.
        m_Uid = m_go_RootView.GetComponent<view_itemSelector_Inven>().prop_SelectedID;
        return 0;
    }

    public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
    }

    void ChangeHouse(int arg_UID)
    {
        SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(arg_UID, "name", "ani", "uid", "mandrakeid", "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
        QueryBuilder.ConvinientBlock(qr, () =>
        {
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Title", "lbl_Name"), qr.GetString("name"));

            GameObject ecoView = ObjectFinder.Seek(m_go_MainView, "view_Themepoint");

            SQLiteQuery qr_MandrakeName = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid = {0}", qr.GetInteger("mandrakeid")), false, "name");
            // Moves to the Mandrakes row for the house's mandrakeid before its name is read below.
            qr_MandrakeName.Step();

            // Shows the house name with the Korean possessive particle appended, above the
            // mandrake name set on the next line.
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Title", "lbl_Desc"), string.Format("{0}의",qr.GetString("name")));
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Mandrake", "lbl_Name"), qr_MandrakeName.GetString("name"));
            qr_MandrakeName.Release();

            // Uses the same four eco slots as the deco panels: a slot shows only when its type uid
            // matches an enabled Eco row. No repositioning is done here, so slots keep their scene
            // positions.
            for (int ii = 0; ii < 4; ++ii)
            {
                GameObject theEcoView = ObjectFinder.Seek(ecoView, string.Format("view_themepoint_{0}", ii + 1));
                int ecoUid = qr.GetInteger(string.Format("eco_{0}_type", ii + 1));

                SQLiteQuery qr_result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", ecoUid), false, new string[]
                {
                    "name",
                    "imgname",
                });
                if (qr_result.Step())
                {
                    theEcoView.SetActive(true);

                    m_ResourcePool.SetSprite(ObjectFinder.Seek(theEcoView, "icon_Theme").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, ecoUid, false);

                    ObjectFinder.Seek(theEcoView, "lbl_Name").GetComponent<UILabel>().text = qr_result.GetString("name");
                    qr_result.Release();
                }
                else
                {
                    theEcoView.SetActive(false);
                }

                UIHelper.SetLabelText(ObjectFinder.Seek(theEcoView, "lbl_Count"), qr.GetInteger(string.Format("eco_{0}_point", ii + 1)).ToString());
            }

            SetThumbnail(ObjectFinder.Seek(m_go_MainView, "view_Building"), arg_UID);
            // The slot tag gets m_Uid rather than arg_UID. ShowView passes m_Uid, so the two are
            // equal on that path.
            ObjectFinder.Seek(m_go_MainView, "view_Building").GetComponent<tag_Item>().m_uid = m_Uid;
        });
    }

    void SetThumbnail(GameObject arg_Cell, int arg_Uid)
    {
        UISprite spr_Thumbnail = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(spr_Thumbnail, AssetResourcePool.AtlasType.HOUSE, arg_Uid,  true);
    }
}
