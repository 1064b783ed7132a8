using UnityEngine;

/// <summary>
/// Catrgory Resolver 'Inventory'.
/// 각 탭별 구현기.
/// </summary>
public class catresolver_Inven
{
	protected AssetResourcePool m_ResourcePool;

	protected rootview_Inventory m_Inven;
	protected int m_CellCount;
	protected int m_Uid; // 기타 잡것들이 Uid에 임시로 저장할때 사용
	protected int m_Price;
	protected string m_Type;
	protected int m_PriceUnlock;
	protected string m_TypeUnlock;
	
	/// <summary>
	/// Category Resovler 초기화
	/// </summary>
	/// <param name="arg_Inven">useing rootview_Inventory</param>
	public catresolver_Inven( rootview_Inventory arg_Inven)
	{
		m_Inven = arg_Inven;
		m_ResourcePool = Undisposables.m_ResourcePool;
	}

	/// <summary>
	/// Category(Deco, factory, House, Sprite)에 따라 탭을 바꾸고 바뀐 탭에 맞는 카테고리를 보여준다.
	/// </summary>
	public virtual void ChangeTab() 
	{
		m_Inven.m_wcontent_This.onInitializeItem = UpdateCell;
	}

	/// <summary>
	/// 주문서를 구입하는 함수
	/// </summary>
	/// <param name="arg_Sender">사용하지 않는다</param>
	public virtual void Purchase( GameObject arg_Sender )
	{
	}

	/// <param name="arg_Sender">사용하지 않는다</param>
	public virtual void UnLock( GameObject arg_Sender)
	{
	}

	/// <summary>
	/// 탭이 변경 될 때, 해당 탭의 정보를 기반으로 최대 열 수를 넘겨 주는 함수
	/// 이 값은 '열'(Row) 단위이므로
	/// 보유 데이터 수가 5개일때 : Row=3, 보유갯수 수가 6개 일때 : Row=3, 보유 데이터 수가 7개일때: Row=4;
	/// </summary>
	/// <returns></returns>
	protected virtual int GetMaxCount()
	{
		return 0;
	}

	/// <summary>
	/// 스크롤이 변경되면 자동으로 호출되는 함수로서
	/// 보유 데이터에 따라 뷰를 바꾸어준다.
	/// UIWrapContent Delegate.
	/// OnInitializeItem
	/// </summary>
	/// <param name="arg_This">cell</param>
	/// <param name="arg_Wrap">wrapper index</param>
	/// <param name="arg_Real">data index</param>
	protected virtual void UpdateCell( GameObject arg_This, int arg_Wrap, int arg_Real)
	{
	}

	/// <summary>
	/// 셀의 이름과 셀이 잠겨있는지 아닌지 판단하여 슬롯을 표시
	/// </summary>
	/// <param name="arg_Query">Database Query Cursor</param>
	/// <param name="arg_Cell">target Cell</param>
	/// <param name="arg_Unlocked">Is Unlocked</param>
	protected void DisplaySlot( SQLiteQuery arg_Query, GameObject arg_Cell, bool arg_Unlocked)
	{
		ObjectFinder.Seek(arg_Cell, "lbl_SetName").GetComponent<UILabel>().text = arg_Query.GetString("name");
		ObjectFinder.Seek( arg_Cell, "view_Locker").SetActive( !arg_Unlocked);
	}

	/// <summary>
	/// Cell Count of Zero will makes a undesirable problem.
	/// so hide unsused cell to make witout it.
	/// </summary>
	protected void HideUnusedCell()
	{
		Transform Contents = m_Inven.m_go_Contents.transform;
		m_Inven.m_wcontent_This.maxIndex = m_CellCount -1;
		for( int i = 0;i < Contents.childCount; i++)
		{
			if( i >= m_CellCount){
				Contents.GetChild( i).gameObject.SetActive( false);
			}
			else{
				Contents.GetChild( i).gameObject.SetActive( true);
			}
		}
		m_Inven.m_wcontent_This.SortAlphabetically();
		m_Inven.m_scrv_This.ResetPosition();
	}
}
