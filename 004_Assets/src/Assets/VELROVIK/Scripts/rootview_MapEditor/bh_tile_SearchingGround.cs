/*
 * Handles the OK, Cancel, Inventory and Sell actions for a tile object being placed or edited in
 * the map editor. Each action builds a request packet and sends it through the shared network
 * manager along with the matching response handler in this class. Before every send the main
 * collider UI object is switched on, and every response handler switches it off before anything
 * else. On ResultNumber 0, a handler stores the server's transaction serial and then updates
 * inventory, eco points, currency and map cells. After a successful shop or inventory placement
 * the object is moved to a neighbouring cell so another tile can be placed, while the other
 * successful actions destroy it.
 */
using VELROVIK;
using VELROVIK.ShareDataFormat;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class bh_tile_SearchingGround : bh_Building
{
    /// <summary>
    /// The root GameObject passed to the base is expected to carry the Tile and Building components
    /// that every handler here reads.
    /// </summary>
    public bh_tile_SearchingGround(GameObject arg_Root) : base(arg_Root) { }

    public override void onclick_handler_OK(bool buildnow = false)
    {
        // The tile's region checker decides whether OK does anything. When it reports that
        // building is not possible now, the method returns before any sound, currency check or
        // request.
        bool canBuild = m_go_Root.GetComponent<Tile>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow();
        if (!canBuild)
            return;

        GameObject go_UI = GameObject.Find("UI");
        rootview_MapEditor tileEditor = go_UI.Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>();

        // The editor's install caller picks the branch. NONE, FROM_STORE and FROM_LIST_STORE are
        // all treated as a purchase, and FROM_INVENTORY means placing or moving an owned tile. Any
        // other value matches neither branch, so OK does nothing.
        InstallType installType = tileEditor.prop_CallerForInstalling;
        if (installType == InstallType.NONE || installType == InstallType.FROM_STORE || installType == InstallType.FROM_LIST_STORE)
        {
            // Reads this tile's price from the tile set table. Step moves to the first result row,
            // and the columns are only read after that.
            SQLiteQuery q = dbwrapper_TileSet.GetSingleRecord(m_go_Root.GetComponent<Tile>().prop_UID, "costtype", "cost");
            q.Step();

            // Only the exact string "coin" gives COIN. For example, "cash" or any other text is
            // read as CASH.
            CostType costType = q.GetString("costtype").Equals("coin") ? CostType.COIN : CostType.CASH;
            int cost = q.GetInteger("cost");
            // If the player cannot afford the tile, the method returns here, so no purchase sound
            // is played and no request is sent.
            bool isUserInfoCurrencyEnough = UserInfoManager.CheckCurrencyEnough(costType, cost);
            if (!isUserInfoCurrencyEnough)
                return;

            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("6_FXS_ui_buy");
            VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest Request;
            Map map = GameObject.Find("Map").GetComponent<Map>();
            Tile tile = m_go_Root.GetComponent<Tile>();
            Request = new VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest();
            // Every request carries the current transaction serial, and each successful response
            // overwrites it with the serial the server returns.
            Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            Request.AcquireTileItem = new VELROVIK.ShareDataFormat.UserItem();
            // AcquireTileItem describes the tile that already occupies the cell under the object,
            // found through GetMapIndex. On success, a nonzero id for this tile is added back to
            // the inventory.
            Request.AcquireTileItem.Id = map.GetTileUID(tile.GetMapIndex());
            Request.AcquireTileItem.Count = 1;
            TileInfo _tileInfo = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);
            // The slot key is -1 when the inventory has no entry for that tile UID. Otherwise it
            // is the slot key of the existing entry.
            if (_tileInfo == null)
                Request.AcquireTileItem.StorageSlotKey = -1;
            else
                Request.AcquireTileItem.StorageSlotKey = _tileInfo.m_StorageSlotKey;
            Request.IsReverse = m_go_Root.GetComponent<Building>().prop_Flipped;

            // The client's current cash and coin balances are sent along with the purchase.
            Request.CurrentCash = UserInfoManager.prop_Cash;
            Request.CurrentCoin = UserInfoManager.prop_Coin;
            Request.TileId = m_go_Root.GetComponent<Tile>().prop_UID;
            // MapIndex is taken from GetTileIndex, and that index is also used below to look up
            // the cell's flip state.
            Request.MapIndex = m_go_Root.GetComponent<Tile>().GetTileIndex();
            // If the cell already holds the same tile with the same flip, buying would change
            // nothing. No request is sent, and the object just moves one step along nextDirection.
            if (Request.AcquireTileItem.Id == Request.TileId && Request.IsReverse == map.GetTileFlipped(Request.MapIndex))
            {
                m_go_Root.transform.position = GetProperNewTilePosition(tile.nextDirection);
                return;
            }
            else
            {
                // The main collider is switched on before sending, and the response handler
                // switches it back off when the reply arrives.
                go_UI.Seek("rootview_MainCollider").SetActive(true);
                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromShopRequest, VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse>(Request, response_TileBuildOnMapFromShopResponse);
            }
        }
        else if (installType == InstallType.FROM_INVENTORY)
        {
            // The hit sound plays as soon as the inventory branch starts, even on the paths below
            // that end without sending anything.
            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");
            rootview_MapEditor _tileEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            Map map = GameObject.Find("Map").GetComponent<Map>();
            Tile tile = m_go_Root.GetComponent<Tile>();
            // A tile not yet on the map (prop_MapIndex -1), or one whose UID differs from the
            // editor's selected tile UID, is placed from the inventory. Otherwise the object is
            // the selected tile already on the map and is either restored or moved.
            if (tile.prop_MapIndex == -1 || tile.prop_UID != _tileEditor.prop_SelectedTileUid)
            {
                VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest Request;
                Request = new VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest();
                Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                Request.AcquireTileItem = new VELROVIK.ShareDataFormat.UserItem();
                Request.AcquireTileItem.Id = map.GetTileUID(tile.GetMapIndex());
                Request.AcquireTileItem.Count = 1;
                DebugHelper.Log("[Switch] {0}", map.GetTileUID(tile.GetMapIndex()));
                TileInfo _tileInfo = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);
                if (_tileInfo == null)
                    Request.AcquireTileItem.StorageSlotKey = -1;
                else
                    Request.AcquireTileItem.StorageSlotKey = _tileInfo.m_StorageSlotKey;
                // UseTileItem is the inventory tile being put down. Its slot key is read straight
                // from the Find result, so this path expects an inventory entry for prop_UID to
                // exist.
                Request.UseTileItem = new VELROVIK.ShareDataFormat.UserItem();
                Request.UseTileItem.Id = m_go_Root.GetComponent<Tile>().prop_UID;
                Request.UseTileItem.Count = 1;
                Request.UseTileItem.StorageSlotKey = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == m_go_Root.GetComponent<Tile>().prop_UID).m_StorageSlotKey;
                Request.IsReverse = m_go_Root.GetComponent<Building>().prop_Flipped;
                Request.MapIndex = m_go_Root.GetComponent<Tile>().GetTileIndex();
                // Placing a tile onto a cell that already holds the same tile id changes nothing,
                // so no request is sent.
                if (Request.AcquireTileItem.Id == Request.UseTileItem.Id)
                    return;
                else
                {

                    go_UI.Seek("rootview_MainCollider").SetActive(true);
                    Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileBuildOnMapFromInventoryRequest, VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse>(Request, response_TileBuildOnMapFromInventoryResponse);
                }
            }
            else
            {
                // If the tile is back on its original cell with its original flip, the map entry
                // is written back locally, the object is destroyed and the editor deselects, all
                // without contacting the server.
                if (tile.prop_MapIndex == tile.GetMapIndex() && tile.prop_Flipped == tile.prop_FlippedBeforeChanged)
                {
                    map.SetTileUID(tile.prop_MapIndex, tile.prop_UID, tile.prop_Flipped);
                    Destory();
                    _tileEditor.SelectObject(false);
                }
                else
                {
                    VELROVIK.ClientServerPacket.ToServer.TileMoveOnMapRequest Request;
                    Request = new VELROVIK.ClientServerPacket.ToServer.TileMoveOnMapRequest();
                    Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                    Request.AcquireTileItem = new VELROVIK.ShareDataFormat.UserItem();
                    // On the same cell the move is only a flip change, so id 0 marks that no tile
                    // is displaced. On a different cell, the tile currently at the destination is
                    // the one displaced.
                    if (tile.prop_MapIndex == tile.GetMapIndex())
                        Request.AcquireTileItem.Id = 0;
                    else
                        Request.AcquireTileItem.Id = map.GetTileUID(tile.GetMapIndex());
                    // Count and slot key are only filled in when a tile is actually displaced, and
                    // with id 0 they keep their default values.
                    if (Request.AcquireTileItem.Id > 0)
                    {
                        Request.AcquireTileItem.Count = 1;
                        TileInfo _tileInfo = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id);
                        if (_tileInfo == null)
                            Request.AcquireTileItem.StorageSlotKey = -1;
                        else
                            Request.AcquireTileItem.StorageSlotKey = _tileInfo.m_StorageSlotKey;
                    }
                    // The server receives both ends of the move: the destination from GetMapIndex
                    // and the source from prop_MapIndex.
                    Request.DestMapIndex = tile.GetMapIndex();
                    Request.SourceCurrentTileId = tile.prop_UID;
                    Request.IsReverse = tile.prop_Flipped;
                    Debug.Log(Request.IsReverse);
                    Request.SourceMapIndex = tile.prop_MapIndex;
                    // If the destination already holds a tile with the same id as the moving tile,
                    // nothing is sent. An id of 0 only stops the request when the source tile id
                    // is also 0.
                    if (Request.AcquireTileItem.Id == Request.SourceCurrentTileId)
                        return;
                    else
                    {
                        go_UI.Seek("rootview_MainCollider").SetActive(true);
                        Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileMoveOnMapRequest, VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse>(Request, response_TileMoveOnMapResponse);
                    }
                }
            }
        }
    }

    public override void onclick_handler_Cancel()
    {
        // Cancel restores the editor's selected object when the tile came from the inventory, and
        // otherwise just clears the selection. In both cases this object is destroyed afterwards.
        rootview_MapEditor tileEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
        InstallType installType = tileEditor.prop_CallerForInstalling;
        if (installType == InstallType.FROM_INVENTORY)
            tileEditor.RestoreSelectedObject();
        else
            tileEditor.SelectObject(false);

        Destory();
    }

    public override void onclick_handler_Inventory()
    {
        // Asks the server to return the tile at prop_MapIndex to the inventory. The count is
        // always 1, and the slot key is -1 unless an inventory entry for this UID already exists.
        VELROVIK.ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest Request;
        Tile tile = m_go_Root.GetComponent<Tile>();
        Request = new VELROVIK.ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest();
        Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Request.AcquireTileItem = new VELROVIK.ShareDataFormat.UserItem();
        Request.AcquireTileItem.Id = tile.prop_UID;
        Request.AcquireTileItem.Count = 1;
        if (InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id) == null)
        {
            Request.AcquireTileItem.StorageSlotKey = -1;
            Request.AcquireTileItem.Count = 1;
        }
        else
        {
            Request.AcquireTileItem.StorageSlotKey = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == Request.AcquireTileItem.Id).m_StorageSlotKey;
            Request.AcquireTileItem.Count = 1;
        }
        Request.MapIndex = tile.prop_MapIndex;
        // Every response ends this operation by switching the collider off, including on failure.
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
        Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileInsertToInventoryFromMapRequest, VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse>(Request, response_TileInsertToInventoryFromMapResponse);
    }

    public override void onclick_handler_Sell()
    {
        // Base sell behaviour runs first. The actual sale only happens later, when the first
        // callback passed to the confirm box is invoked.
        base.onclick_handler_Sell();
        List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
        // Because this callback builds the request only when it runs, the cash, coin, map index
        // and UID it sends are the values at confirmation time, not those from when the box
        // opened.
        list.Add(delegate ()
            {
                VELROVIK.ClientServerPacket.ToServer.TileSellFromMapRequest Request;
                Request = new VELROVIK.ClientServerPacket.ToServer.TileSellFromMapRequest();
                Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                Request.CurrentCash = UserInfoManager.prop_Cash;
                Request.CurrentCoin = UserInfoManager.prop_Coin;
                Request.MapIndex = m_go_Root.GetComponent<Tile>().prop_MapIndex;
                Request.SellTileId = m_go_Root.GetComponent<Tile>().prop_UID;
                ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);
                Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TileSellFromMapRequest, VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse>(Request, response_TileSellFromMapResponse);
                Debug.Log("* TileSellFromMapRequest sent *");
            });
        list.Add(delegate ()
            {
            });

        // The tile UID is formatted straight into the filter. For example, UID 15 gives the filter
        // "uid=15", and only the sell cost type and sell cost columns are selected.
        SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", m_go_Root.GetComponent<Tile>().prop_UID), false, "costtype_sell", "cost_sell");
        q.Step();
        // This lookup works the other way round from the purchase lookup: only "cash" gives CASH,
        // and any other text is read as COIN.
        CostType costType = q.GetString("costtype_sell").Equals("cash") ? CostType.CASH : CostType.COIN;
        int cost = q.GetInteger("cost_sell");
        // The query is released once both values have been read, before the confirm box is shown.
        q.Release();

        // The confirm box shows the sell price with its currency and holds the callback list built
        // above.
        MessageBoxManager.ShowResourceConfirmBox(costType, TextConvertor.Load(1710), cost, list);
    }

    //구매후 배치
    public void response_TileBuildOnMapFromShopResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse> packet)
    {
        // On success this handler applies the purchase in order. It updates currency, writes the
        // bought tile into the map, returns any displaced tile to the inventory, and adjusts eco
        // points. It then installs the tile in the editor and moves the object on for another
        // purchase. On failure it only logs, so the object stays where it is.
        Debug.Log("* TileBuildOnMapFromShopResponse : " + (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse.Result)packet.Data.ResultNumber);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Only the currency named in ChangedCurrency is overwritten, using the server's new
            // balance, and Refresh then updates the user info display.
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            UserInfoManager.Refresh();

            Map map = GameObject.Find("Map").GetComponent<Map>();
            Tile tile = m_go_Root.GetComponent<Tile>();

            int uid = tile.prop_UID;
            int index = GetTileIndex();
            int _acquireTileItemUID = map.GetTileUID(index);
            // The map cell at GetTileIndex takes the bought tile's UID and the Building's current
            // flip.
            map.SetTileUID(index, uid, m_go_Root.GetComponent<Building>().prop_Flipped);
            // An id of 0 means the cell was empty or nothing was displaced. A nonzero id is added
            // to the inventory with count 1 and the server's slot key, and its eco points are
            // removed.
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }

            // The purchase effect is played 20 units above the object's position.
            VFXManager.PlayFXWorld(VFXType.BUILDING_PURCHASE, m_go_Root.transform.position + Vector3.up * 20);
            // Eco points are added for the server-reported TileId, and the map then rechecks house
            // eco points with the updated tile set.
            EcoPointManager.Add(BuildingType.TILE, packet.Data.TileId);
            GameObject.Find("Tools").Seek("Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");
            map.CheckHousesEcoPoint();

            MapManager.ToggleTileCollider(true);
            rootview_MapEditor tileEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            tileEditor.InstallTile(packet.Data.TileId, packet.Data.MapIndex);

            // The object moves one cell along nextDirection so the player can keep buying without
            // reselecting.
            m_go_Root.transform.position = GetProperNewTilePosition(tile.nextDirection);

            // The base OK handler is called last, after the map, inventory and editor are already
            // updated.
            base.onclick_handler_OK();
            return;
        }
        else
            Debug.Log("TileBuildOnMapFromShopResponse " + (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromShopResponse.Result)packet.Data.ResultNumber);
    }

    //인벤에서 가져와 배치
    public void response_TileBuildOnMapFromInventoryResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse> packet)
    {
        Debug.Log("* TileBuildOnMapFromInventoryResponse : " + (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse.Result)packet.Data.ResultNumber);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
        if (packet.Data.ResultNumber == 0)
        {
            Map map = GameObject.Find("Map").GetComponent<Map>();
            Tile tile = m_go_Root.GetComponent<Tile>();
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            DebugHelper.Log("[CHANGE] {0},{1}", packet.Data.MapIndex, packet.Data.UsedTileItem.Id);
            // The used tile is removed from the inventory with the count the server reports, and
            // the map cell then takes that tile with the current flip.
            InventoryManager.RemoveItem(ItemCategory.TILE, packet.Data.UsedTileItem.Id, packet.Data.UsedTileItem.Count);
            map.SetTileUID(packet.Data.MapIndex, packet.Data.UsedTileItem.Id, m_go_Root.GetComponent<Building>().prop_Flipped);
            // A displaced tile comes back into the inventory and loses its eco points, just as in
            // the shop response.
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }
            EcoPointManager.Add(BuildingType.TILE, packet.Data.UsedTileItem.Id);
            GameObject.Find("Tools").Seek("Rootview_Methods").GetComponent<rootview_Methods>().IsNew("ecoP_");
            map.CheckHousesEcoPoint();

            MapManager.ToggleTileCollider(true);

            rootview_MapEditor tileEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            tileEditor.InstallTile(packet.Data.UsedTileItem.Id, packet.Data.MapIndex);
            tileEditor.RefreshTile();

            // The object stays active for further placement only while the inventory still lists
            // this tile with a count above 0. For example, an entry left at count 2 moves the
            // object one cell along nextDirection, while an entry at 0 or no entry destroys it and
            // clears the selection.
            TileInfo info = InventoryManager.m_list_TileInfo.Find(x => x.m_UID == packet.Data.UsedTileItem.Id);
            if (info != null && info.m_Count > 0)
                m_go_Root.transform.position = GetProperNewTilePosition(tile.nextDirection);
            else
            {
                Destory();
                tileEditor.SelectObject(false);
            }
        }
        else
        {
            Debug.Log("TileBuildOnMapFromInventoryResponse " + (VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse.Result)packet.Data.ResultNumber);
            return;
        }
    }

    //맵안의 아이템을 옮김
    public void response_TileMoveOnMapResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse> packet)
    {
        // On success, the move applies the server's echoed DestMapIndex, TileId and IsReverse
        // rather than local values, then destroys the object and ends the selection. On failure it
        // only logs.
        Debug.Log("* TileBuildOnMapFromInventoryResponse : " + (VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse.Result)packet.Data.ResultNumber);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
        if (packet.Data.ResultNumber == 0)
        {
            Map map = GameObject.Find("Map").GetComponent<Map>();
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // If the destination cell held another tile, that tile goes to the inventory and its
            // eco points are removed.
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
                EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedAcquiredTileItem.Id);
            }
            map.SetTileUID(packet.Data.DestMapIndex, packet.Data.TileId, packet.Data.IsReverse);
            Destory();
            MapManager.ToggleTileCollider(true);

            rootview_MapEditor tileEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            tileEditor.RefreshTile();
            tileEditor.SelectObject(false);
        }
        else
        {
            Debug.Log("TileMoveOnMapResponse " + (VELROVIK.ClientServerPacket.ToClient.TileMoveOnMapResponse.Result)packet.Data.ResultNumber);
            return;
        }
    }
    public void response_TileInsertToInventoryFromMapResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse> packet)
    {
        // On success the returned tile is added to the inventory with count 1 and the server's
        // slot key, its eco points are removed, and houses are rechecked. The editor is then
        // refreshed, the selection cleared, and the object destroyed.
        DebugHelper.Log("[ResponseResult] : {0} / {1}", "TileInsertToInventoryFromMapRequest", packet.Data.ResultNumber);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedTileItem.Id, 1, packet.Data.ChangedTileItem.StorageSlotKey);
            EcoPointManager.Remove(BuildingType.TILE, packet.Data.ChangedTileItem.Id);

            GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();

            rootview_MapEditor tileEditor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
            tileEditor.RefreshTile();
            tileEditor.SelectObject(false);

            Destory();
        }
        else
        {
            Debug.Log("TileInsertToInventoryFromMapResponse " + (VELROVIK.ClientServerPacket.ToClient.TileInsertToInventoryFromMapResponse.Result)packet.Data.ResultNumber);
            return;
        }
    }
    public void response_TileSellFromMapResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse> packet)
    {
        // On success the changed currency is applied and the sold tile's eco points are removed.
        // The houses are then rechecked before the object is destroyed and the editor clears both
        // the tile and the object selection. User info is refreshed last.
        Debug.Log("* TileSellFromMapResponse : " + (VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse.Result)packet.Data.ResultNumber);
        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH)
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            if (packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            EcoPointManager.Remove(BuildingType.TILE, packet.Data.SellTileId);
            GameObject.Find("Map").GetComponent<Map>().CheckHousesEcoPoint();
            Destory();

            rootview_MapEditor tileEditor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
            tileEditor.DeselectTile();
            tileEditor.SelectObject(false);
            UserInfoManager.Refresh();

            return;
        }
        else
        {
            Debug.Log("TileSellFromMapResponse " + (VELROVIK.ClientServerPacket.ToClient.TileSellFromMapResponse.Result)packet.Data.ResultNumber);
            return;
        }
    }

    /// <summary>
    /// Returns the point one cell away from this tile's map position. Index 0 to 3 selects offset
    /// (38,19), (-38,19), (-38,-19) or (38,-19), and the result is then shifted down by 19. For
    /// example, a tile at (100,200) with index 1 gives (62,219) and then (62,200). An index outside
    /// 0 to 3 throws IndexOutOfRangeException.
    /// </summary>
    private Vector3 GetProperNewTilePosition(int index = 0)
    {
        Map map = GameObject.Find("Map").GetComponent<Map>();
        int uid = m_go_Root.GetComponent<Tile>().prop_UID;
        int tileIndex = GetTileIndex();
        Vector2 v2_TilePosition = map.GetTilePositionByIndex(tileIndex) + new Vector2(38f, 19f);
        Vector2[] dirArr = new Vector2[] { new Vector2(38f, 19f), new Vector2(-38, 19), new Vector2(-38, -19), new Vector2(38, -19) };
        v2_TilePosition = map.GetTilePositionByIndex(tileIndex) + dirArr[index];
        // The Vector2 result becomes a Vector3 with z set to 0 when it is returned.
        return v2_TilePosition + new Vector2(0, -19);
    }
}
