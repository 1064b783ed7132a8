/*
 * Builds the store popup for one tile set, with one cell per tile in that set. Show fills the
 * title, description and set unlock button from TileSets, then GetRecordCount reloads
 * m_list_TileUid from Tiles ordered by the sort column. UpdateCell fills each cell from that list
 * and re-reads the tile's set to decide whether the cell is unlocked. It also writes the tag_Item
 * ids that Purchase later reads to open the item selector on the chosen tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class setpopup_store_Tile : setpopup_Store {
    /// <summary>
    /// Tile uids of the current set in sort order; a cell's real index indexes into this list.
    /// </summary>
    private List<int> m_list_TileUid;

    public setpopup_store_Tile(view_SetPopup arg_Popup) : base(arg_Popup) {
        m_list_TileUid = new List<int>();
    }

    /// <summary>
    /// Uses the tile uid that UpdateCell stored in the pressed cell's tag_Item.
    /// </summary>
    public override void Purchase(GameObject arg_Sender) {
        tag_Item tag = arg_Sender.GetComponent<tag_Item>();

        int UID = tag.m_uid;

        ObjectFinder.Seek(m_Popup.m_Store.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(Category.TILE, UID);
    }

    public override void Show() {
        // set Slot Size.
        base.Show();

        // m_SetId is a tile set uid here; the condition columns feed ConditionChecker and the
        // unlock columns feed the popup's unlock button.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", m_SetId), false, "name", "description", "condition1", "condition2", "condition3", "costtype_unlock", "cost_unlock");
        query.Step();

        // Set Theme Title.
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "frame_Title", "frame_Title_Name").GetComponent<UILabel>().text = "바닥 세트";
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "frame_Title", "frame_Title_Label").GetComponent<UILabel>().text = query.GetString("name");

        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "view_Desc", "lbl_Desc").GetComponent<UILabel>().text = query.GetString("description");

        // The set counts as unlocked when its conditions pass or it is already in the unlock list.
        bool isUnlocked = ConditionChecker.Check(query) || InventoryManager.m_listUnlock_TileSet.Contains(m_SetId);

        // Slot Unlock button 이벤트 관련
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "btn_Unlock").SetActive(!isUnlocked);
        // Icon and price are written whether or not the button is hidden; any cost type other than
        // "cash" gets the coin icon.
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "btn_Unlock").GetComponent<btn_TextIcon>().SetIcon((query.GetString("costtype_unlock").Equals("cash")) ? "icon_star" : "icon_coin");
        ObjectFinder.Seek(m_Popup.gameObject, "view_Background", "btn_Unlock").GetComponent<btn_TextIcon>().SetText(query.GetInteger("cost_unlock").ToString("#,##0"));

        query.Release();

        // update slot.
        m_CellCount = GetMaxCount();
        HideUnusedCell();
    }

    protected override int GetMaxCount() {
        // get maxcount.
        m_RecordCount = GetRecordCount();

        return m_RecordCount;
    }

    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real) {
        if(arg_Real <= -1)
            return;
        // Indices past the list are left untouched, so the list is never read out of range.
        if(arg_Real >= m_list_TileUid.Count)
            return;

        base.UpdateCell(arg_This, arg_Wrap, arg_Real);

        GameObject Cell = ObjectFinder.Seek(arg_This, "view_Tile", string.Format("view_Section_{0}", 1));

        int RecordNumber = arg_Real;

        Cell.SetActive(true);

        // get sql query.
        SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", m_list_TileUid[RecordNumber]), false, "*");
        QueryBuilder.ConvinientBlock(qr_Tile, () => {
            int setid = qr_Tile.GetInteger("setid");

            // Each cell re-reads its tile's set row, so the lock state follows the set rather than
            // the tile.
            SQLiteQuery qr_TileSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", setid), false, "*");
            qr_TileSet.Step();

            bool bIsUnlocked = ConditionChecker.Check(qr_TileSet) || InventoryManager.m_listUnlock_TileSet.Contains(setid);
            if(!bIsUnlocked) {
                ObjectFinder.Seek(Cell, "view_Locker", "lbl_Normal").GetComponent<UILabel>().text = ConditionChecker.GetDescription(qr_TileSet);
            }

            // Purchase reads m_uid; the set id and category are written alongside it.
            Cell.GetComponent<tag_Item>().m_setid = qr_TileSet.GetInteger("uid");
            Cell.GetComponent<tag_Item>().m_uid = qr_Tile.GetInteger("uid");
            Cell.GetComponent<tag_Item>().m_Category = Category.TILE;

            DisplaySlot(qr_Tile, Cell, bIsUnlocked);
            SetThumbnail(Cell, m_list_TileUid[RecordNumber]);

            // event 표시.
            Transform trans_event = Cell.transform.Find("event");
            foreach(Transform child in trans_event) {
                child.gameObject.SetActive(false);
            }

            // Same event marker rule as the theme popup: only the child named by the lowercased
            // state is shown, and "none" shows no marker.
            if(!qr_TileSet.GetString("state").ToLower().Equals("none")) {
                trans_event.Find(qr_TileSet.GetString("state").ToLower()).gameObject.SetActive(true);
            }

            qr_TileSet.Release();
        });
    }

    /// <summary>
    /// Clearing first keeps tiles of a previously shown set out of the list.
    /// </summary>
    private int GetRecordCount() {
        m_list_TileUid.Clear();
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0} order by sort", m_SetId), false, "uid");
        while(query.Step()) {
            m_list_TileUid.Add(query.GetInteger("uid"));
        }
        query.Release();

        return m_list_TileUid.Count;
    }

    private void SetThumbnail(GameObject arg_Cell, int arg_Uid) {
        UISprite sp_Thumbnail = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();

        m_ResourcePool.SetSprite(sp_Thumbnail, AssetResourcePool.AtlasType.TILE, arg_Uid, true);
    }

    /// <summary>
    /// The price is always filled in, but the purchase button is shown only when the set is
    /// unlocked; otherwise the locker covers the cell.
    /// </summary>
    private void DisplaySlot(SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked) {
        ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");

        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UISprite>().spriteName = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek(arg_Cell, "frame_BG").GetComponent<UIButton>().normalSprite = (arg_Unlocked == true) ? "rect_01_06" : "rect_01_07";

        ObjectFinder.Seek(arg_Cell, "btn_Purchase").SetActive(arg_Unlocked);

        // set locker state.
        ObjectFinder.Seek(arg_Cell, "view_Locker").SetActive(!arg_Unlocked);

        string costType = arg_Query.GetString("costtype");
        int cost = arg_Query.GetInteger("cost");

        ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetIcon((costType.Equals("cash")) ? "icon_star" : "icon_coin");
        ObjectFinder.Seek(arg_Cell, "btn_Purchase").GetComponent<btn_TextIcon>().SetText(cost.ToString("#,##0"));

        ShowEcoPoints(arg_Query.GetInteger("uid"), ObjectFinder.Seek(arg_Cell, "view_Eco"));
    }

    /// <summary>
    /// Same slot and layout rules as the theme popup's ShowEcoPoints, but always read from Tiles;
    /// for example, 3 shown slots sit at -60, 0 and 60.
    /// </summary>
    void ShowEcoPoints(int arg_Uid, GameObject arg_Root) {
        // Eco 표시.
        SQLiteQuery psr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_Uid), false, "*");
        psr.Step();

        int shown = 0;
        for(int i = 0; i < 4; ++i) {
            GameObject lb = ObjectFinder.Seek(arg_Root, string.Format("eco_{0}", i));

            int ecoid = psr.GetInteger(string.Format("eco_{0}_type", i + 1));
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

            UIHelper.SetLabelText(ObjectFinder.Seek(lb, "lbl_value"), psr.GetInteger(string.Format("eco_{0}_point", i + 1)).ToString());
        }

        float xpos = (-90 + (30 * (4 - shown)));
        for(int i = 0; i < shown; ++i) {
            arg_Root.transform.GetChild(i).localPosition = new Vector2(xpos + (60 * i), 0);
        }

        psr.Release();
    }
}
