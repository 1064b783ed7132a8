/*
 * Base for the per-category item selector and tile list implementations. The constructor keeps the
 * root view and looks up the resource pool and the store. ShowView toggles m_go_MainView, which a
 * derived class must set first. When showing, it fills in a pool or store that was still null,
 * asks the override for the cell count, then hides the unused cells. DisplayItemSelector reads
 * m_Type and m_Price, so these must be set before it is called.
 */
using UnityEngine;

/// <summary>
/// 아이템 선택창(view_itemSelector_Store / _Inven)과 타일 목록의 카테고리별 구현기 기반.
/// 파생 클래스가 생성자에서 m_go_MainView / m_go_SlotView 를 찾는다.
/// </summary>
public class Resolver
{
	protected GameObject m_go_RootView;
	protected GameObject m_go_MainView;
	protected GameObject m_go_SlotView;

	protected Transform m_tf_Contents;
	protected UIWrapContent m_WrapContent;
	protected int m_CellCount;

	protected AssetResourcePool m_ResourcePool;
	protected rootview_Store m_Store;

	// 선택된 아이템과 버튼에 표시할 가격
	protected int m_SelectedUID;
	protected bool m_Unlocked;
	protected string m_Type;
	protected int m_Price;

	public Resolver(GameObject arg_go_RootView)
	{
		m_go_RootView = arg_go_RootView;
		m_ResourcePool = Undisposables.m_ResourcePool;
		// Null when no rootview_Store is found under "UI"; ShowView looks again.
		m_Store = FindStore();
	}

	public virtual void ShowView(bool arg_Flag)
	{
		m_go_MainView.SetActive(arg_Flag);
		if (!arg_Flag)
			return;
		if (m_ResourcePool == null)
			m_ResourcePool = Undisposables.m_ResourcePool;
		if (m_Store == null)
			m_Store = FindStore();
		// The count is stored before HideUnusedCell so that the override can read m_CellCount.
		m_CellCount = GetMaxCount();
		HideUnusedCell();
	}

	public virtual void HideUnusedCell()
	{
	}

	public virtual int GetMaxCount()
	{
		return 0;
	}

	// UIWrapContent.OnInitializeItem
	public virtual void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
	}

	// 구매(설치) 버튼
	public virtual void Purchase(GameObject arg_Sender)
	{
	}

	public virtual void Sell(GameObject arg_Sender)
	{
	}

	public virtual void UnLock(GameObject arg_Sender)
	{
	}

	public virtual void SelectItem(GameObject arg_Sender)
	{
	}

	/// <summary>
	/// 설명, 잠금 표시, 구매 버튼(m_Type / m_Price : 잠겨 있으면 해금 가격)을 표시
	/// </summary>
	public virtual void DisplayItemSelector(GameObject arg_Main, SQLiteQuery arg_Query, bool arg_Unlocked)
	{
		UIHelper.SetLabelText(ObjectFinder.Seek(arg_Main, "lbl_Description"), arg_Query.GetString("description"));
		// The locker is only toggled when a derived class found a slot view.
		if (m_go_SlotView != null)
			ObjectFinder.Seek(m_go_SlotView, "view_Locker").SetActive(!arg_Unlocked);

		btn_TextIcon btn_Purchase = ObjectFinder.Seek(arg_Main, "btn_Purchase").GetComponent<btn_TextIcon>();
		// Only the exact string "cash" gets the star icon; any other type, null included, gets the
		// coin.
		btn_Purchase.SetIcon("cash".Equals(m_Type) ? "icon_star" : "icon_coin");
		// Group separators with no decimals: 1234567 shows as "1,234,567" and 0 as "0".
		btn_Purchase.SetText(m_Price.ToString("#,##0"));
	}

	static rootview_Store FindStore()
	{
		GameObject go_Store = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store");
		return go_Store != null ? go_Store.GetComponent<rootview_Store>() : null;
	}
}
