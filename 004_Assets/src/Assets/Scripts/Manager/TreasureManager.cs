/*
 * Holds the island treasure entries in one static list shared by all callers; Initialize must run
 * first, because every other member reads the list without a null check. Lookups, a filter for
 * islands being explored or completed, and a refresh pass work over that list, and MandrakeBusy
 * removes a mandrake from every island except the given one.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using SyleRen.Network.Packet;
using SimpleJSON;
using UnityEngine;

public class TreasureManager
{
    static List<TreasureInfo> m_TreasureInfoList;
    
    //! 초기화
    public static void Initialize()
    {
        // Reinitializing clears the existing list instead of allocating a new one.
        if (m_TreasureInfoList == null)
            m_TreasureInfoList = new List<TreasureInfo>();
        else
            m_TreasureInfoList.Clear();
    }

    //! 보물섬 추가
    public static void Add(TreasureInfo arg_Info)
    {
        m_TreasureInfoList.Add(arg_Info);
    }

    //! Uid로 보물섬정보 얻어옴
    public static TreasureInfo GetInfoByUid(int arg_Uid)
    {
        // On a miss a new entry is built from base data for that uid and returned without being
        // added to the list.
        TreasureInfo info = m_TreasureInfoList.Find(x => x.m_Uid == arg_Uid);

        if (info == null)
        {
            info = new TreasureInfo();
            info.SetBaseInfo(arg_Uid);
        }
        return info;
    }

    //! 인덱스(번호)로 보물섬정보 얻어옴
    public static TreasureInfo GetInfoByIndex(int arg_Index)
    {
        // Throws for an index outside 0..Count-1.
        return m_TreasureInfoList[arg_Index];
    }
    //! 보물섬 리스트 카운터 얻어옴
    public static int GetTreasureCount()
    {
        return m_TreasureInfoList.Count;
    }
    
    //! 보물찾기중인 보물섬만 얻어옴
    public static List<TreasureInfo> GetWorkingList()
    {
        List<TreasureInfo> list = new List<TreasureInfo>();

        foreach (var info in m_TreasureInfoList)
        {
            if (info.m_State == TreasureState.EXPLORING || info.m_State == TreasureState.COMPLETED)
            {
                list.Add(info);
            }
        }
        return list;
    }

    //! 서버로부터 받은 보물섬 정보갱신
    public static void RefreshTreasures()
    {
        foreach (var info in m_TreasureInfoList)
        {
            info.Refresh();
        }
    }

    //! 보물섬에 만드라고라가 배정된 동수가 다른섬에 배정되지 않게 한다.
    public static void MandrakeBusy(TreasureInfo arg_Info, int arg_Uid)
    {
        // Only the first match on each other island is removed, since Find returns one element.
        for (int ii = 0; ii < m_TreasureInfoList.Count; ++ii)
        {
            if (m_TreasureInfoList[ii].Equals(arg_Info))
                continue;

            MandrakeInfo info = m_TreasureInfoList[ii].m_MandArray.Find(x => x.m_Uid == arg_Uid);
            if (info != null)
            {
                m_TreasureInfoList[ii].m_MandArray.Remove(info);
            }
        }
    }
}
