using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인벤토리 목록의 셀: 카테고리(탭)별 하위 뷰 중 하나만 보여준다.
/// </summary>
public class cell_Inven : MonoBehaviour
{
	private Dictionary<Category, GameObject> m_dic_Subview;

	public void Initialize()
	{
		m_dic_Subview = new Dictionary<Category, GameObject>();
		m_dic_Subview.Add(Category.HOUSE, ObjectFinder.Seek(gameObject, "view_House"));
		m_dic_Subview.Add(Category.FACTORY, ObjectFinder.Seek(gameObject, "view_Factory"));
		m_dic_Subview.Add(Category.DECO, ObjectFinder.Seek(gameObject, "view_Deco"));
		m_dic_Subview.Add(Category.TILE, ObjectFinder.Seek(gameObject, "view_Tile"));
	}

	public void ChangeSubview(Category arg_Category)
	{
		foreach (KeyValuePair<Category, GameObject> subview in m_dic_Subview)
		{
			if (subview.Value != null)
				subview.Value.SetActive(subview.Key == arg_Category);
		}
	}
}
