///////////////////////////////////////////////////////////////////////////
////
////FOM_UNITY
////
//////////////////////////////////////////////////////////////////////////
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////
// //  
// Houses_
// //
/////////////////////////////////////////////////////////////////////////
public class dbwrapper_House  
{
    /// <summary>
    /// Reads the setid column of the Houses row with this uid; 0 is returned when no row matches.
    /// </summary>
    public static int GetSetID(int arg_UID)
    {
        int nRetVal = 0;        
        SQLiteQuery  qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_UID), false, "setid");
        if (qr_House.Step())
        {
            nRetVal = qr_House.GetInteger("setid");
        }
        // Release runs on both the found and the not-found paths, so the query is freed before the
        // method returns.
        qr_House.Release();
        return nRetVal;
    }    

    /// <summary>
    /// Steps through every Houses row in the set and counts them; when a list is passed, each row's
    /// uid is appended after whatever the list already holds, so one call gives both the count and
    /// the member uids.
    /// </summary>
    public static int GetCount_SameSetID(int arg_SetID, List<int> arg_list_UID = null)
    {
        int count = 0;
        SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("setid={0}", arg_SetID), false, "uid", "name");
        while (qr_House.Step())
        {
            if (arg_list_UID != null)
            {
                arg_list_UID.Add(qr_House.GetInteger("uid"));
            }
            count++;
        }
        qr_House.Release();
        return count;
    }    
    
    /// <summary>
    /// Returns the query unstepped and unreleased; the caller must call Step to reach the row, read
    /// the requested fields, and then call Release, as the other methods here do.
    /// </summary>
    public static SQLiteQuery GetQR_HouseInfo(int arg_UID, params string[] arg_Fields)
    {
        SQLiteQuery qr_Data = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_UID), false, arg_Fields);
        return qr_Data;
    }    

    /// <summary>
    /// Only the first row of the set is used for condition1 to condition3; the result stays null
    /// when the set has no rows.
    /// </summary>
    public static string[] GetHouseSetConditionString(int arg_SetID)
    {
        string[] result = null;
        SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("setid={0}", arg_SetID), false, "condition1", "condition2", "condition3");            
        if (qr_House.Step())
        {
            // The query is passed while positioned on that first row, so the three condition
            // columns are read from it.
            result = ConditionChecker.GetConditionStrings(qr_House);                
        }
        
        qr_House.Release();        
        return result;
    }

    //////////////////////////////////////////////////////////////////////////
    // //        
    /// 건물 단위 코스트 리턴 함수
    // //
    ////////////////////////////////////////////////////////////////////////    
    public static int GetHouseSetsPrice(int arg_SetID)
    {
        // Only the first matching row's cost is read, so the set price assumes every house in the
        // set shares one cost; 0 means no row was found.
        int price = 0;
        SQLiteQuery qr_House = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("setid={0}", arg_SetID), false, "cost");
        if (qr_House.Step())
        {
            price = qr_House.GetInteger("cost");
        }
        qr_House.Release();
        return price;        
    }

    /// <summary>
    /// Returns null rather than an empty string when no house has this uid.
    /// </summary>
    public static string GetHouseName(int arg_UID)
    {
        string result = null;
        SQLiteQuery qr_HouseSets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_UID), false, "name");
        if (qr_HouseSets.Step())
        {
            result = qr_HouseSets.GetString("name");
        }
        qr_HouseSets.Release();
        return result;
    }

    /// <summary>
    /// Finds the house's level group through a subquery on houses, then reads required_desirability
    /// for the next level, so the cap for level 2 is the value stored for level 3.
    /// </summary>
    public static int GetMaxDesirability(int arg_Uid, int arg_Level)
    {
        int maxDesire = 0;

        // Example: arg_Uid 5 at arg_Level 2 matches HouseLevelTables rows with house 5's
        // house_level_group_id and level 3; if no such row exists, for example at the top level, 0
        // is returned.
        SQLiteQuery qr_dbHouse = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level = {1}", arg_Uid, arg_Level + 1), false, "required_desirability");
        if (qr_dbHouse.Step())
        {
            maxDesire = qr_dbHouse.GetInteger("required_desirability");
        }
        qr_dbHouse.Release();
        return maxDesire;
    }

    /// <summary>
    /// Reads the ani column by uid; null when no row matches.
    /// </summary>
    public static string GetHouseAni(int arg_UID)
    {
        string result = null;
        SQLiteQuery qr_HouseSets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_UID), false, "ani");
        if (qr_HouseSets.Step())
        {
            result = qr_HouseSets.GetString("ani");
        }
        qr_HouseSets.Release();
        return result;
    }


    /// <summary>
    /// Reads mandrake_class from Houses, not from Mandrakes; 0 when the uid is not found.
    /// </summary>
    public static int GetHouseClass(int arg_UID)
    {
        int result = 0;        
        SQLiteQuery qr_HouseMandrake = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_UID), false, "mandrake_class");
        if (qr_HouseMandrake.Step())
        {
            result = qr_HouseMandrake.GetInteger("mandrake_class");
        }
        qr_HouseMandrake.Release();
        return result;
    }

    /// <summary>
    /// A nested select maps the house's mandrakeid to a Mandrakes uid; null results when either the
    /// house or that mandrake row is missing.
    /// </summary>
    public static string GetMandrakeName(int arg_UID)
    {
        string name = null;
        SQLiteQuery qr_HouseMandrake = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid = (select mandrakeid from houses where uid = {0})", arg_UID), false, "name");
        if (qr_HouseMandrake.Step())
        {
            name = qr_HouseMandrake.GetString("name");
        }
        qr_HouseMandrake.Release();
        return name;
    }

    /// <summary>
    /// Returns the raw mandrakeid stored on the house, the same key that GetMandrakeName follows,
    /// or 0 when no row matches.
    /// </summary>
    public static int GetMandrakeId(int arg_UID)
    {
        int result = 0;
        SQLiteQuery qr_HouseMandrake = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_UID), false, "mandrakeid");
        if (qr_HouseMandrake.Step())
        {
            result = qr_HouseMandrake.GetInteger("mandrakeid");
        }
        qr_HouseMandrake.Release();
        return result;
    }

}
