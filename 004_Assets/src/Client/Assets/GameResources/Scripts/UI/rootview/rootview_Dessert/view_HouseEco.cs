/*
 * Cycles one image through the eco types that the parent house still needs points for. Initialize
 * reads the interval from GameSettings and the house id from the parent House. SetId then keeps
 * each of the house's four eco slots whose current point amount is below the required amount. The
 * Loop coroutine, started in OnEnable, calls ShiftImg every m_Interval seconds. ShiftImg does
 * nothing until the list exists and has entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/* ------------------------------------------
 * view_HouseEco
 * ------------------------------------------ */
public class view_HouseEco : MonoBehaviour 
{
    private AssetResourcePool   m_ResourcePool;
    private UISprite            m_ImgObject;
    private List<int>           m_List_EcoUid;
    /// <summary>
    /// Index of the entry currently shown; it starts at 0, so with several entries the first image
    /// shown is entry 1.
    /// </summary>
    private int                 m_CurrIndex;
    private float m_Interval;
    
	void OnEnable()
    {
        StartCoroutine(Loop());
    }
    public void Initialize()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
        m_List_EcoUid = new List<int>();        
        m_ImgObject = ObjectFinder.Seek(base.gameObject, "img_Eco").GetComponent<UISprite>();
        m_Interval = GameSettings.shop_setimg_change_time;
        Debug.Log("m_Interval : " + m_Interval); 
        int houseId = transform.parent.GetComponent<House>().m_Info.HouseId;
        SetId(houseId);
    }    
    IEnumerator Loop()
    {
        while(true)
        {
            ShiftImg();
            yield return new WaitForSeconds(m_Interval);
        }
    }
    void SetId(int arg_Id)
	{
        // Builds the list and its dependencies the first time, and otherwise clears the previous
        // entries before reloading.
        if (m_List_EcoUid == null)
        {
            Initialize();
        }
        else
        {
            m_List_EcoUid.Clear();
        }
        SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", arg_Id), false, new string[] { "*" });
        info.Step();
		// Reads the eco_1 to eco_4 type and point columns; a type of 0 or less means an empty
		// slot. For example, type 5 needing 30 points while 20 are held is added.
		for(int i = 0; i < 4; i++)
		{
			string typeName = string.Format("eco_{0}_type", i + 1);
			string pointName = string.Format("eco_{0}_point", i + 1);
			int typeV = info.GetInteger(typeName);
			int pointV = info.GetInteger(pointName);
			if (typeV > 0 && EcoPointManager.GetEcoPointByUid(typeV).m_Amount < pointV)
			{
                m_List_EcoUid.Add(typeV);
			}
		}
        info.Release();
    }
    void ShiftImg()
    {
        if(m_List_EcoUid == null || m_List_EcoUid.Count == 0)
        {
            return;            
        }
        // Advances with wrap-around: with 3 entries, index 2 goes back to 0, and with 1 entry it
        // stays 0.
        m_CurrIndex = (m_CurrIndex < m_List_EcoUid.Count - 1 ? m_CurrIndex + 1 : 0);
        SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid = {0}", m_List_EcoUid[m_CurrIndex]), false, new string[] { "imgname" });
        info.Step();
        // The sprite is set only when its current name differs from the Eco row's imgname.
        if(!m_ImgObject.spriteName.Equals(info.GetString("imgname")))
        {
            m_ResourcePool.SetSprite(m_ImgObject, AssetResourcePool.AtlasType.ECO, m_List_EcoUid[m_CurrIndex]);
        }
        info.Release();
    }
}
