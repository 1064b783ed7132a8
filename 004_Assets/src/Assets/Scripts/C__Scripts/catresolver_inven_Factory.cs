using UnityEngine;
using System;

/// <summary>
/// Catrgory Resolver 'Inventory'.
/// 공장 탭 구현기 
/// 구현사항
/// 공장 이름
/// 공장 유닛 이미지
/// 공장 보유량
/// 공장의 생산품 이미지.
/// Inventory_factory prefab 이용.
/// </summary>
public class catresolver_inven_Factory : catresolver_Inven
{
	private int m_RecordCount;
	/// <summary>
	/// Category Resovler 초기화
	/// </summary>
	/// <param name="arg_Inven">useing rootview_Inventory</param>
	public catresolver_inven_Factory( rootview_Inventory arg_Inven) : base( arg_Inven)
	{
	}

	/// <summary>
	/// Category(Deco, factory, House, Sprite)에 따라 탭을 바꾸고 바뀐 탭에 맞는 카테고리를 보여준다.
	/// </summary>
	public override void ChangeTab()
	{
		base.ChangeTab();
		m_CellCount = GetMaxCount();
		HideUnusedCell();
	}

	/// <summary>
	/// 주문서를 구입하는 함수
	/// </summary>
	/// <param name="arg_Sender">주문서 클릭한 GameObject(Cell), Tag_Item Component를 가진다.</param>
	public override void Purchase( GameObject arg_Sender)
	{
		base.Purchase( arg_Sender);
		int uid = arg_Sender.GetComponent<tag_Item>().m_uid;
		int iInventoryIndex = arg_Sender.GetComponent<tag_Item>().m_inventoryIndex;
		m_Uid = uid;
		Debug.Log( string.Format("Selected factory's UID => {0}", arg_Sender.GetComponent<tag_Item>().m_uid));
		ObjectFinder.Seek( m_Inven.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Inven>().Show( Category.FACTORY, uid, iInventoryIndex);
	}

	/// <summary>
	/// 스크롤이 변경되면 자동으로 호출되는 함수로서
	/// 보유 데이터에 따라 뷰를 바꾸어준다.
	/// </summary>
	/// <param name="arg_This">cell</param>
	/// <param name="arg_Wrap">wrapper index</param>
	/// <param name="arg_Real">data index</param>
	protected override void UpdateCell( GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		if( arg_Real < 0)
			return;
		base.UpdateCell( arg_This, arg_Wrap, arg_Real);

        for (int i = 0; i < 2; ++i)
        {
            GameObject Cell = ObjectFinder.Seek(arg_This, "view_Factory", string.Format("view_Section_{0}", i+1));

            // Row arg_Real holds records arg_Real*2 and arg_Real*2+1. The second section is hidden
            // when it runs past the last record.
            if ((arg_Real * 2 + i) < m_RecordCount)
            {
                int RecordNumber = (arg_Real * 2 + i);
                // The uid stays in a local here, so drawing cells never changes m_Uid. Only
                // Purchase sets m_Uid, and onclick_purchase_OK then reads it.
                int CellUid = InventoryManager.m_list_FactoryInfo[RecordNumber].m_UID;
                Cell.SetActive(true);

                SQLiteQuery qr_FactorySets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories",
                                                string.Format("uid={0}", CellUid), false,
                                                new string[] {   "uid", "name", "isnew", "costtype",
                "cost",  "discount",    "costtype_unlock", "cost_unlock", "condition1", "condition2", "condition3", "buildtime",
                "productcount", "product_1_uid", "product_2_uid", "product_3_uid", "product_4_uid", "product_5_uid", "product_6_uid", "product_7_uid", "product_8_uid"});

                QueryBuilder.ConvinientBlock( qr_FactorySets,
                    delegate()
                    {
                        Cell.GetComponent<tag_Item>().m_uid = CellUid;
                        Cell.GetComponent<tag_Item>().m_inventoryIndex = RecordNumber;

                        bool Unlocked = true;
                        DisplaySlot( qr_FactorySets, Cell, Unlocked);
                        SetThumbnail( Cell, CellUid);
                        // SetProduct reads productcount and product_N_uid from this same query, so
                        // those columns must stay in its select list.
                        SetProduct( qr_FactorySets, ObjectFinder.Seek( Cell, "[group_product]"), CellUid);
                    });
            }
            else
            {
                Cell.SetActive(false);
            }
        }
	}

