/*
 * Reads tile and tile-set data from the local database: Tiles rows by uid or by setid, and
 * TileSets rows by set uid for names, animation and unlock conditions. The scalar getters open a
 * query, read one column and release it. Methods that return an SQLiteQuery hand it over
 * unstepped, so the caller must Step it and Release it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;


////////////////////////////////////////////////////////////////////////////
////
//// FOM_UNITY_NEW
////
/////////////////////////////////////////////////////////////////////////

//////////////////////////////////////////////////////////////////////////
// //  
// ObjectSets
// //
/////////////////////////////////////////////////////////////////////////
public class dbwrapper_TileSet  
{

    public static string[] GetConditionString(int arg_UID)
    {
        string[] Condition = null;
        // Reads TileSets by uid and passes the query to QueryBuilder.ConvinientBlock. Condition
        // stays null unless the delegate runs.
        SQLiteQuery qr_DecoSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_UID), false, "condition1", "condition2", "condition3");        
        
        QueryBuilder.ConvinientBlock(qr_DecoSet, delegate ()
        {
            Condition = ConditionChecker.GetConditionStrings(qr_DecoSet);
        });

        return Condition; 
    }

    public static SQLiteQuery GetSingleRecord(int arg_UID, params string[] arg_Fields)
    {
        SQLiteQuery qr_TileSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false, arg_Fields);
        return qr_TileSet;
    }    
    
    public static int GetSetID(int arg_UID)
    {
        // SetID stays 0 unless the ConvinientBlock delegate reads the row.
        int SetID = 0;
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false, "setid");
        QueryBuilder.ConvinientBlock(qr, delegate() {
            SetID = qr.GetInteger("setid");
        });
        return SetID;
    }    
    
    public static int GetPrice(int arg_Uid)
    {
        // As with GetSetID, Price stays 0 unless the delegate reads the cost column.
        int Price = 0;
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_Uid), false, "cost");
        QueryBuilder.ConvinientBlock(qr, delegate ()
        {
            Price = qr.GetInteger("cost");
        });
        return Price;
    }    

    public static SQLiteQuery GetInfo(int arg_UID, params string[] arg_Fields)
    {
        SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false, arg_Fields);
        return qr_Tile;
    }    
    
    public static int GetCount_SameSetID(int arg_SetID, List<int> arg_list_UID = null)
    {
        int count = 0;
        // Counts Tiles rows with the setid and logs each uid. When a list is given, each uid is
        // appended to it without clearing it.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", arg_SetID), false, "uid", "name");
        while(qr.Step())
        {
            if (arg_list_UID != null)
                arg_list_UID.Add(qr.GetInteger("uid"));
            count++;

            DebugHelper.Log("Tile uid ======> {0}", qr.GetInteger("uid"));
        }
        qr.Release();
        return count;
    }    
    
    public static string[] GetHouseSetConditionString(int arg_SetID)
    {
        string[] result = null;
        // Matches TileSets where uid equals the given set id (the same table as
        // GetConditionString), converts the first row's conditions, and returns null when there is
        // no row.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_SetID), false, "condition1", "condition2", "condition3");            
        if (qr.Step())
        {
            result = ConditionChecker.GetConditionStrings(qr);                
        }
        
        qr.Release();        
        return result;            
    }    
    //////////////////////////////////////////////////////////////////////////
    // //        
    /// 각 세트에 관한 정보 쿼리 리턴
    // //
    ////////////////////////////////////////////////////////////////////////    
    public static SQLiteQuery GetTileSetInfo(int arg_SetID)
    {
        // Returns uid, ani and name of one set, unstepped.
        SQLiteQuery qr_TileSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_SetID), false, "uid", "ani", "name");
        return qr_TileSet;
    }

    public static SQLiteQuery GetTilesInfo(int arg_SetID, params string[] arg_Field)
    {
       // Covers every tile in the set; the caller loops Step over the rows.
       SQLiteQuery qr_Tiles = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", arg_SetID), false, arg_Field);
       return qr_Tiles;
    }
        
    
    public static string GetTileSetName(int arg_UID)
    {
        string name = null;
        SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_UID), false, "name");
        // Unlike GetSetID and the getters above, this reads after Step without checking whether a
        // row was found.
        qr_Tile.Step();
        name = qr_Tile.GetString("name");
        qr_Tile.Release();

        return name;
    }

    public static string GetTileName(int arg_UID)
    {
        string name = null;
        SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false, "name");
        qr_Tile.Step();
        name = qr_Tile.GetString("name");
        qr_Tile.Release();

        return name;
    }

    public static int GetTileSetID(int arg_UID)
    {
        int setid = -1;
        SQLiteQuery qr_Tile = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false, "setid");
        qr_Tile.Step();
        setid = qr_Tile.GetInteger("setid");
        qr_Tile.Release();

        return setid;
    }
}
