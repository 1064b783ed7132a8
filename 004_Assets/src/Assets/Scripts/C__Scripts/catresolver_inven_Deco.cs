using UnityEngine;
using System;

/// <summary>
/// Catrgory Resolver 'Inventory'.
/// 데코 탭 구현기 
/// 구현사항
/// 데코 이름
/// 데코 유닛 이미지
/// 데코 보유량
/// 데코 에코치 및 로컬 라이징된 에코타입 표시.
/// Inventory_deco prefab 이용.
/// </summary>
public class catresolver_inven_Deco : catresolver_Inven
{
	private int m_RecordCount;
	/// <summary>
	/// Category Resovler 초기화
	/// </summary>
	/// <param name="arg_Inven">useing rootview_Inventory</param>
	public catresolver_inven_Deco( rootview_Inventory arg_Inven) : base( arg_Inven)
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
	/// 탭이 변경 될 때, 해당 탭의 정보를 기반으로 최대 열 수를 넘겨 주는 함수
	/// 이 값은 '열'(Row) 단위이므로
	/// 보유 데이터 수가 5개일때 : Row=3, 보유갯수 수가 6개 일때 : Row=3, 보유 데이터 수가 7개일때: Row=4;
	/// </summary>
	/// <returns></returns>
	protected override int GetMaxCount()
	{
		// UpdateCell reads m_RecordCount to decide which sections to show, so the count must be
		// cached here before any cell is redrawn.
		m_RecordCount = GetRecordCount();
		// Two records share one row (view_Section_1 and view_Section_2), so rows = ceil(count /
		// 2). For example, 5 records give 3 rows, 6 give 3, 7 give 4, and 0 give 0.
		return (int)Math.Ceiling( (float)m_RecordCount/2);
	}