	/// <summary>
	/// 탭이 변경 될 때, 해당 탭의 정보를 기반으로 최대 열 수를 넘겨 주는 함수
	/// 이 값은 '열'(Row) 단위이므로
	/// 보유 데이터 수가 5개일때 : Row=3, 보유갯수 수가 6개 일때 : Row=3, 보유 데이터 수가 7개일때: Row=4;
	/// </summary>
	/// <returns></returns>
	protected override int GetMaxCount()
	{
		// UpdateCell uses the cached count to bound the record index.
		m_RecordCount = GetRecordCount();
		// Two factories share one row, so rows = ceil(count / 2). For example, 5 records give 3
		// rows and 0 give 0.
		return (int)Math.Ceiling( (float)m_RecordCount/2);
	}

    private int GetRecordCount()
    {
		// All placeholders are hidden before empty_Factory is shown, and it is shown only for an
		// empty list.
		foreach( Transform child in m_Inven.m_Empty.transform)
		{
			child.gameObject.SetActive( false);
		}
		ObjectFinder.Seek( m_Inven.m_Empty, "empty_Factory").SetActive( InventoryManager.m_list_FactoryInfo.Count == 0);
        return InventoryManager.m_list_FactoryInfo.Count;
    }

	/// <summary>
	/// cell의 index에 따라서 factory의 uid를 구한다.
	/// uid를 이용해서 factory에 맞는 sprite를 설정한다.
	/// </summary>
	/// <param name="arg_Cell">target cell</param>
	/// <param name="arg_Uid">managed uid</param>
	private void SetThumbnail( GameObject arg_Cell, int arg_Uid)
	{
        UISprite image = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(image, AssetResourcePool.AtlasType.FACTORY, arg_Uid, true);
	}

	/// <summary>
	/// 생성 가능한 Factory의 상단 우측에 product를 표현해준다.
	/// </summary>
	/// <param name="arg_Qr">SQLiteQuery instance</param>
	/// <param name="arg_Cell">Target Cell</param>
	/// <param name="arg_Uid">factory's Uid</param>
	private void SetProduct( SQLiteQuery arg_Qr, GameObject arg_Cell, int arg_Uid)
	{
		int iProductCount = arg_Qr.GetInteger( "productcount");
		// Only the first three products get slots, so img_etc marks that there are more. For
		// example, productcount 5 shows products 1 to 3 plus this indicator.
		ObjectFinder.Seek( arg_Cell, "img_etc").SetActive( ( iProductCount > 3) ? true : false);
		// 상품품 최대 개수는 3개
		for( int i = 0; i< 3; i++)
		{
			// Slot names are zero-based (img_product_00 to 02), while the DB columns are one-based
			// (product_1_uid to product_3_uid).
			GameObject arg_ProductSlot = arg_Cell.transform.Find("img_product_0" + i).gameObject;
			if( i < iProductCount)
			{
				arg_ProductSlot.SetActive( true);
				int iResource = arg_Qr.GetInteger( string.Format( "product_{0}_uid", i+1));
                m_ResourcePool.SetSprite(arg_ProductSlot.GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, iResource, false);
			}
			else
			{
				arg_ProductSlot.SetActive( false);
			}
		}
	}

	/// <summary>
	/// OK버튼을 누르면 생성됨.
	/// </summary>
	public void onclick_purchase_OK()
	{
		GameObject Parant = ObjectFinder.Seek( GameObject.Find( "Viewport"), "Objects", "Factories");
		GameObject Factory = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Seed_Factory"));
		Factory.GetComponent<global::Factory>().Initialize( m_Uid, true);

		Factory.transform.SetParent( Parant.transform);
		Factory.transform.localPosition = new Vector3( 270, -50,0);
		Factory.name = m_Uid.ToString();
		ObjectFinder.Seek( Factory, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;
		m_Inven.onclick_Close();
	}
}
