/*
 * The store's set-detail popup. Initialize finds the parent rootview_Store, the scroll view and
 * its wrap content. It builds one setpopup_Store handler each for DECO, TILE and THEME and
 * initializes every cell. Show picks the handler for a category, gives it the set id, switches
 * every cell's subview and lets the handler fill the list. Refresh, RefreshDeco and the purchase
 * button all act on the handler chosen last.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상점의 세트 팝업(view_SetPopup / view_ThemePopup).
/// 카테고리별 setpopup_Store 구현기가 세트의 아이템 목록을 채운다.
/// </summary>
public class view_SetPopup : MonoBehaviour
{
	[HideInInspector]
	public rootview_Store m_Store;
	[HideInInspector]
	public UIScrollView m_scrv_This;
	[HideInInspector]
	public UIWrapContent m_wcontent_This;
	[HideInInspector]
	public GameObject m_go_Contents;

	private Dictionary<Category, setpopup_Store> m_dic_SetPopup;
	private setpopup_Store m_CurrentPopup;

	// rootview_Store.Awake 에서 호출
	public void Initialize()
	{
		m_Store = FindStore();

		m_scrv_This = ObjectFinder.Seek(gameObject, "view_SlotContainer").GetComponent<UIScrollView>();
		m_go_Contents = ObjectFinder.Seek(m_scrv_This.gameObject, "view_Contents");
		m_wcontent_This = m_go_Contents.GetComponent<UIWrapContent>();

		m_dic_SetPopup = new Dictionary<Category, setpopup_Store>();
		m_dic_SetPopup.Add(Category.DECO, new setpopup_store_Deco(this));
		m_dic_SetPopup.Add(Category.TILE, new setpopup_store_Tile(this));
		m_dic_SetPopup.Add(Category.THEME, new setpopup_store_Theme(this));

		for (int i = 0; i < m_go_Contents.transform.childCount; i++)
		{
			m_go_Contents.transform.GetChild(i).GetComponent<cell_Store>().Initialize();
		}
	}

	public void Show(Category arg_Category, int arg_SetId)
	{
		// A category other than the three registered ones makes the dictionary indexer throw.
		m_CurrentPopup = m_dic_SetPopup[arg_Category];
		m_CurrentPopup.m_SetId = arg_SetId;

		gameObject.SetActive(true);
		// Cells switch subview before the handler's Show runs.
		ChangeSubviewOfCells(arg_Category);
		m_CurrentPopup.Show();
	}

	// 잠금 해제 등으로 상태가 바뀌면 열려 있는 팝업을 다시 그린다.
	public void Refresh()
	{
		// Does nothing while the popup is hidden or before any handler has been chosen.
		if (!gameObject.activeSelf || m_CurrentPopup == null)
			return;

		m_CurrentPopup.Show();
		m_CurrentPopup.Refresh();
	}

	// 가구 구매(설치) 후 상점으로 돌아올 때 닫았던 가구 세트 팝업을 다시 연다.
	public void RefreshDeco()
	{
		// Keeps the DECO handler's previous set id and does not switch the cell subviews.
		m_CurrentPopup = m_dic_SetPopup[Category.DECO];
		gameObject.SetActive(true);
		m_CurrentPopup.Refresh();
	}

	public void Onclick_Close()
	{
		gameObject.SetActive(false);
	}

	// 팝업 셀의 구매 버튼
	public void onclick_Purchase(GameObject arg_Sender)
	{
		// Relies on a handler already chosen by Show or RefreshDeco.
		m_CurrentPopup.Purchase(arg_Sender);
	}

	private void ChangeSubviewOfCells(Category arg_Category)
	{
		for (int i = 0; i < m_go_Contents.transform.childCount; i++)
		{
			m_go_Contents.transform.GetChild(i).GetComponent<cell_Store>().ChangeSubview(arg_Category);
		}
	}

	private rootview_Store FindStore()
	{
		Transform parent = transform.parent;
		// Walks up the parents; returns null if no ancestor has a rootview_Store.
		while (parent != null && parent.GetComponent<rootview_Store>() == null)
			parent = parent.parent;
		return parent != null ? parent.GetComponent<rootview_Store>() : null;
	}
}
