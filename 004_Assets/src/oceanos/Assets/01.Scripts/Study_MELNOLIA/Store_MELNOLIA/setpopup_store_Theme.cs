/*
 * Builds the store popup for one theme, listing its store-enabled factories, tile sets and deco
 * sets as cells. Show fills the title and description from ThemeSets. GetMaxCount then runs
 * GetRecordCount, which rebuilds m_list_Uid with one StoreSlotItemInfo per entry, factories first,
 * then tile sets, then deco sets, each carrying its unlock and single-item flags. UpdateCell reads
 * that list by index to pick the matching cell view and fill it through the DisplaySlot_ methods.
 * The tag_Item values written into each cell are what Purchase reads when a cell's button is
 * pressed, so both sides must agree on which field holds the uid and which the set id.
 */
using System.Collections.Generic;
using UnityEngine;

public class setpopup_store_Theme : setpopup_Store {
    /// <summary>
    /// One entry per listed record, in display order; it is filled only by GetRecordCount and
    /// indexed by the cell's real index in UpdateCell.
    /// </summary>
    private List<StoreSlotItemInfo> m_list_Uid;
    /// <summary>
    /// Maps an entry's category to the table that UpdateCell reads that entry's row from by uid.
    /// </summary>
    private Dictionary<Category, string> m_dic_SetTableNames;

    public setpopup_store_Theme(view_SetPopup arg_Popup) : base(arg_Popup) {
        m_list_Uid = new List<StoreSlotItemInfo>();

        m_dic_SetTableNames = new Dictionary<Category, string>();
        m_dic_SetTableNames.Add(Category.HOUSE, "Houses");
        m_dic_SetTableNames.Add(Category.FACTORY, "Factories");
        m_dic_SetTableNames.Add(Category.DECO, "DecoSets");
        m_dic_SetTableNames.Add(Category.TILE, "TileSets");
    }

    public override void Show() {
        // set Slot Size.
        base.Show();

        // m_SetId is a theme uid here; only the first matching row is read.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ThemeSets", string.Format("uid={0}", m_SetId), false, "name", "description");
        query.Step();

        // Set Theme Title.
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "frame_Title", "frame_Title_Label").GetComponent<UILabel>().text = query.GetString("name");

