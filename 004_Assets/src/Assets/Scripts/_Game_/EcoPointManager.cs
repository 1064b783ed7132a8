/*
 * Tracks how many points of each enabled eco type the village holds, and the largest amount any
 * single house asks for. All of it lives in one static list. Initialize builds the list from the
 * Eco table, adds the four eco type/point slots of every deco under Viewport/Objects/Decoes and of
 * every map tile, sorts the list, and then computes the per-type requirement from the houses in
 * the scene. Afterwards, Add and Remove adjust held amounts from Decos or Tiles rows, and Require
 * and Return update the requirement figures. Each query reader follows the same pattern: step one
 * row, read the eco_1 to eco_4 type and point columns, then release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EcoPointManager : MonoBehaviour
{
    // 비탈 종류 (Eco 테이블의 uid)
    public enum Types
    {
        SUN = 1,
        MOON = 2,
        CLOUD = 3,
        LAND = 4,
    }

    /// <summary>
    /// Set at the end of Initialize; HouseEcoPointEnough answers false until this becomes true.
    /// </summary>
    static bool m_Initialized = false;
    /// <summary>
    /// One entry per enabled eco type, shared by every static method. Only ResetEcoList creates
    /// entries, so adding, requiring or removing a type uid that has no entry changes nothing.
    /// </summary>
    private static List<EcoInfo> m_list_EcoPoints = new List<EcoInfo>();
    
    /// <summary>
    /// 초기화. 마을 진입시 호출
    /// </summary>
    public static void Initialize()
    {
        // Clearing first means a repeated call, such as on entering the village again, starts from
        // an empty list instead of doubling entries and amounts.
        m_list_EcoPoints.Clear();

        // Must run before the deco and tile loops, because the private Add only raises the amount
        // of an entry that already exists.
        ResetEcoList();

        ////////////////////////////////////////////////
        // 데코 바이탈 체크
        ////////////////////////////////////////////////
        Transform tr_Decos = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Decoes").transform;
        
        for (int i = 0; i < tr_Decos.transform.childCount; i++)
        {
            GameObject go_Deco = tr_Decos.GetChild(i).gameObject;
            // Every child of Decoes is expected to carry a Deco component, whose prop_UID keys the
            // record lookup.
            Deco dc = go_Deco.GetComponent<Deco>();

            int nDecoUID = dc.prop_UID;
            SQLiteQuery qr_Deco = dbwrapper_DecoSet.GetSingleRecord(nDecoUID, "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
            qr_Deco.Step();

            // Four fixed slots per record. A slot whose type uid matches no enabled entry, such as
            // 0, adds nothing.
            for (int j = 0; j < 4; j++)
            {
                string type = string.Format("eco_{0}_type", j + 1);
                string point = string.Format("eco_{0}_point", j + 1);

                int Ecotype = qr_Deco.GetInteger(type);
                int EcoPoint = qr_Deco.GetInteger(point);

                Add(Ecotype, EcoPoint);
            }
            qr_Deco.Release();
        }

        //////////////////////////////////////////////////////////
        //// 타일 바이탈 체크
        ////////////////////////////////////////////////////////
        int MapSize = GameObject.Find("Map").GetComponent<Map>().m_MapSize;
        
        // Tiles are visited by flat index over a square map, so a map size of 10 gives indices 0
        // to 99 and 100 separate Tiles queries.
        for (int i = 0; i < (MapSize * MapSize); i++)
        {
            int TileUID = GameObject.Find("Map").GetComponent<Map>().GetTileUID(i);
            SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid = {0}", TileUID), false,
                "eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point");
            qr_Deco.Step();
            for (int j = 0; j < 4; j++)
            {
                string type = string.Format("eco_{0}_type", j + 1);
                string point = string.Format("eco_{0}_point", j + 1);

                int Ecotype = qr_Deco.GetInteger(type);
                int EcoPoint = qr_Deco.GetInteger(point);

                Add(Ecotype, EcoPoint);
            }
            qr_Deco.Release();
        }

        ////////////////////////////////////////////////
        // 소팅하기 priority => amount => uid 순으로
        ////////////////////////////////////////////////
        m_list_EcoPoints.Sort(delegate (EcoInfo arg_Info1, EcoInfo arg_Info2)
        {
            // Orders by priority descending, then amount descending, then uid ascending. Example:
            // (priority 2, amount 5, uid 3) and (priority 2, amount 9, uid 1) put the amount-9
            // entry first; if priority and amount were both equal, uid 1 would come before uid 3.
            IComparable iPriority1 = arg_Info1.m_Priority;
            IComparable iPriority2 = arg_Info2.m_Priority;
            IComparable iAmount1 = arg_Info1.m_Amount;
            IComparable iAmount2 = arg_Info2.m_Amount;
            IComparable iUid1 = arg_Info1.m_Uid;
            IComparable iUid2 = arg_Info2.m_Uid;

            if (iPriority1.CompareTo(iPriority2) == 0)
            {
                if (iAmount1.CompareTo(iAmount2) == 0)
                {
                    return iUid1.CompareTo(iUid2);
                }
                return iAmount2.CompareTo(iAmount1);
            }

            // The operands are swapped relative to the uid comparison so that higher priorities
            // sort first.
            return iPriority2.CompareTo(iPriority1);
        });

        // Runs after the sort and only sets m_RequiredAmount on existing entries, so the list
        // order is left as sorted.
        GetMaxEcoRequirement();

        m_Initialized = true;

        Debug.Log("EcoPointManager Initialized >> eco list count : " + m_list_EcoPoints.Count);
    }

    /// <summary>
    /// uid로 비탈을 찾는 함수
    /// </summary>
    /// <param name="arg_Uid"></param>
    /// <returns></returns>    
    public static EcoInfo GetEcoPointByUid(int arg_Uid)
    {
        // Linear scan; returns null when the uid has no enabled entry.
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            if (m_list_EcoPoints[i].m_Uid == arg_Uid)
                return m_list_EcoPoints[i];
        }

        return null;
    }

    public static EcoInfo GetEcoPointByIndex(int arg_Index)
    {
        // The index follows the sorted order set by Initialize. An index outside 0 to Count-1
        // throws ArgumentOutOfRangeException from the List indexer.
        return m_list_EcoPoints[arg_Index];
    }

    /// <summary>
    /// 현재 보유한 비탈의 "종류"(갯수 아님) 리턴
    /// </summary>
    /// <returns></returns>
    public static int GetEcoPointCount()
    {
        return m_list_EcoPoints.Count;
    }

    /// <summary>
    /// 현재 보유한 모든 비탈들의 합을 리턴.
    /// </summary>
    /// <returns></returns>
    public static int GetTotalEcoPointSum()
    {
        int Sum = 0;
        // Adds held amounts across all types; for example, SUN 4 and MOON 3 give 7.
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            Sum +=  m_list_EcoPoints[i].m_Amount;
        }
        return Sum;
    }
    
    /// <summary>
    /// 집에 관한 비탈이 충분한지 체크
    /// </summary>
    /// <param name="arg_HouseId"></param>
    /// <returns></returns>
    public static bool HouseEcoPointEnough(int arg_HouseId)
    {
        if (!m_Initialized)
        {
            return false;
        }

        bool bEnough = true;

        // Reads every column of the house row, but only the four eco slots are used below.
        SQLiteQuery qr_Houses = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_HouseId), false, "*");
        qr_Houses.Step();
        for (int i = 0; i < 4; i++)
        {
            int type = qr_Houses.GetInteger(string.Format("eco_{0}_type", i + 1));
            int point = qr_Houses.GetInteger(string.Format("eco_{0}_point", i + 1));

            // A slot with type 0 or below is empty and imposes no requirement.
            if (type <= 0)
                continue;

            EcoInfo info = GetEcoPointByUid(type);

            // Stops at the first slot the village cannot cover. A slot needing 5 SUN with 4 held
            // returns false even if every other slot is met.
            if (info.m_Amount < point)
            {
                bEnough = false;
                break;
            }
        }
        qr_Houses.Release();
        return bEnough;
    }

    public static void Require(int arg_HouseUid)
    {
        // For each of the house's four slots, raises the stored requirement of that type when the
        // slot asks for more. Nothing is reset first, so the stored value is the largest single
        // ask among all houses passed in since the last reset.
        SQLiteQuery qr_Houses = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_HouseUid), false, "*");
        qr_Houses.Step();
        for (int i = 0; i < 4; i++)
        {
            string typeColumn = string.Format("eco_{0}_type", i + 1);
            string pointColumn = string.Format("eco_{0}_point", i + 1);

            int type = qr_Houses.GetInteger(typeColumn);
            int point = qr_Houses.GetInteger(pointColumn);

            Require(type, point);
        }
        qr_Houses.Release();
    }

    /// <summary>
    /// houses 또는 deco 또는 tile에 소속된 arg_Uid를 사용하여 비탈을 추가.
    /// </summary>
    /// <param name="arg_Type"></param>
    /// <param name="arg_Uid"></param>
    public static void Add(BuildingType arg_Type, int arg_Uid)
    {
        //////////////////////////////////////////////////////////////////////////
        // // 
        // // 쿼리 설정
        // // 
        //////////////////////////////////////////////////////////////////////////
        string DataBaseName = string.Empty;
        // Chooses the source table: DECO reads Decos and TILE reads Tiles.
        switch (arg_Type)
        {
            case BuildingType.HOUSE:
                break;
            case BuildingType.DECO:
                DataBaseName = "Decos";
                break;
            case BuildingType.TILE:
                DataBaseName = "Tiles";
                break;
            default:
                break;
        }
        //////////////////////////////////////////////////////////////////////////
        // 
        // // 
        // // 쿼리 형행
        // //
        //////////////////////////////////////////////////////////////////////////
        SQLiteQuery qr_EcoPoint = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DataBaseName, string.Format("uid = {0}", arg_Uid), false, "*");
        qr_EcoPoint.Step();
        // Each slot's point is added to the held amount of its type through the private Add.
        for (int i = 0; i < 4; i++)
        {
            string TypeColumnName = string.Format("eco_{0}_type", i + 1);
            string EcoPointColumnName = string.Format("eco_{0}_point", i + 1);

            int nType = qr_EcoPoint.GetInteger(TypeColumnName);
            int nEcoPoint = qr_EcoPoint.GetInteger(EcoPointColumnName);

            Add(nType, nEcoPoint);
        }
        qr_EcoPoint.Release();
    }

    public static void Remove(BuildingType arg_Type, int arg_Uid, int arg_Count = 1)
    {
        string DataBaseName = null;

        switch (arg_Type)
        {
            case BuildingType.HOUSE: break;
            case BuildingType.DECO: DataBaseName = "Decos"; break;
            case BuildingType.TILE: DataBaseName = "Tiles"; break;
            default: break;
        }
        // The source table is picked exactly as in Add, so a deco or tile adds and removes the
        // same slot values.
        SQLiteQuery qr_DataBase = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DataBaseName, string.Format("uid = {0}", arg_Uid), false, "*");
        qr_DataBase.Step();
        for (int i = 0; i < 4; i++)
        {
            string TypeColumnName = string.Format("eco_{0}_type", i + 1);
            string EcoPointColumnName = string.Format("eco_{0}_point", i + 1);

            int type = qr_DataBase.GetInteger(TypeColumnName);
            int EcoPoint = qr_DataBase.GetInteger(EcoPointColumnName);

            // Each slot's point is multiplied by arg_Count, so a slot worth 3 removed with a count
            // of 2 subtracts 6.
            Remove(type, EcoPoint * arg_Count);
        }
        qr_DataBase.Release();
    }

    // 전체 집들의 최대 요구량을 구함
    private static void GetMaxEcoRequirement()
    {
        // Houses are found as children of Viewport/Objects/Houses, so only houses currently in the
        // scene count.
        Transform tr_Houses = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses").transform;

        // Zeroing first makes the result a fresh maximum instead of one carried over from an
        // earlier pass.
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            m_list_EcoPoints[i].m_RequiredAmount = 0;
        }

        for (int i = 0; i < tr_Houses.transform.childCount; i++)
        {
            GameObject go_House = tr_Houses.GetChild(i).gameObject;
            House House = go_House.GetComponent<House>();

            int Uid = House.m_Info.HouseId;

            // Town halls are skipped. Because Require keeps a maximum, houses needing 3 and 5 SUN
            // give SUN a requirement of 5, not 8.
            if (!House.m_IsTownHall)
            {
                Require(Uid);
            }
        }
    }

    private static void Add(int arg_Uid, int arg_Amount)
    {
        // Adds to the first entry whose uid matches; unknown uids fall through without effect.
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            if (m_list_EcoPoints[i].m_Uid == arg_Uid)
            {
                m_list_EcoPoints[i].m_Amount += arg_Amount;
                break;
            }
        }
        return;
    }

    private static void Require(int arg_Uid, int arg_Amount)
    {
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            if (m_list_EcoPoints[i].m_Uid == arg_Uid)
            {
                // Keeps the larger of the stored and the given amount.
                if (m_list_EcoPoints[i].m_RequiredAmount < arg_Amount)
                {
                    m_list_EcoPoints[i].m_RequiredAmount = arg_Amount;
                }
                break;
            }
        }
    }

    private static void Remove(int arg_Uid, int arg_Amount)
    {
        for (int i = 0; i < m_list_EcoPoints.Count; i++)
        {
            if (m_list_EcoPoints[i].m_Uid == arg_Uid)
            {
                // Subtracts from the first entry whose uid matches, with the same no-match
                // behaviour as Add.
                m_list_EcoPoints[i].m_Amount -= arg_Amount;
                break;
            }
        }
    }

    public static void Return(int arg_HouseUid)
    {
        // Reads the house's four slots and calls the private Return once per slot. Each call
        // recomputes every requirement from the scene's houses, so the recomputation runs four
        // times.
        SQLiteQuery qr_Houses = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_HouseUid), false, "*");
        qr_Houses.Step();
        for (int i = 0; i < 4; i++)
        {
            string typeColumn = string.Format("eco_{0}_type", i + 1);
            string pointColumn = string.Format("eco_{0}_point", i + 1);

            int type = qr_Houses.GetInteger(typeColumn);
            int point = qr_Houses.GetInteger(pointColumn);

            Return(type, point);
        }
        qr_Houses.Release();
    }

    private static void Return(int arg_Uid, int arg_Amount)
    {
        // Rebuilds requirements from the houses present under Viewport/Objects/Houses, so a house
        // that is no longer a child there stops counting toward any type.
        GetMaxEcoRequirement();
    }

    private static void ResetEcoList()
    {
        // The condition 1=1 selects all rows, in ascending uid order, and the enable filter is
        // applied in code below.
        SQLiteQuery qr_Eco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", "1=1 order by uid asc", false, "uid", "name", "is_enable", "priority");
        
        while (qr_Eco.Step())
        {
            // Only rows whose is_enable is "Y" in any letter case get an entry, so m_Active is
            // true for every stored entry.
            if (qr_Eco.GetString("is_enable").ToUpper().Equals("Y"))
            {
                EcoInfo info = new EcoInfo();
                info.m_Uid = qr_Eco.GetInteger("uid");
                info.m_Name = qr_Eco.GetString("name");
                info.m_Active = qr_Eco.GetString("is_enable").ToUpper().Equals("Y");
                info.m_Priority = qr_Eco.GetInteger("priority");
                m_list_EcoPoints.Add(info);
            }
        }
        qr_Eco.Release();
    }
}
