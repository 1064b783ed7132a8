/*
 * Fills a set popup with the decos of the set in m_SetId, which must be set before Show. Show
 * reads the set's name and description from DecoSets into the title and description labels. It
 * then calls GetMaxCount, which calls GetRecordCount to rebuild m_list_DecoUid from Decos rows in
 * sort order. HideUnusedCell sizes the grid to that count. The UpdateCell callback, hooked up by
 * the base Show, binds each cell to the list entry at its real index. Purchase opens the store's
 * item selector for the clicked deco.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

public class setpopup_store_Deco : setpopup_Store
{
    public setpopup_store_Deco( view_SetPopup arg_Popup ) : base(arg_Popup)
    {
        this.m_list_DecoUid = new List<DecoDetail>();
    }

    public override void Purchase( GameObject arg_Sender )
    {
        // The clicked object must carry a tag_Item, whose uid picks the deco passed to the
        // selector.
        tag_Item deco_Item = arg_Sender.GetComponent<tag_Item>();
        int deco_Uid       = deco_Item.m_uid;
        ObjectFinder.Seek( m_Popup.m_Store.gameObject, "Root", "view_ItemSelector" ).GetComponent<view_itemSelector_Store>().Show( Category.DECO, deco_Uid );
    }

    public override void Show()
    {
        base.Show();

        SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "DecoSets", 
                string.Format( "uid={0}", this.m_SetId ), false, "name", "description", 
                "condition1", "condition2", "condition3", "costtype_unlock", "cost_unlock" );
        // Moves to the set's row before any column is read.
        qr.Step();

        ObjectFinder.Seek( m_Popup.gameObject, "view_Background", "frame_Title", "frame_Title_Name"  ).GetComponent<UILabel>().text = "장식 세트";
        ObjectFinder.Seek( m_Popup.gameObject, "view_Background", "frame_Title", "frame_Title_Label" ).GetComponent<UILabel>().text = 
            string.Format( qr.GetString( "name" ) );
        ObjectFinder.Seek( m_Popup.gameObject, "view_Background", "view_Desc", "lbl_Desc" ).GetComponent<UILabel>().text = qr.GetString("description");

        bool IsUnlocked = ConditionChecker.Check( qr ) || InventoryManager.m_listUnlock_DecoSet.Contains( this.m_SetId );
        qr.Release();
        
        // Must run before HideUnusedCell, which reads m_CellCount.
        m_CellCount = GetMaxCount();
        this.HideUnusedCell();
    }

    public override void Refresh()
    {
        UnityEngine.Transform contentView = m_Popup.m_go_Contents.transform;

        for( int index = 0; index < contentView.childCount; index++ )
        {
            UnityEngine.Transform deco = contentView.GetChild(index).Find("view_Deco");
            // Stops at the first cell whose deco view is inactive, so only cells before it are
            // refreshed.
            if( !deco.gameObject.activeSelf ) break;

            view_Store_DecoUnit decoUnit = deco.Find("view_Section_1").GetComponent<view_Store_DecoUnit>();
            decoUnit.Refresh();
        }
    }

    protected override int GetMaxCount()
    {
        m_RecordCount = GetRecordCount();

        return m_RecordCount;
    }

    protected override void UpdateCell( GameObject arg_This, int arg_Wrap, int arg_Real )
    {
        // Rejects indices outside the list: with 3 decos, real index 3 or -1 returns without
        // touching the cell.
        if( arg_Real <= -1 || arg_Real >= this.m_list_DecoUid.Count ) return;
        
        base.UpdateCell( arg_This, arg_Wrap, arg_Real );

        GameObject Cell = ObjectFinder.Seek( arg_This, "view_Deco", string.Format("view_Section_{0}",1) );
        int record_Id = arg_Real;
        Cell.SetActive( true );

        Cell.GetComponent<view_Store_DecoUnit>().SetDetail( this.m_list_DecoUid[record_Id], false );
    }

    private int GetRecordCount()
    {
        // Cleared first so a repeated Show rebuilds the list rather than appending duplicates.
        this.m_list_DecoUid.Clear();
        SQLiteQuery decoQr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Decos", 
                string.Format( "setid={0} order by sort", this.m_SetId ), false,
                "*" );
        while( decoQr.Step() )
        {
            int uid = decoQr.GetInteger("uid");
            bool[] isEco = new bool[4];
            int[] point = new int[4];

            // The type value in each eco_N_type column picks the slot. For example, eco_2_type = 3
            // sets isEco[2] and copies eco_2_point into point[2]. Types of 0 or less leave the
            // slot false and zero.
            for( int index = 1; index <= 4; index++ )
            {
                int eco_Uid = decoQr.GetInteger( string.Format( "eco_{0}_type",  index) );
                if( eco_Uid > 0 )
                {
                    isEco[eco_Uid-1] = true;
                    point[eco_Uid-1] = decoQr.GetInteger( string.Format("eco_{0}_point",index)  );
                }
            }

            // The cost type is looked up first because the price and limit lookups both depend on
            // it.
            CostType costType = dbwrapper_DecoSet.GetDecoCostType( uid );
            int price = dbwrapper_DecoSet.GetDecoPrice( costType, uid );
            int limit = dbwrapper_DecoSet.GetDecoLimitCount( costType, uid );

            this.m_list_DecoUid.Add( new DecoDetail( uid, costType, price, limit, isEco, point ) );
        }
        decoQr.Release();

        return this.m_list_DecoUid.Count;
    }

    /// <summary>
    /// One DecoDetail per Decos row of the current set, in sort order, indexed by UpdateCell's real
    /// index.
    /// </summary>
    private List<DecoDetail> m_list_DecoUid;
}
