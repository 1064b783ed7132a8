/*
 * Fills a theme-tab section from a ThemeSets uid. It tags the section as a THEME set, shows the
 * set name from the local table and the thumbnail from the THEMESET atlas. Refresh redraws it with
 * the stored uid.
 */
using UnityEngine;

/// <summary>
/// 상점 테마 탭의 섹션 하나: 테마 세트의 이름과 썸네일. 누르면 테마 팝업(rootview_Store.onclick_Show)
/// </summary>
public class view_Store_ThemeUnit : MonoBehaviour
{
	private int m_Uid;

	public void DisplaySlot(int arg_Uid)
	{
		m_Uid = arg_Uid;

		tag_Item tag = GetComponent<tag_Item>();
		tag.m_setid = arg_Uid;
		// Only the set id and category are written; the tag's m_uid keeps its earlier value.
		tag.m_Category = Category.THEME;

		SQLiteQuery qr_ThemeSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ThemeSets", string.Format("uid={0}", arg_Uid), false, "name");
		QueryBuilder.ConvinientBlock(qr_ThemeSet, delegate()
		{
			UIHelper.SetLabelText(ObjectFinder.Seek(gameObject, "lbl_SetName"), qr_ThemeSet.GetString("name"));
		});

		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "img_Object").GetComponent<UISprite>(), AssetResourcePool.AtlasType.THEMESET, arg_Uid, true);
	}

	public void Refresh()
	{
		DisplaySlot(m_Uid);
	}
}
