using UnityEngine;

/// <summary>
/// 상점 셀의 좌우 섹션(view_Section_N): 표시 중인 카테고리와 세트 uid
/// </summary>
public class view_Section : MonoBehaviour
{
	public Category m_Category;
	public int m_Id;

	public void SetId(Category arg_Category, int arg_Id)
	{
		m_Category = arg_Category;
		m_Id = arg_Id;
	}
}
