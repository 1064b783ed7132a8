/*
 * Holds one decoration entry's uid, cost type and amount, limit, a bool array and an int array;
 * since it is a struct, copies share the same array objects.
 */
using UnityEngine;

public struct DecoDetail
{
    public int m_Uid;
    public CostType m_Costtype;
    public int m_Cost;
    public int m_Limit;
    public bool[] m_EcoId;
    public int[] m_EcoCount;

    public DecoDetail(int arg_Uid, CostType arg_Costtype, int arg_Cost, int arg_Limit, bool[] arg_EcoId, int[] arg_EcoCount)
    {
        m_Uid = arg_Uid;
        m_Costtype = arg_Costtype;
        m_Cost = arg_Cost;
        m_Limit = arg_Limit;
        m_EcoId = arg_EcoId;
        m_EcoCount = arg_EcoCount;
    }
}
