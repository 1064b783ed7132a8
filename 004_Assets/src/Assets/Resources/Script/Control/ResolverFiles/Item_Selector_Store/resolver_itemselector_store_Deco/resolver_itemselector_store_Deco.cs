/*
 * Fills the store detail panel for a decoration, including its lock state and purchase button.
 * ShowView takes the selected uid from view_itemSelector_Store, loads the deco record, then loads
 * the DecoSets row for its setid to decide m_Unlocked. It then fills the name, thumbnail and up to
 * four eco rows. DisplayItemSelector finishes with the description and a price button that appears
 * only when the item is unlocked and has a cost type. Purchase runs the base step and then defers
 * to the store's purchase handler.
 */
using System;
using UnityEngine;

public class resolver_itemselector_store_Deco : Resolver
{
    public resolver_itemselector_store_Deco(GameObject arg_go_RootView) : base(arg_go_RootView)
    {
        m_go_MainView = ObjectFinder.Seek ( m_go_RootView, "view_Deco" );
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
        m_SelectedUID = m_go_RootView.GetComponent<view_itemSelector_Store>().prop_SelectedUID;
        // The slot view holds both this item tag and the view_Locker label that is written further
        // down.
        m_go_SlotView.GetComponent<tag_Item>().m_uid = m_SelectedUID;
        
            SQLiteQuery qr_Deco = dbwrapper_DecoSet.GetSingleRecord(
            arg_UID: m_SelectedUID,
            arg_Fields: new string[]
            {
                    "uid",
                    "setid",
                    "name",
                    "ani",
                    "description",
                    "cost_coin",
                    "eco_1_type",
                    "eco_1_point",
                    "eco_2_type",
                    "eco_2_point",
                    "eco_3_type",
                    "eco_3_point",
                    "eco_4_type",
                    "eco_4_point",
            }
            );
        QueryBuilder.ConvinientBlock(qr_Deco, () =>
        {
            int setId = qr_Deco.GetInteger("setid");
           

            // Unlock conditions and unlock cost are read from the set row rather than the
            // decoration, so every decoration with the same setid gets the same lock result.
            SQLiteQuery condition = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets", string.Format("uid={0}", setId), false,
                new string[]
                {
                    "uid",
                    "condition1",
                    "condition2",
                    "condition3",
                    "costtype_unlock",
                    "cost_unlock",
                });

            condition.Step();
            // The item counts as unlocked when the set's conditions pass or the set id is already
            // in the unlocked-set list. Only a locked item gets its condition description written
            // to the locker label.
            m_Unlocked = ConditionChecker.Check ( condition ) || InventoryManager.m_listUnlock_DecoSet.Contains(setId);
            if (m_Unlocked == false)
            {
                ObjectFinder.Seek ( m_go_SlotView, "view_Locker", "lbl_Normal" ).GetComponent < UILabel > ().text = ConditionChecker.GetDescription ( condition );
            }
            condition.Release();
            GameObject ecoView = ObjectFinder.Seek(m_go_MainView, "view_Themepoint");

            
            UIHelper.SetLabelText(ObjectFinder.Seek(m_go_MainView, "view_Title", "lbl_Name"), qr_Deco.GetString("name"));

            SetThumbnail(ObjectFinder.Seek(m_go_MainView, "view_Building"), m_SelectedUID);

            int visiableCounts = 0;
            // Same eco-row rules as the inventory panel: slot N reads eco_N_type and eco_N_point,
            // is shown only for an enabled Eco row, and always gets its count label.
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
                    m_ResourcePool.SetSprite(ObjectFinder.Seek(theEcoView, "icon_Theme").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, ecoUid, false);
                    ObjectFinder.Seek(theEcoView, "lbl_Name").GetComponent<UILabel>().text = qr_result.GetString("name");
                    qr_result.Release();
                }
                else
                {
                    theEcoView.SetActive(false);
                }

                UIHelper.SetLabelText(ObjectFinder.Seek(theEcoView, "lbl_Count"), qr_Deco.GetInteger(string.Format("eco_{0}_point", ii + 1)).ToString());
            }

            // Centers the visible rows 80 units apart. With three visible, x starts at -80, giving
            // -80, 0, 80.
            float x_pos = -120 + 40 * (4 - visiableCounts);
            for (int ii = 0; ii < visiableCounts; ++ii)
            {
                ecoView.transform.GetChild(ii).localPosition = new Vector2(x_pos + 80 * ii, 0);
            }


            // m_Unlocked decides whether the purchase button can appear.
            DisplayItemSelector(m_go_MainView, qr_Deco, m_Unlocked);
        });
    }

    public override void Purchase(GameObject arg_Sender)
    {
        base.Purchase(arg_Sender);
        // The actual purchase is handled by the store after the base step.
        m_Store.onclick_Purchase(arg_Sender);
    }

    public override int GetMaxCount()
    {
        return base.GetMaxCount();
    }

    public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
    }

    void SetThumbnail(GameObject arg_Cell, int arg_Uid)
    {
        UISprite spr_Thumbnail = ObjectFinder.Seek ( arg_Cell, "img_Object" ).GetComponent < UISprite > ();
        m_ResourcePool.SetSprite(spr_Thumbnail, AssetResourcePool.AtlasType.DECO, arg_Uid, true);
    }

    /// <summary>
    /// Cost type and price are looked up again by uid through dbwrapper_DecoSet rather than taken
    /// from the query's cost_coin column.
    /// </summary>
    public override void DisplayItemSelector(GameObject arg_Main, SQLiteQuery arg_Query, bool arg_Unlocked)
    {
        ObjectFinder.Seek(arg_Main, "lbl_Description").GetComponent <UILabel>().text = arg_Query.GetString("description");
        CostType theCostType = dbwrapper_DecoSet.GetDecoCostType(arg_Query.GetInteger("uid"));
        int price = dbwrapper_DecoSet.GetDecoPrice(theCostType, arg_Query.GetInteger("uid"));
        // Hidden when the item is locked or when its cost type is NONE.
        ObjectFinder.Seek(arg_Main, "btn_Purchase").SetActive(arg_Unlocked && !(theCostType == CostType.NONE));
        // CASH shows icon_star, and every other cost type, NONE included, shows icon_coin.
        ObjectFinder.Seek(arg_Main, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon(theCostType == CostType.CASH ? "icon_star" : "icon_coin");
        // Formats with group separators from the current culture, so with a comma separator 12500
        // becomes 12,500.
        ObjectFinder.Seek(arg_Main, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(price.ToString("#,##0"));
    }

}
