/*
 * Shows one selectable mandrake entry; assigning prop_Info fills its face, class icon and rank
 * stars from the house database.
 */
using UnityEngine;

public class view_MandSelectorUnit : MonoBehaviour
{
	public bool m_Selected;
	private MandrakeInfo m_Info;
	public MandrakeInfo prop_Info
	{
		get
		{
			return m_Info;
		}
		// Refreshes the whole unit on each assignment, so the info must be set after the child
		// nodes exist.
		set
		{
			m_Info = value;
			
			UISprite sprite = ObjectFinder.Seek(this.gameObject, "img_mand").GetComponent<UISprite>();

			AssetResourcePool pool = Undisposables.m_ResourcePool;
			pool.SetSprite(sprite, AssetResourcePool.AtlasType.MAND_FACE, m_Info.m_Uid);
			
			GameObject rank_root = ObjectFinder.Seek(this.gameObject, "[group_rank]");
			GameObject class_root = ObjectFinder.Seek(this.gameObject, "[group_class]");
			
			// 클래스
			SQLiteQuery result_query = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID(m_Info.m_Uid),
			                                                           new string[] { "mandrake_grade", "mandrake_class" }
			);
			// Moves to the first row; both columns are read before Release.
			result_query.Step();
			
			int class_grade = result_query.GetInteger("mandrake_class");
			GameObject class_star_node = ObjectFinder.Seek(class_root, "img_icon");
			// Class 1 uses the "n" icon; every other class value uses the "r" icon.
			class_star_node.GetComponent<UISprite>().spriteName = (class_grade == 1) ? "icon_mandrake_n" : "icon_mandrake_r";
			
			// 계급
			int rank_grade = result_query.GetInteger("mandrake_grade");
			result_query.Release();
			
			// Centres the visible stars around x = 0 with 14 units spacing; rank 3 gives start -14
			// and positions -14, 0 and 14, rank 5 gives -28 to 28.
			int start_pos = -28 + 7 * (5 - rank_grade);
			for (int i = 0; i < 5; ++i)
			{
				rank_root.transform.GetChild(i).gameObject.SetActive(i < rank_grade);
				rank_root.transform.GetChild(i).localPosition = new Vector2(start_pos + 14 * (float)i, 0);
				
				rank_root.transform.GetChild(i).GetComponent<UISprite>().spriteName = (class_grade == 2) ? "icon_rank_star_small" : "icon_rank_star02_small";
			}
		}
	}
	
	public void SetSelected(bool arg_Selected)
	{
		m_Selected = arg_Selected;
		
		// Unselected sets alpha to 0, hiding both sprites while their objects stay active.
		ObjectFinder.Seek(this.gameObject, "[enable]", "img_bg").GetComponent<UISprite>().color = (arg_Selected) ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		ObjectFinder.Seek(this.gameObject, "[enable]", "Sprite").GetComponent<UISprite>().color = (arg_Selected) ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
}
