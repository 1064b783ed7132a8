///////////////////////////////////////////////////////////////////////////
////
////FOM_UNITY
////
//////////////////////////////////////////////////////////////////////////
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
// //  
// Decos
// //
/////////////////////////////////////////////////////////////////////////
public class dbwrapper_DecoSet
{
    /// <summary>
    /// Reads the three condition columns of the DecoSets row with this uid and hands the positioned
    /// query to ConditionChecker.GetConditionStrings. If no row matches, the method returns null at
    /// once.
    /// </summary>
    public static string[] GetConditionString(int arg_UID)
    {
        string[] result = null;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets", string.Format("uid={0}", arg_UID), false, "condition1", "condition2", "condition3");            
        if (qr_Deco.Step())
        {
            result = ConditionChecker.GetConditionStrings(qr_Deco);                
        }
        else
        {                
            return null;
        }
        
        qr_Deco.Release();        
        return result;
    }

    /// <summary>
    /// Step is called once without checking its result, so only the first Decos row with this uid
    /// is read.
    /// </summary>
    public static int GetDecoSetId(int arg_Uid)
    {
        int ret = 0;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_Uid), false, "setid");
        qr_Deco.Step();
        ret = qr_Deco.GetInteger("setid");
        qr_Deco.Release();
        return ret;
    }

    /// <summary>
    /// This is the reverse of GetDecoSetId. Only the first Decos row with this setid is read, so
    /// for a set that holds several decos, a single uid comes back.
    /// </summary>
    public static int GetDecoId(int arg_Setid)
    {
        int ret = 0;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid={0}", arg_Setid), false, "uid");
        qr_Deco.Step();
        ret = qr_Deco.GetInteger("uid");
        qr_Deco.Release();
        return ret;
    }

    /// <summary>
    /// The query is returned without Step or Release. The caller must call Step before reading the
    /// requested fields and must call Release when done.
    /// </summary>
    public static SQLiteQuery GetSingleRecord(int arg_UID, params string[] arg_Fields)
    {
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, arg_Fields);
        return qr_Deco;
    }

    /// <summary>
    /// Returns the name column of the first Decos row with this uid.
    /// </summary>
    public static string GetDecoName(int arg_UID)
    {
        string name = null;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "name");
        qr_Deco.Step();
        name = qr_Deco.GetString("name");
        qr_Deco.Release();

        return name;
    }

    /// <summary>
    /// The size is returned as the raw string stored in the column; it is not parsed.
    /// </summary>
    public static string GetDecoSize(int arg_UID)
    {
        string size = null;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "size");
        qr_Deco.Step();
        size = qr_Deco.GetString("size");
        qr_Deco.Release();

        return size;
    }

    /// <summary>
    /// Only CostType.COIN selects cost_coin. Every other value, including NONE and CASH, selects
    /// cost_cash.
    /// </summary>
    public static int GetDecoPrice(CostType arg_Type, int arg_UID)
    {            
        int decoPrice = 0;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "*");
        qr_Deco.Step();
        int coin_count = qr_Deco.GetInteger("coin_max_buy_count");
        int cash_count = qr_Deco.GetInteger("cash_max_buy_count");
        decoPrice = arg_Type == CostType.COIN? qr_Deco.GetInteger("cost_coin") : qr_Deco.GetInteger("cost_cash");            
        qr_Deco.Release();
        return decoPrice;
    }

    /// <summary>
    /// ORs together the cost type of every deco in the set, treating CostType as bit flags. For
    /// example, decos giving COIN, NONE and CASH yield COIN|CASH. A set with no rows yields NONE.
    /// </summary>
    public static CostType GetDecoSetCostType(int arg_SetId)
    {
        CostType eType = CostType.NONE;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("setid={0}", arg_SetId), false, "uid");
        while (qr_Deco.Step())
        {
            int Uid = qr_Deco.GetInteger("uid");
            eType |= GetDecoCostType(Uid);
            // Once both bits are set, further rows cannot change the result, so the loop stops
            // early.
            if ((eType & CostType.COIN) != 0 && (eType & CostType.CASH) != 0)
            {
                break;
            }
        }
        qr_Deco.Release();
        return eType;
    }

    public static CostType GetDecoCostType(int arg_UID)
    {
        CostType eType = CostType.NONE;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "*");
        qr_Deco.Step();
        int coin_count = qr_Deco.GetInteger("coin_max_buy_count");
        int cash_count = qr_Deco.GetInteger("cash_max_buy_count");
        // Both counts are copied out before Release, so the inventory lookup below runs without
        // this query open.
        qr_Deco.Release();

        int AlreadyPossessedCount = InventoryManager.GetObjectAmount(ItemCategory.DECO, arg_UID);

        // Picks the currency for the next purchase from the owned count. With coin_count 3 and
        // cash_count 2: owning 2 gives COIN, owning 3 gives CASH, and owning 5 gives NONE. A
        // cash_count of -1 means CASH stays available once the coin quota is used up.
        if (coin_count == -1)
            eType = CostType.COIN;
        else if (cash_count == -1 && coin_count <= AlreadyPossessedCount)
            eType = CostType.CASH;
        else if (AlreadyPossessedCount < coin_count)
            eType = CostType.COIN;
        else if (AlreadyPossessedCount < (coin_count + cash_count))
            eType = CostType.CASH;
        else
            return CostType.NONE;
         
        return eType;
    }

    /// <summary>
    /// Returns the stored per-currency maximum unchanged. It ignores how many are owned, and -1
    /// passes through as is.
    /// </summary>
    public static int GetDecoLimitCount(CostType arg_Type, int arg_UID)
    {
        int limitCount = 0;
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "*");
        qr_Deco.Step();
        int coin_count = qr_Deco.GetInteger("coin_max_buy_count");
        int cash_count = qr_Deco.GetInteger("cash_max_buy_count");
        qr_Deco.Release();

        limitCount = arg_Type == CostType.COIN ? coin_count : cash_count;
        return limitCount;
    }
    
    /// <summary>
    /// Returns the total purchase ceiling for this deco, counting coin and cash purchases together.
    /// The branches follow the same order as GetDecoCostType.
    /// </summary>
    public static int GetDecoLimitCount(int arg_UID)
    {
        int limitCount = 0;
        int AlreadyPossessedCount = InventoryManager.GetObjectAmount(ItemCategory.DECO, arg_UID);
        SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_UID), false, "*");
        qr_Deco.Step();
        int coin_count = qr_Deco.GetInteger("coin_max_buy_count");
        int cash_count = qr_Deco.GetInteger("cash_max_buy_count");
        qr_Deco.Release();
        if (coin_count == -1)       //코인 -1이면 common house 인경우
        {
            limitCount = -1;    //-1은 무한 구매 가능
        }
        else if (AlreadyPossessedCount < coin_count)
        {
            limitCount = coin_count;
        }
        else
        {
            // The cash quota is added on top of the coin quota. With coin 3 and cash 2, owning 4
            // gives 5. If cash_count is -1, the result is -1 whatever the coin count.
            limitCount = cash_count == -1 ? -1 : coin_count + cash_count;
        }        
        return limitCount;
    }



}
