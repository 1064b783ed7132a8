/*
 * Runs the tile tab of the store. GetRecordCount collects the store-enabled tile sets into
 * m_List_Uid, and GetMaxCount turns that count into rows of two. UpdateCell and DisplaySlot then
 * fill each half-row and choose which buttons it shows. DisplaySlot also writes the tile uid into
 * tag_Item for sets that hold a single tile, and Show, Purchase and UnLock later read those
 * tag_Item values from the clicked cell. Buying a tile closes the store and hands the tile to the
 * map editor. Unlocking a set goes through a confirm box, a network request and
 * response_TileUnlockResponse, which updates currency and refreshes every store view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

public class catresolver_store_Tile : catresolver_Store
{
    /// <summary>
    /// m_List_Uid is created here because ChangeTab, UpdateCell and Show all rely on it existing
    /// before the first query runs.
    /// </summary>
    public catresolver_store_Tile(rootview_Store arg_Store) : base(arg_Store)
    {
        m_List_Uid = new List<IntBoolPair>();
    }

    public override void ChangeTab()
    {
        base.ChangeTab();

        // GetMaxCount refills m_List_Uid and m_RecordCount, so it must run before HideUnusedCell
        // and any UpdateCell call on this tab.
        m_CellCount = this.GetMaxCount();
        this.HideUnusedCell();
    }

    public override void Show(GameObject arg_Sender)
    {
        int   set_id = arg_Sender.GetComponent<tag_Item>().m_setid;
        int   uid    = arg_Sender.GetComponent<tag_Item>().m_uid   ;
        this.Show(set_id, uid);
    }
    
    /// <summary>
    /// If the set has exactly one tile record, the item selector opens for arg_Uid, which
    /// DisplaySlot stored in tag_Item for single-tile cells. Any other count opens the set popup
    /// for the whole set.
    /// </summary>
    public override void Show(int arg_Setid, int arg_Uid)
    {
        SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Tiles",
                    string.Format( "setid = {0}", arg_Setid ), false, "setid", "count(name) count" );
        qr.Step();
        int record_count = qr.GetInteger("count");
        Debug.Log("SETID : " + qr.GetInteger("setid") + " // UID : " + arg_Uid);
        if( record_count == 1 )
        {
            ObjectFinder.Seek( m_Store.gameObject, "Root", "view_ItemSelector" ).GetComponent<view_itemSelector_Store>().Show( Category.TILE, arg_Uid );
        }
        else
        {
            this.m_Store.m_view_SetPopup.Show( Category.TILE, arg_Setid );
        }
        qr.Release();
    }

    public override void Purchase(GameObject arg_Sender)
    {
        base.Purchase( arg_Sender );
        Debug.Log( arg_Sender.GetComponent<tag_Item>().m_uid );

        SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Tiles",
                    string.Format( "uid={0}", arg_Sender.GetComponent<tag_Item>().m_uid ), false, "costtype", "cost" );
        qr.Step();

        string db_costtype = qr.GetString( "costtype" );
        int    db_cost     = qr.GetInteger( "cost" );

        // A costtype of "coin" is checked against coin, and any other string is checked against
        // cash. If there is not enough currency, nothing happens beyond releasing the query.
        if( UserInfoManager.CheckCurrencyEnough( (db_costtype.Equals("coin")) ? CostType.COIN : CostType.CASH, db_cost ) )
        {
            // onconfirm_Purchase reads the tile uid from this cell, so it has to be stored before
            // that call.
            this.m_SelectedCell = arg_Sender;

            m_Store.m_view_SetPopup.gameObject.SetActive( false );
            m_Store.m_view_ThemePopup.gameObject.SetActive( false );
            this.onconfirm_Purchase();
        }

        qr.Release();
    }

    public override void UnLock(GameObject arg_Sender)
    {
        // Unlock prices come from the TileSets row, keyed by the set id in tag_Item, not by a tile
        // uid.
        SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TileSets",
                    string.Format( "uid={0}", arg_Sender.GetComponent<tag_Item>().m_setid ), false, "costtype_unlock", "cost_unlock" );
        qr.Step();
        string costtype = qr.GetString( "costtype_unlock" );
        int cost = qr.GetInteger( "cost_unlock" );
        qr.Release();

        List<mbox_Window_Confirm.OnEndDelegate> arg_List = new List<mbox_Window_Confirm.OnEndDelegate>();
        arg_List.Add( 
            delegate()
            {
                // Currency is checked again when the player confirms, because balances may have
                // changed while the box was open. The request carries the client's current cash,
                // coin and transaction serial.
                if( UserInfoManager.CheckCurrencyEnough( (costtype.Equals("coin")) ? CostType.COIN : CostType.CASH, cost ) )
                {
                    TileUnlockRequest request = new TileUnlockRequest();
                    request.TransactionSerial   = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    request.TileSetId           = arg_Sender.GetComponent<tag_Item>().m_setid;
                    request.CurrentCash         = UserInfoManager.prop_Cash;
                    request.CurrentCoin         = UserInfoManager.prop_Coin;
                    Undisposables.m_NetworkManager.Send< TileUnlockRequest, TileUnlockResponse >
                        ( request, this.response_TileUnlockResponse );
                }
            }
        );
        // The second callback in the list is empty.
        arg_List.Add( 
            delegate()
            {
            }
        );

        // "coin", "cash" and any other string map to three different CostType values through the
        // numeric cast.
        MessageBoxManager.ShowResourceConfirmBox( (CostType)((costtype.Equals("coin")) ? 2 : (costtype.Equals("cash")) ? 1 : 0), TextConvertor.Load(1400), cost, arg_List);
    }
    
    public void response_TileUnlockResponse( SyleRen.Network.Packet.BinaryPacket<TileUnlockResponse> packet )
    {
        Debug.Log( "* TileUnlockResponse : " + (TileUnlockResponse.Result)packet.Data.ResultNumber );
        
        // Only a ResultNumber of zero applies changes. Any other result is only logged, and local
        // state stays as it was.
        if( packet.Data.ResultNumber == 0 )
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // Only the currency named in ChangedCurrency is overwritten with the server's value.
            // The other balance is left unchanged.
            if( packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH )
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if( packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN )
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            UserInfoManager.Refresh();

            // Adding the set id here makes UpdateCell treat the set as unlocked on the refreshes
            // that follow, even when ConditionChecker.Check still fails.
            InventoryManager.m_listUnlock_TileSet.Add( packet.Data.UnlockedTileSetId );

            m_Store.onclick_itemselector_Close();
            m_Store.Refresh();
            m_Store.m_view_ThemePopup.Refresh();
            m_Store.m_view_SetPopup.Refresh();
            MessageBoxManager.ShowToastMessageBox( TextConvertor.Load(1417) );
        }
        else
        {
            Debug.Log( "TileUnlockResponse " + (TileUnlockResponse.Result)packet.Data.ResultNumber );
        }
    }

    protected override int GetMaxCount() 
    {
        m_RecordCount = this.GetRecordCount();
        // Each row holds two sets, so odd counts round up. For example, 5 sets give Ceiling(2.5) =
        // 3 rows.
        return (int) Math.Ceiling( m_RecordCount / 2f );
    }

    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
        // A negative real index marks a wrapped cell with no data row behind it, so it is left
        // untouched.
        if( arg_Real <= -1 ) return;

        base.UpdateCell( arg_This, arg_Wrap, arg_Real );
            
        for( int index = 0; index < 2; index++ )
        {
            GameObject Cell = ObjectFinder.Seek( arg_This, "view_Tile", string.Format("view_Section_{0}",(index+1)) );
            // Row arg_Real shows records arg_Real*2 and arg_Real*2+1. For example, with 7 records,
            // row 3 shows record 6 and hides its second section because 7 is not less than 7.
            if( arg_Real*2 + index < m_RecordCount )
            {
                int RecordNumber = arg_Real*2 + index;
                Cell.SetActive( true );
                SQLiteQuery qr_TileSets = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TileSets",
                    string.Format( "uid={0}", m_List_Uid[RecordNumber].m_Int ), false, "*" );
                
                QueryBuilder.ConvinientBlock( qr_TileSets,
                    delegate()
                    {
                        int uid = qr_TileSets.GetInteger("uid");

                        Cell.GetComponent<tag_Item>().m_setid    = uid;
                        Cell.GetComponent<tag_Item>().m_Category = Category.TILE;

                        // A set counts as unlocked if its row's conditions pass or if it was
                        // unlocked earlier through a response_TileUnlockResponse.
                        bool unlocked = ConditionChecker.Check( qr_TileSets ) || 
                            InventoryManager.m_listUnlock_TileSet.Contains( uid );

                        Cell.GetComponent<view_Section>().SetId( Category.TILE, uid );
                        ObjectFinder.Seek(Cell, "lbl_SetName").GetComponent<UILabel>().effectStyle = UILabel.Effect.Shadow;

                        this.DisplaySlot( qr_TileSets, Cell, unlocked, m_List_Uid[RecordNumber].m_Bool );

                        // Every event marker is hidden first, so a cell reused from another set
                        // does not keep that set's marker.
                        Transform ev_Cell = Cell.transform.Find( "event" );
                        foreach( Transform child in ev_Cell )
                        {
                            child.gameObject.SetActive( false );
                        }

                        // The lower-cased state value must match a child name under "event".
                        // "none" leaves every marker hidden.
                        if( !qr_TileSets.GetString( "state" ).ToLower().Equals( "none" ) )
                            ev_Cell.Find( qr_TileSets.GetString( "state" ).ToLower() ).gameObject.SetActive( true );
                    }
                );
            }
            else
            {
                Cell.SetActive( false ); 
            }
        }
    }
    
    /// <summary>
    /// Needs m_SelectedCell set by Purchase. It hides the store, switches the menu bar to edit mode
    /// and then installs the tile from the store.
    /// </summary>
    public void onconfirm_Purchase()
    {
        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().Hide();
        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_MenuBar" ).GetComponent<rootview_MenuBar>().onclick_EditMode( true );
        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_MapEditor" ).GetComponent<rootview_MapEditor>().
            InstallObject( Category.TILE, m_SelectedCell.GetComponent<tag_Item>().m_uid, InstallType.FROM_STORE );
    }

    /// <summary>
    /// The list is cleared first, so repeated calls do not stack duplicates. Sets are read in sort
    /// order, and a set with zero store-enabled tiles is skipped. The bool is true when the set has
    /// exactly one such tile. The index of an entry in the list is the record number that
    /// UpdateCell uses.
    /// </summary>
    private int GetRecordCount()
    {
        m_List_Uid.Clear();
        SQLiteQuery qr_Sets = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TileSets",
                "is_enable_store = 'y' order by sort", false, "uid" );
        while( qr_Sets.Step() )
        {
            int uid = qr_Sets.GetInteger("uid");
            SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Tiles",
                string.Format( "setid={0} and is_enable_store = 'y'", uid ), false, "uid", "count(name) count" );
            qr_Tile.Step();
            int record_count = qr_Tile.GetInteger("count");
            qr_Tile.Release();
            if( record_count > 0 )
                m_List_Uid.Add( new IntBoolPair( uid, (record_count == 1) ) );
        }
        qr_Sets.Release();
        return m_List_Uid.Count;
    }

    /// <summary>
    /// A locked set shows the locker and the unlock button. An unlocked multi-tile set shows
    /// btn_Show, and an unlocked single-tile set shows btn_Purchase. The eco view follows only the
    /// single-tile flag.
    /// </summary>
    private void DisplaySlot( SQLiteQuery arg_Query, UnityEngine.GameObject arg_Cell, bool arg_Unlocked, bool arg_SingleItem )
    {
        ObjectFinder.Seek( arg_Cell, "[group_set]" ).SetActive( !arg_SingleItem );
        ObjectFinder.Seek( arg_Cell, "lbl_SetName" ).GetComponent<UILabel>().text = arg_Query.GetString("name");

        ObjectFinder.Seek( arg_Cell, "view_Locker" ).SetActive( !arg_Unlocked );
        ObjectFinder.Seek( arg_Cell, "frame_BG" ).GetComponent<UISprite>().spriteName = (arg_Unlocked) ? "rect_01_06" : "rect_01_07";
        ObjectFinder.Seek( arg_Cell, "frame_BG" ).GetComponent<UIButton>().normalSprite = (arg_Unlocked) ? "rect_01_06" : "rect_01_07";

        ObjectFinder.Seek( arg_Cell, "btn_Show" ).SetActive( arg_Unlocked && !arg_SingleItem );
        ObjectFinder.Seek( arg_Cell, "btn_Purchase" ).SetActive( arg_Unlocked && arg_SingleItem );
        ObjectFinder.Seek( arg_Cell, "btn_Unlock" ).SetActive( !arg_Unlocked );
        ObjectFinder.Seek( arg_Cell, "view_Eco" ).SetActive( arg_SingleItem );

        if( !arg_Unlocked )
        {
            // A "cash" unlock cost uses the star icon, and any other type uses the coin icon. The
            // "#,##0" format turns a cost of 12500 into "12,500".
            ObjectFinder.Seek( arg_Cell, "btn_Unlock" ).GetComponent<btn_TextIcon>().SetIcon( ((arg_Query.GetString("costtype_unlock").Equals("cash")) ? "icon_star" : "icon_coin") );
            ObjectFinder.Seek( arg_Cell, "btn_Unlock" ).GetComponent<btn_TextIcon>().SetText( arg_Query.GetInteger("cost_unlock").ToString("#,##0") );
            ObjectFinder.Seek( arg_Cell, "view_Locker", "lbl_Normal" ).GetComponent<UILabel>().text = ConditionChecker.GetDescription( arg_Query );
        }

        if( arg_SingleItem )
        {
            // The tile is looked up by set id, and only the first row is read. Its uid is written
            // into tag_Item, where Show and Purchase later read it.
            SQLiteQuery qr_tile = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Tiles",
                    string.Format( "setid={0}", arg_Query.GetInteger("uid") ), false, "*" );
            qr_tile.Step();

            string costType = qr_tile.GetString( "costtype" );
            int price = qr_tile.GetInteger( "cost" );
            arg_Cell.GetComponent<tag_Item>().m_uid = qr_tile.GetInteger( "uid" );

            ObjectFinder.Seek( arg_Cell, "btn_Purchase" ).GetComponent<btn_TextIcon>().SetIcon( ((costType.Equals("cash")) ? "icon_star" : "icon_coin") );
            ObjectFinder.Seek( arg_Cell, "btn_Purchase" ).GetComponent<btn_TextIcon>().SetText( price.ToString("#,##0") );
            qr_tile.Release();

            this.ShowEcoPoints( arg_Cell.GetComponent<tag_Item>().m_uid, ObjectFinder.Seek( arg_Cell, "view_Eco" ) );
        }
    }

    private void ShowEcoPoints( int arg_Uid, GameObject arg_Root )
    {
        SQLiteQuery qr_Table = LocalDBManager.GetQueryResult( 
            QueryBuilder.Style.SELECT, "Tiles", string.Format( "uid={0}", arg_Uid ), false, "*" );
        qr_Table.Step();

        int count_Eco = 0;
        // There are four eco slots. Slot object eco_N pairs with the columns eco_{N+1}_type and
        // eco_{N+1}_point. A slot is shown only if its Eco row exists with is_enable = 'y'.
        for( int index = 0; index < 4; index++ )
        {
            GameObject Eco_Root = ObjectFinder.Seek( arg_Root, string.Format("eco_{0}",index) );
            int eco_Uid = qr_Table.GetInteger( string.Format("eco_{0}_type",index+1) );
            SQLiteQuery qr_Eco = LocalDBManager.GetQueryResult( 
                QueryBuilder.Style.SELECT, "Eco", string.Format( "uid={0} and is_enable = 'y'", eco_Uid ), false, "name", "imgname" );

            if( qr_Eco.Step() )
            {
                ++count_Eco;
                Eco_Root.SetActive( true );

                this.m_ResourcePool.SetSprite( ObjectFinder.Seek( Eco_Root, "img_icon" ).GetComponent<UISprite>(), 
                    AssetResourcePool.AtlasType.ECO, eco_Uid, false );

                qr_Eco.Release();
            }
            else
            {
                Eco_Root.SetActive( false );
                qr_Eco.Release();
            }

            // The point label is written for all four slots, including slots that were just
            // hidden.
            UIHelper.SetLabelText( ObjectFinder.Seek( Eco_Root, "lbl_value"), qr_Table.GetInteger(string.Format("eco_{0}_point",index+1)).ToString() );
        }

        // The first count_Eco children are spaced 60 apart and centered on zero. With 4 slots they
        // sit at -90, -30, 30 and 90. With 2 slots, ori is -30, so they sit at -30 and 30.
        float ori = -90 + ( 30 * (4-count_Eco) );
        for( int index = 0; index < count_Eco; index++ )
        {
            arg_Root.transform.GetChild(index).localPosition = new Vector2( ori + (60 * index), 0 );
        }

        qr_Table.Release();
    }

    /// <summary>
    /// Holds the store-visible tile set uids, each paired with a flag that is true when the set
    /// holds exactly one store-enabled tile.
    /// </summary>
    private List<IntBoolPair> m_List_Uid;
    /// <summary>
    /// The cell whose purchase passed the currency check, read by onconfirm_Purchase.
    /// </summary>
    private GameObject m_SelectedCell;
    /// <summary>
    /// A cached copy of m_List_Uid.Count from the last GetMaxCount call. UpdateCell uses it to hide
    /// sections that have no record.
    /// </summary>
    private int m_RecordCount;
}
