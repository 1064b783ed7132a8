/*
 * Shows the local Illust_PlantBook table as a scrolling grid, five entries per row. Start counts
 * the table rows, registers CreateIllust as the wrap content's item callback and sets its lowest
 * index. The wrap content then calls CreateIllust for each visible row.
 */
using UnityEngine;
using System.Text;

public class view_Illust : MonoBehaviour
{
    int Count;
    int Total;
    SQLiteQuery m_Data;
    public UIWrapContent m_wcontent_This;

    void Start() 
    {
        SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Illust_PlantBook", "1=1", false, new string[] { "count(uid) count" });
        info.Step();
        Total = info.GetInteger("count");
        m_wcontent_This.onInitializeItem = CreateIllust;
        // With integer division, 23 rows give 23/5 = 4, so minIndex = -(4-2) = -2.
        m_wcontent_This.minIndex = -(info.GetInteger("count")/5-2); 
    }

	public void OpenIllust()
	{
        
        m_wcontent_This.onInitializeItem = CreateIllust;
	}

	public void CreateIllust(GameObject arg_This, int wrapIndex, int realIndex)
	{
        Count = realIndex;    
        if (Count != 0)
        {
            // Negating makes the zero-or-negative realIndex a row number, for example -3 becomes
            // row 3.
            Count = -Count;
        }
        string name = string.Format("row{0}", wrapIndex);
        GameObject Group = ObjectFinder.Seek(gameObject, name);
       
        for (int i = 0; i < 5; i++)
        {           
            // uid is Count*5 + i + 1, so row 0 reads uids 1 to 5 and row 3 reads uids 16 to 20.
            SQLiteQuery info = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Illust_PlantBook", string.Format("uid = {0}", Count*5+(i+1)), false, new string[] { "uid", "title", "artist", "filename" });
            info.Step();
            Group.transform.GetChild(i).gameObject.name = info.GetInteger("uid").ToString();
            ObjectFinder.Seek(Group.transform.GetChild(i).gameObject, "img_Illust").GetComponent<UISprite>().spriteName = "illust_thumb";
            ObjectFinder.Seek(Group.transform.GetChild(i).gameObject, "lbl_Job").GetComponent<UILabel>().text = info.GetString("title");
            info.Release();
        }
	}

    public void OnClickIllust(GameObject obj)
    {
    }
}
