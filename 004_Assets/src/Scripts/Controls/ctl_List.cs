/*
 * Editor helpers that rebuild a UIGrid's cells: each clones the first child as a template, deletes
 * every child, creates m_MAX copies named prefix_index, repositions the grid and deletes the
 * template. editor_Generate_Normal works on this object's children, and editor_Generate works on
 * the view_Contents child.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// List 클래스
/// </summary>
public class ctl_List : MonoBehaviour
{
	public int		m_MAX	= 7;					// List 최대수
	
	/// <summary>	
	/// 테스트용
	/// </summary>
	public void editor_Generate_Normal()
	{
		var		trans_List	= this.gameObject.transform;

		StringBuilder	builder	= new StringBuilder();
		// The prefix drops only the last underscore-separated part, e.g. a first child named
		// cell_item_0 gives cell_item.
		string[]		context	= trans_List.GetChild(0).name.Split('_');
		// The template clone has no parent, so the delete loop misses it; it is removed at the end
		// by finding it by name.
		var		obj_TempTemplate	= Instantiate(trans_List.GetChild(0).gameObject);
		for (int i = 0; i < context.Length - 1; ++i)
		{
			builder.Append(context[i]);
			if (i != context.Length - 2)
				builder.Append("_");
		}
		obj_TempTemplate.name	= "CellTemplate";

		#region Destroy ALl
		for (int i = trans_List.childCount - 1; i >= 0; --i)
		{
			DestroyImmediate(trans_List.GetChild(i).gameObject);
		}
		#endregion


		#region Create
		for (int i = 0; i < m_MAX; ++i)
		{
			var 		obj_Cell	= Instantiate(obj_TempTemplate);

			obj_Cell.transform.parent				= trans_List;
			obj_Cell.name			= String.Format("{0}_{1}", builder.ToString(), i);
		}
			
		#endregion

		trans_List.GetComponent<UIGrid>().Reposition();

		DestroyImmediate(GameObject.Find("CellTemplate"));

	}

	public void editor_Generate()
	{
		var		trans_List	= ObjectFinder.Seek(this.gameObject, "view_Contents");

		// Here the prefix is only the first part, so cell_item_0 gives cell.
		string		prefix	= trans_List.transform.GetChild(0).name.Split('_')[0];
		var		obj_TempTemplate	= Instantiate(trans_List.transform.GetChild(0).gameObject);
		obj_TempTemplate.name	= "CellTemplate";

		#region Destroy ALl
		for (int i = trans_List.transform.childCount - 1; i >= 0; --i)
		{
			DestroyImmediate(trans_List.transform.GetChild(i).gameObject);
		}
		#endregion


		#region Create
		for (int i = 0; i < m_MAX; ++i)
		{
			var 		obj_Cell	= Instantiate(obj_TempTemplate);

			obj_Cell.transform.parent = trans_List.transform;
			obj_Cell.name	= String.Format("{0}_{1}", prefix, i);
		}
			
		#endregion

		trans_List.GetComponent<UIGrid>().Reposition();

		DestroyImmediate(GameObject.Find("CellTemplate"));
	}


}