        // Set Theme Desc.
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "view_Desc", "lbl_Desc").GetComponent<UILabel>().text = query.GetString("description");

        query.Release();

        // update slot.
        m_CellCount = GetMaxCount();
        // Called only after m_CellCount has been reset from the freshly rebuilt record list.
        HideUnusedCell();
    }

    /// <summary>
    /// Routes a pressed cell to the next view, using the tag_Item fields written by UpdateCell and
    /// the DisplaySlot_ methods.
    /// </summary>
    public override void Purchase(GameObject arg_Sender) {
        tag_Item tag = arg_Sender.GetComponent<tag_Item>();

        switch (tag.m_Category) {
            case Category.DECO:
                // The aggregate count(name) folds the set's rows into one result row, so a single
                // Step reads both the count and a uid; the uid is used only when the count is 1,
                // where it belongs to the set's only deco.
                SQLiteQuery queryUid = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid={0}", tag.m_setid), false, "uid", "count(name) count");
                queryUid.Step();

                int count_deco = queryUid.GetInteger("count");
                int uid_deco = queryUid.GetInteger("uid");
                queryUid.Release();

                // Example: a deco set with one item opens the item selector straight on that item,
                // while a set with three items reopens the set popup for the whole set.
                if(count_deco == 1) {
                    ObjectFinder.Seek(m_Popup.m_Store.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(Category.DECO, uid_deco);
                }
                else {
                    m_Popup.m_Store.m_view_SetPopup.Show(Category.DECO, tag.m_setid);
                }
                break;
            case Category.TILE:
                // Same rule as the deco branch, applied to the Tiles table.
                SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", tag.m_setid), false, "uid", "count(name) count");
                query.Step();

                int count_tile = query.GetInteger("count");
                int uid_tile = query.GetInteger("uid");
                query.Release();

                if(count_tile == 1) {
                    ObjectFinder.Seek(m_Popup.m_Store.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(Category.TILE, uid_tile);
                }
                else {
                    m_Popup.m_Store.m_view_SetPopup.Show(Category.TILE, tag.m_setid);
                }
                break;
            // Houses and factories are single objects, so the selector opens directly on
            // tag.m_uid, which DisplaySlot_Factory stores for factory cells.
            case Category.HOUSE:
            case Category.FACTORY:
                ObjectFinder.Seek(m_Popup.m_Store.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(tag.m_Category, tag.m_uid);
                break;
        }
    }

    /// <summary>
    /// Also refreshes m_RecordCount, which UpdateCell uses as its upper bound.
    /// </summary>
    protected override int GetMaxCount() {
        m_RecordCount = GetRecordCount();

        return m_RecordCount;
    }

    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real) {
        // A negative real index means the cell has no record behind it.
        if(arg_Real <= -1)
            return;

        base.UpdateCell(arg_This, arg_Wrap, arg_Real);

        // Cells at or past the record count keep whatever base.UpdateCell left and are not filled
        // here.
        if(arg_Real < m_RecordCount) {
            int RecordNumber = arg_Real;
            GameObject Cell = null;

            // All three type views are hidden first because a reused cell may still show the view
            // of the record it held before.
            ObjectFinder.Seek(arg_This, "view_Factory").SetActive(false);
            ObjectFinder.Seek(arg_This, "view_Deco").SetActive(false);
            ObjectFinder.Seek(arg_This, "view_Tile").SetActive(false);

            if(m_list_Uid[RecordNumber].m_Type == Category.FACTORY) {
                Cell = ObjectFinder.Seek(arg_This, "view_Factory", string.Format("view_Section_{0}", 1));
            }

            if(m_list_Uid[RecordNumber].m_Type == Category.DECO) {
                Cell = ObjectFinder.Seek(arg_This, "view_Deco", string.Format("view_Section_{0}", 1));
            }
            
            if(m_list_Uid[RecordNumber].m_Type == Category.TILE) {
                Cell = ObjectFinder.Seek(arg_This, "view_Tile", string.Format("view_Section_{0}", 1));
            }

            // Activates the type view that contains the chosen section, so only the view matching
            // this record is visible.
            Cell.transform.parent.gameObject.SetActive(true);

            // Loads the full row from the table for this record's category; for example, a TILE
            // entry is read from TileSets by its set uid.
            SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, m_dic_SetTableNames[m_list_Uid[RecordNumber].m_Type], string.Format("uid={0}", m_list_Uid[RecordNumber].m_Id), false, "*");
            QueryBuilder.ConvinientBlock(qr, () => {
                // m_setid receives the entry's m_Id, which is the set uid for tile and deco
                // entries and is what Purchase passes on for them.
                Cell.GetComponent<tag_Item>().m_setid = m_list_Uid[RecordNumber].m_Id;
                Cell.GetComponent<tag_Item>().m_Category = m_list_Uid[RecordNumber].m_Type;

                // Colour and outline are set on every fill, since cells are reused.
                ObjectFinder.Seek(Cell, "lbl_SetName").GetComponent<UILabel>().color = Color.white;
                ObjectFinder.Seek(Cell, "lbl_SetName").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;

                ObjectFinder.Seek(Cell, "lbl_SetName").GetComponent<UILabel>().text = qr.GetString("name");

                Cell.GetComponent<view_Section>().SetId(m_list_Uid[RecordNumber].m_Type, m_list_Uid[RecordNumber].m_Id);

                if(m_list_Uid[RecordNumber].m_Type == Category.FACTORY) {
                    DisplaySlot_Factory(qr, Cell, m_list_Uid[RecordNumber].m_Unlocked);
                }

                if(m_list_Uid[RecordNumber].m_Type == Category.DECO) {
                    DisplaySlot_Deco(qr, Cell, m_list_Uid[RecordNumber].m_Unlocked, m_list_Uid[RecordNumber].m_SingleItem);
                }

                if(m_list_Uid[RecordNumber].m_Type == Category.TILE) {
                    DisplaySlot_Tile(qr, Cell, m_list_Uid[RecordNumber].m_Unlocked, m_list_Uid[RecordNumber].m_SingleItem);
                }

                    // event 표시.
                Transform trans_event = Cell.transform.Find("event");
                // Every event marker is hidden first; then only the child whose name equals the
                // lowercased state column is shown, and a state of "none" in any letter case shows
                // no marker.
                foreach(Transform child in trans_event) {
                    child.gameObject.SetActive(false);
                }

                if(!qr.GetString("state").ToLower().Equals("none")) {
                    trans_event.Find(qr.GetString("state").ToLower()).gameObject.SetActive(true);
                }
            });
        }
    }

    /// <summary>
    /// Rebuilds m_list_Uid from three queries on the current theme, each limited to rows with
    /// is_enable_store = 'y', and returns the list's length. Factory entries are always marked as
    /// single items; tile and deco set entries count as single when their set has exactly one row.
    /// Clearing first keeps entries from a previously shown theme out of the list.
    /// </summary>
    private int GetRecordCount() {
        m_list_Uid.Clear();

        SQLiteQuery qr_Facility = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("theme={0} and is_enable_store = 'y'", m_SetId), false, "uid", "condition1", "condition2", "condition3", "maxcount");
        while(qr_Facility.Step()) {
            int uid = qr_Facility.GetInteger("uid");
            // A factory counts as unlocked when its conditions pass or it is in the unlock list,
            // and the player also owns fewer than maxcount. Example: with maxcount 2 and 2 owned
            // the result is false even if the conditions pass.
            bool isUnlocked = (ConditionChecker.Check(qr_Facility) || InventoryManager.m_listUnlock_Factories.Contains(uid)) && InventoryManager.GetObjectAmount(ItemCategory.FACTORY, uid) < qr_Facility.GetInteger("maxcount");
            m_list_Uid.Add(new StoreSlotItemInfo(Category.FACTORY, qr_Facility.GetInteger("uid"), isUnlocked, true));
        }
        qr_Facility.Release();

        SQLiteQuery qr_TileSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("theme={0} and is_enable_store = 'y'", m_SetId), false, "uid", "condition1", "condition2", "condition3");
        while(qr_TileSet.Step()) {
            int uid = qr_TileSet.GetInteger("uid");
            // Sets have no ownership cap here: passing conditions or being in the unlock list is
            // enough.
            bool isUnlocked = ConditionChecker.Check(qr_TileSet) || InventoryManager.m_listUnlock_TileSet.Contains(uid);

            SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", uid), false, "count(uid) count");
            qr.Step();

            // Example: a tile set with one Tiles row is shown as a single item with a direct
            // purchase button; with two or more rows the set view is used instead.
            bool isSingleItem = (qr.GetInteger("count") == 1);

            qr.Release();

            m_list_Uid.Add(new StoreSlotItemInfo(Category.TILE, qr_TileSet.GetInteger("uid"), isUnlocked, isSingleItem));
        }
        qr_TileSet.Release();

        SQLiteQuery qr_DecoSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets", string.Format("theme={0} and is_enable_store = 'y'", m_SetId), false, "uid", "condition1", "condition2", "condition3");
        while(qr_DecoSet.Step()) {
            int uid = qr_DecoSet.GetInteger("uid");
            bool isUnlocked = ConditionChecker.Check(qr_DecoSet) || InventoryManager.m_listUnlock_DecoSet.Contains(uid);

            SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid={0}", uid), false, "count(uid) count");
            qr.Step();

            // Same single-item rule as for tile sets, counted over Decos.
            bool isSingleItem = (qr.GetInteger("count") == 1);

            qr.Release();

            m_list_Uid.Add(new StoreSlotItemInfo(Category.DECO, qr_DecoSet.GetInteger("uid"), isUnlocked, isSingleItem));
        }
        qr_DecoSet.Release();

        return m_list_Uid.Count;
    }

    /// <summary>
    /// Shows either the set group or the single-item group. A locked entry gets the locker and the
    /// unlock price. A single-item set additionally shows its deco's price, eco points, owned count
    /// and size.
    /// </summary>
    private void DisplaySlot_Deco(SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked, bool arg_SingleItem) {
        GameObject group_set = ObjectFinder.Seek(arg_Cell, "[group_set]");
        GameObject group_singlesingle = ObjectFinder.Seek(arg_Cell, "[group_single]");

        group_set.SetActive(!arg_SingleItem);
        group_singlesingle.SetActive(arg_SingleItem);

        ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");

        ObjectFinder.Seek(arg_Cell, "view_Locker").SetActive(!arg_Unlocked);
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UIButton>().normalSprite = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";

        ObjectFinder.Seek(group_singlesingle, "frame_guide_00").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "pattern_00_01" : "pattern_00_00";
        ObjectFinder.Seek(group_singlesingle, "frame_guide_01").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "pattern_00_01" : "pattern_00_00";

        // The show button opens a multi-item set, single items get a purchase button instead, and
        // a locked entry gets only the unlock button.
        ObjectFinder.Seek(arg_Cell, "btn_Show").SetActive(arg_Unlocked && !arg_SingleItem);
        ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked && arg_SingleItem); // 단일가구만 바로구매 버튼 노출
        ObjectFinder.Seek(arg_Cell, "btn_Unlock").SetActive(!arg_Unlocked);

        if(!arg_Unlocked) {
            // Any unlock cost type other than "cash" gets the coin icon; the "#,##0" format groups
            // thousands, so 12500 becomes "12,500".
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetIcon((arg_Query.GetString("costtype_unlock").Equals("cash")) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost_unlock").ToString("#,##0"));

            ObjectFinder.Seek(arg_Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(arg_Query);
        }

        if(arg_SingleItem) {
            // Only the first deco row of the set is read; for a single-item set that is its only
            // deco, and its uid is stored in m_uid for Purchase.
            SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid={0}", arg_Query.GetInteger("uid")), false, "uid");
            qr_Deco.Step();

            int uid = qr_Deco.GetInteger("uid");
            arg_Cell.GetComponent<tag_Item>().m_uid = uid;

            CostType cosetType = dbwrapper_DecoSet.GetDecoCostType(uid);
            int cost = dbwrapper_DecoSet.GetDecoPrice(cosetType, uid);
            int limitedAmount = dbwrapper_DecoSet.GetDecoLimitCount(cosetType, uid);

            ShowEcoPoints(Category.DECO, uid, ObjectFinder.Seek(group_singlesingle, "view_Eco"));

            qr_Deco.Release();

            ObjectFinder.Seek(group_singlesingle, "view_Eco").SetActive(arg_SingleItem);

            // The owned/limit line appears only when the deco has a positive limit; its text reads
            // like "1/3" for one owned out of three.
            ObjectFinder.Seek(group_singlesingle, "[value]").SetActive((limitedAmount > 0));
            ObjectFinder.Seek(group_singlesingle, "[value]", "lbl_Normal_Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", InventoryManager.GetObjectAmount(ItemCategory.DECO, uid), dbwrapper_DecoSet.GetDecoLimitCount(uid));

            // Overrides the purchase-button state set above: a deco whose cost type is NONE shows
            // no purchase button even when unlocked.
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked && !(cosetType == CostType.NONE));
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon((cosetType == CostType.CASH) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(cost.ToString("#,##0"));

            ObjectFinder.Seek(group_singlesingle, "[size]", "lbl_Normal_Count").GetComponent<UILabel>().text = dbwrapper_DecoSet.GetDecoSize(uid);
        }
    }

    /// <summary>
    /// Factory cells are always single items: unlocked ones show the purchase price from costtype
    /// and cost, and locked ones show the unlock price and the condition text.
    /// </summary>
    private void DisplaySlot_Factory(SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked) {
        // Stored for Purchase, which opens the item selector on this uid.
        arg_Cell.GetComponent<tag_Item>().m_uid = arg_Query.GetInteger("uid");
        ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");

        ObjectFinder.Seek(arg_Cell, "view_Locker").SetActive(!arg_Unlocked);
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UIButton>().normalSprite = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked);

        if(arg_Unlocked) {
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon((arg_Query.GetString("costtype").Equals("cash")) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost").ToString("#,##0"));
        }
        else {
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetIcon((arg_Query.GetString("costtype_unlock").Equals("cash")) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost_unlock").ToString("#,##0"));

            ObjectFinder.Seek(arg_Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(arg_Query);
        }
    }

    /// <summary>
    /// Mirrors DisplaySlot_Deco for tile sets; a single-item set takes its price and uid from the
    /// set's first Tiles row.
    /// </summary>
    private void DisplaySlot_Tile(SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked, bool arg_SingleItem) {
        // 그룹.
        ObjectFinder.Seek(arg_Cell, "[group_set]").SetActive(!arg_SingleItem);

        ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");

        ObjectFinder.Seek(arg_Cell, "view_Locker").SetActive(!arg_Unlocked);
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UIButton>().normalSprite = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";

        ObjectFinder.Seek(arg_Cell, "btn_Show").SetActive(arg_Unlocked && !arg_SingleItem);
        ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked && arg_SingleItem); // 단일 타일만 바로구매 버튼 노출
        ObjectFinder.Seek(arg_Cell, "btn_Unlock").SetActive(!arg_Unlocked);
        ObjectFinder.Seek(arg_Cell, "view_Eco").SetActive(arg_SingleItem); // 단일 일때만 Eco 노출

        if(!arg_Unlocked) {
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetIcon((arg_Query.GetString("costtype_unlock").Equals("cash")) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Unlock").GetComponent<btn_TextIcon>().SetText(arg_Query.GetInteger("cost_unlock").ToString("#,##0"));

            ObjectFinder.Seek(arg_Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(arg_Query);
        }
        if(arg_SingleItem) {
            SQLiteQuery qr_TileProps = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", arg_Query.GetInteger("uid")), false, "*");
            qr_TileProps.Step();

            string costType = qr_TileProps.GetString("costtype");
            int cost = qr_TileProps.GetInteger("cost");
            // Must be stored before the ShowEcoPoints call below, which reads this uid back from
            // tag_Item.
            arg_Cell.GetComponent<tag_Item>().m_uid = qr_TileProps.GetInteger("uid");

            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon((costType.Equals("cash")) ? "icon_star" : "icon_coin");
            ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(cost.ToString("#,##0"));

            qr_TileProps.Release();

            ShowEcoPoints(Category.TILE, arg_Cell.GetComponent<tag_Item>().m_uid, ObjectFinder.Seek(arg_Cell, "view_Eco"));
        }
    }

    /// <summary>
    /// Fills up to four eco slots, eco_0 to eco_3, from the eco_1_type to eco_4_type and
    /// eco_1_point to eco_4_point columns of the item's row, then lays out the shown slots in a
    /// centred row.
    /// </summary>
    void ShowEcoPoints(Category arg_Cat, int arg_Uid, GameObject arg_Root) {
        SQLiteQuery psr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, (arg_Cat == Category.DECO) ? "Decos" : "Tiles", string.Format("uid={0}", arg_Uid), false, "*");
        psr.Step();

        int shown = 0;
        for(int i = 0; i < 4; ++i) {
            GameObject lb = ObjectFinder.Seek(arg_Root, string.Format("eco_{0}", i));

            int ecoid = psr.GetInteger(string.Format("eco_{0}_type", i + 1));
            // A slot is shown only when its eco id matches an Eco row with is_enable = 'y';
            // otherwise it is hidden.
            SQLiteQuery esr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", ecoid), false, "name", "imgname");
            if(esr.Step()) {
                ++shown;
                lb.SetActive(true);
                m_ResourcePool.SetSprite(ObjectFinder.Seek(lb, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, ecoid);
                esr.Release();
            }
            else {
                lb.SetActive(false);
                esr.Release();
            }

            // The point label is written for every slot, hidden ones included.
            UIHelper.SetLabelText(ObjectFinder.Seek(lb, "lbl_value"), psr.GetInteger(string.Format("eco_{0}_point", i + 1)).ToString());
        }

        // The first `shown` children are placed 60 apart and centred on 0. Example: 2 shown gives
        // xpos -30 and positions -30 and 30, while 4 shown gives -90, -30, 30 and 90.
        float xpos = (-90 + (30 * (4 - shown)));
        for(int i = 0; i < shown; ++i) {
            arg_Root.transform.GetChild(i).localPosition = new Vector2(xpos + (60 * i), 0);
        }

        psr.Release();
    }
}
