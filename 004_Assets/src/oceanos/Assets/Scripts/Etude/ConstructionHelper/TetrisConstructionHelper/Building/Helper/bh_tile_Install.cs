/*
 * Confirms or cancels placing the tile held in m_go_Root. OK swaps that tile into the map and
 * returns the replaced tile to the inventory, while Cancel returns the held tile itself. Both then
 * set tile colliders according to edit mode.
 */
using UnityEngine;

public class bh_tile_Install : bh_Building {

    public bh_tile_Install(GameObject arg_Root) : base(arg_Root) {

    }

    public override void onclick_handler_OK(bool buildnow = false) {
        // Always passes false, whatever buildnow holds.
        base.onclick_handler_OK(false);

        Tile Tile = m_go_Root.GetComponent<Tile>();
        int TilePropsUID = Tile.prop_UID;

        int TileIndex = GetTileIndex();
        int OldTilePropsUID = GameObject.Find("Map").GetComponent<Map>().GetTileUID(TileIndex);

        GameObject.Find("Map").GetComponent<Map>().SetTileUID(TileIndex, TilePropsUID, false, true);
        // The replaced tile's props uid goes back into the inventory as one item.
        InventoryManager.AddItem(ItemCategory.TILE, OldTilePropsUID, 1);

        if (SystemStatus.IsEditMode()) {
            MapManager.ToggleTileCollider(true);
        }
        else {
            MapManager.ToggleTileCollider(false);
        }

        GameObject.DestroyImmediate(m_go_Root);
    }

    public override void onclick_handler_Cancel() {
        InventoryManager.AddItem(ItemCategory.TILE, m_go_Root.GetComponent<Tile>().prop_UID, 1);

        if (SystemStatus.IsEditMode()) {
            MapManager.ToggleTileCollider(true);
        }
        else {
            MapManager.ToggleTileCollider(false);
        }

        Destory();
    }
}
