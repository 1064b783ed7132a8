/*
 * Keeps the shared tile inventory list in step with tile gains and losses. Adding merges into an
 * existing entry with the same UID or appends a new one. Removing subtracts and drops the entry
 * once its count falls to zero or below. Slot lookup reads the key stored on the entry.
 */
using UnityEngine;

public class itemcalculator_Tile : ItemCalculator
{
    public override void AddItem( int arg_UID, int arg_Count, params object[] arg_Params )
    {
        DebugHelper.Log( "Add tile : uid ==> {0} count : {1}", arg_UID, arg_Count );
        TileInfo i_TI = InventoryManager.m_list_TileInfo.Find( ( TileInfo r ) => { return r.m_UID == arg_UID; } );
        if( i_TI != null )
        {
            i_TI.m_Count += arg_Count;
        }
        else
        {
            TileInfo i_Tile = new TileInfo();
            i_Tile.m_UID = arg_UID;
            i_Tile.m_Count = arg_Count;
            // Only a new entry reads arg_Params[0], which must be a boxed int, as its storage slot
            // key; merging into an existing entry keeps its old key.
            i_Tile.m_StorageSlotKey = (int)arg_Params[0];
            InventoryManager.m_list_TileInfo.Add( i_Tile );
        }
    }

    public override void RemoveItem( int arg_UID, int arg_Count, params object[] arg_Params )
    {
        int i_SetID = dbwrapper_TileSet.GetSetID( arg_UID );               
        TileInfo i_TI = InventoryManager.m_list_TileInfo.Find( (TileInfo r) => { return r.m_UID == arg_UID; } );

        DebugHelper.Log("Remove {0},{1}",arg_UID,i_SetID );

        if( i_TI != null )
        {
            Debug.Log( i_TI.m_Count );
            i_TI.m_Count -= arg_Count;
            // Removing 3 from a count of 2 leaves -1, so the entry is dropped from the list rather
            // than kept with a negative count.
            if( i_TI.m_Count <= 0 )
            {
                InventoryManager.m_list_TileInfo.Remove( i_TI );
            }
        }
        else
        {
            LogMessage.Print("No item to remove");
        }
    }

    public override int GetSlotKey( int arg_UID )
    {
        TileInfo i_TI = InventoryManager.m_list_TileInfo.Find( ( TileInfo x ) => { return x.m_UID == arg_UID; } );
        if( i_TI == null )
        {
            // -1 tells the caller that no tile with this UID is held.
            return -1;
        }

        return i_TI.m_StorageSlotKey;
    }
}