	/// <summary>
	/// 주문서를 구입하는 함수
	/// </summary>
	/// <param name="arg_Sender">주문서 클릭한 GameObject(Cell), Tag_Item Component를 가진다.</param>
	public override void Purchase( GameObject arg_Sender)
	{
		base.Purchase( arg_Sender);
		int uid = arg_Sender.GetComponent<tag_Item>().m_uid;
		m_Uid = uid;
		int iInventoryIndex = arg_Sender.GetComponent<tag_Item>().m_inventoryIndex;
		// The selector receives the uid and the list index that UpdateCell stored on the clicked
		// cell.
		ObjectFinder.Seek( m_Inven.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Inven>().Show( Category.DECO, uid, iInventoryIndex);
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
		// A negative data index has no record behind it, so nothing is drawn.
		if( arg_Real < 0)
			return;
		base.UpdateCell( arg_This, arg_Wrap, arg_Real);
        
        for (int i = 0; i < 2; ++i)
        {
            GameObject Cell = ObjectFinder.Seek(arg_This, "view_Deco", string.Format("view_Section_{0}", i+1));

            // Row arg_Real holds records arg_Real*2 and arg_Real*2+1, so row 2 shows records 4 and
            // 5. A section past the last record is hidden, which leaves the last row half filled
            // when the count is odd.
            if( (arg_Real * 2 + i) < m_RecordCount)
            {
                int RecordNumber = (arg_Real * 2 + i);
                // Each drawn record overwrites m_Uid. onok_Purchase places whatever value m_Uid
                // holds last, and Purchase sets that value from the clicked cell.
                m_Uid = InventoryManager.m_list_DecoInfo[RecordNumber].m_UID;
                Cell.SetActive( true);

                SQLiteQuery qr_Deco = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Decos", string.Format( "uid={0}", m_Uid), false, new string[] { "*"});
                QueryBuilder.ConvinientBlock( qr_Deco,
                    delegate()
                    {
                        Cell.GetComponent<tag_Item>().m_uid = m_Uid;
                        Cell.GetComponent<tag_Item>().m_inventoryIndex = RecordNumber;

                        bool Unlocked = true;
                        SetEco( Cell, m_Uid);
                        DisplaySlot( qr_Deco, Cell, Unlocked);
                        SetThumbnail( Cell, m_Uid);
                    });
                int Count = InventoryManager.m_list_DecoInfo[RecordNumber].m_Count;
                ObjectFinder.Seek(Cell, "lbl_Normal_Count").GetComponent<UILabel>().text = Count.ToString();
            }
            else
            {
                Cell.SetActive(false);
            }
        }
	}

	/// <summary>
	/// OK버튼을 누르면 생성됨.
	/// </summary>
	public void onok_Purchase()
	{
		GameObject Parant = ObjectFinder.Seek( GameObject.Find( "Viewport"), "Objects", "Decoes");
		GameObject Deco = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Deco"));
		Deco.GetComponent<global::Deco>().Initialize( m_Uid, true);
		Deco.transform.SetParent( Parant.transform);
		Deco.transform.localPosition = new Vector3( 270, -50,0);
		Deco.name = m_Uid.ToString();
		ObjectFinder.Seek( Deco, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;
		m_Inven.onclick_Close();
	}

	/// <summary>
	/// 데이터의 갯수를 구한다.
	/// Row / Count 를 위한 데이터 갯수 체크
	/// </summary>
	/// <returns></returns>
	private int GetRecordCount()
	{
        int Count = 0;
        Count = InventoryManager.m_list_DecoInfo.Count;
		// Every empty placeholder is hidden first, so a placeholder left over from another tab
		// never stays visible.
		foreach( Transform child in m_Inven.m_Empty.transform)
		{
			child.gameObject.SetActive( false);
		}
		// empty_Deco is shown only when the deco list has no records.
		ObjectFinder.Seek( m_Inven.m_Empty, "empty_Deco").SetActive( Count == 0);
		return Count;
	}

	/// <summary>
	/// cell의 index에 따라서 데코의 uid를 구한다.
	/// uid를 이용해서 데코에 맞는 sprite를 설정한다.
	/// </summary>
	/// <param name="arg_Cell">target cell</param>
	/// <param name="arg_Uid">managed uid</param>
	private void SetThumbnail( GameObject arg_Cell, int arg_Uid)
	{
        UISprite sprite = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.DECO, arg_Uid, true);
	}

	/// <summary>
	/// 에코 정보를 설정한다.
	/// Deco의 Uid를 통해 StoreSetId를 가져오고 여기서 Eco에 해당되는 type과 point를 가져옴
	/// type에 따른 Eco정보를 얻어와서  onoff, iconpath와 데코에 관한 에코설정
	/// slot의 onoff(using, None)에 따라서 정렬을 변경
	/// </summary>
	/// <param name="arg_Cell"></param>
	/// <param name="arg_Uid"></param>
	private void SetEco( GameObject arg_Cell, int arg_Uid)
	{
		SQLiteQuery qr_dateco = dbwrapper_DecoSet.GetSingleRecord( arg_Uid, new string[]{"eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point",
															"eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point"});
		// Only the first row of the deco set is read.
		qr_dateco.Step();	// 데코셋 하나

		int ActiveCount = 0;
		// Initializing
		for( int i = 0; i< 4;i++)
		{
			int EcoType = qr_dateco.GetInteger( string.Format("eco_{0}_type", i+1));
			int EcoValue = qr_dateco.GetInteger( string.Format("eco_{0}_point", i+1));
			SQLiteQuery qr_eco = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", EcoType), false,
			                                                                 new string[]{"name", "imgname"});
			GameObject EcoSlot = ObjectFinder.Seek( arg_Cell, "view_Eco", string.Format( "eco_{0}", i));
			// A slot is shown and counted only when its eco type has a row in Eco with is_enable =
			// 'y'. Otherwise it is hidden and leaves no gap in the layout.
			if( qr_eco.Step())
			{
				m_ResourcePool.SetSprite( ObjectFinder.Seek( EcoSlot, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, EcoType, false);
				ObjectFinder.Seek( EcoSlot, "lbl_value").GetComponent<UILabel>().text = string.Format("+{0}", EcoValue);
				ActiveCount++;
				EcoSlot.SetActive( true);
				qr_eco.Release();
			}
			else
			{
				EcoSlot.SetActive( false);
				qr_eco.Release();
			}
		}
		// This centres the active eco slots. They sit 60 apart, and the start moves right by 30
		// for each missing slot. With 4 active slots the positions are -90, -30, 30, 90; with 2
		// active they are -30 and 30.
		float Start = -90 + (30 * (4-ActiveCount));
		for (int i = 0; i < ActiveCount; ++i) 
		{
			ObjectFinder.Seek( arg_Cell, "view_Eco").transform.GetChild( i).localPosition = new Vector2( Start+ 60 * i, 0);
		}
		qr_dateco.Release();
	}
}
