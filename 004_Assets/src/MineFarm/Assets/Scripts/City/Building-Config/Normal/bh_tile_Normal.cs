/*
 * Handles clicks on a placeable map tile. In edit mode a click shows the placement handler and
 * region checker. Confirming writes the tile's UID into the map, trades inventory with the
 * replaced tile and destroys the tile object. Cancelling in edit mode reopens the editor.
 */
using UnityEngine;


public  class bh_tile_Normal : bh_Building
{
    public bh_tile_Normal(GameObject arg_Root) : base(arg_Root)
    {
    }

    // responsive system

    /// on click event on main collider of object   
    public override void onclick_MainCollider()
    {
        base.onclick_MainCollider();       

        if (SystemStatus.IsEditMode())
        {
            m_go_Root.GetComponent<Building>().ShowHandler(true);
            m_go_Root.GetComponent<Building>().ShowRegionChecker(true);
            m_go_Root.GetComponent<Building>().prop_MapIndex = m_go_Root.GetComponent<Building>().GetMapIndex();

            // A high sorting order draws the tile's animation above neighbouring objects while it
            // is being placed.
            ObjectFinder.Seek(m_go_Root, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;
        }
    }

    /// on click event on OK handler 
    public override void onclick_handler_OK(bool buildnow = false)
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("7_FXS_hit");

        base.onclick_handler_OK();

        Tile tile = m_go_Root.GetComponent<Tile>();

        int tileUID = tile.prop_UID;
        int Index = GetTileIndex();

        // The old UID must be read before SetTileUID overwrites it, so the replaced tile can go
        // back to inventory.
        int oldUID = GameObject.Find("Map").GetComponent<Map>().GetTileUID(Index);

        DebugHelper.Log("UID =======================> {0}", tileUID);
        
        GameObject.Find("Map").GetComponent<Map>().SetTileUID(Index, tileUID, m_go_Root.GetComponent<Building>().prop_Flipped, true);
        
        if (SystemStatus.IsEditMode())
        {
            // Only edit mode takes the placed tile from inventory. Both branches return the
            // replaced one.
            InventoryManager.RemoveItem(ItemCategory.TILE, tileUID, 1);
            InventoryManager.AddItem(ItemCategory.TILE, oldUID, 1);
        }
        else
        {
            InventoryManager.AddItem(ItemCategory.TILE, oldUID, 1);
        }
        // The root is destroyed only after its Tile and Building data have been read.
        Object.DestroyImmediate(m_go_Root);

        if(SystemStatus.IsEditMode())
        {
            MapManager.m_Editor.Show(true);
        }

    }

    /// on click event on Cancel handler 
    public override void onclick_handler_Cancel()
    {
        if (SystemStatus.IsEditMode())
        {
            MapManager.m_Editor.Show(true);
            Destory();
        }
    }
}
