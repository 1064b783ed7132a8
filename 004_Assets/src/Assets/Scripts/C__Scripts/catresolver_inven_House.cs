/*
 * Builds the house tab of the inventory list, where each scroll row shows two houses. On a tab
 * change the owned houses are filtered by the rank toggles in view_Option and sorted by level, and
 * the row count they give sizes the wrap content. The wrap content then calls UpdateCell for each
 * visible row, which fills each section from the Houses, HouseConstructing and HouseLevelTables
 * tables. Clicking a house opens the item selector, and the confirm handler spawns a Seed prefab
 * from a weighted random pick within the chosen house's set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Catrgory Resolver 'Inventory'.
/// 하우스 탭 구현기
/// Inventory_house prefab 이용.
/// </summary>
public class catresolver_inven_House : catresolver_Inven
{
    // 하우스 리스트
    private List<HouseInfo> m_list_Info;                       

	private GameObject m_SelectedCell;
	/// <summary>
	/// Panel holding the R_1..R_3 and N_1..N_3 toggles; GetMaxCount reads whether each toggle's
	/// Checker child is active.
	/// </summary>
	private GameObject m_Option;

    public catresolver_inven_House(rootview_Inventory arg_Inven)
        : base(arg_Inven)
	{
        // Starts empty, so UpdateCell shows no house before the first ChangeTab fills the list.
        m_list_Info = new List<HouseInfo>();
		m_Option = ObjectFinder.Seek( m_Inven.gameObject, "Root", "view_Option");
	}

	/// <summary>
	/// Category(Deco, factory, House, Sprite)에 따라 탭을 바꾸고 바뀐 탭에 맞는 카테고리를 보여준다.
	/// </summary>
	public override void ChangeTab()
	{
		// Binds UpdateCell as the wrap content's item callback before the rows are counted.
		base.ChangeTab();
		// Rebuilds m_list_Info from the current filter and returns the number of rows, not houses.
		m_CellCount = GetMaxCount();
		// Hides every empty-state marker first, so only the house tab's marker can remain visible.
		foreach( Transform child in m_Inven.m_Empty.transform)
		{
			child.gameObject.SetActive( false);
		}
		// The row count is zero exactly when no house passes the filter, because any house makes
		// the rounded-up row count at least 1.
		ObjectFinder.Seek( m_Inven.m_Empty, "empty_House").SetActive( m_CellCount == 0);
		// Sets maxIndex to m_CellCount - 1 and activates only the first m_CellCount row objects.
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
		// The selector receives the uid and list index that UpdateCell wrote into this cell's
		// tag_Item.
		ObjectFinder.Seek( m_Inven.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Inven>().Show( Category.HOUSE, uid, iInventoryIndex);
	}

	/// <param name="arg_Sender">언락하려는 셀</param>
	public override void UnLock( GameObject arg_Sender)
	{
		base.UnLock( arg_Sender);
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
		// A negative data index has no record, so the row is left as it is.
		if( arg_Real < 0)
			return;
		base.UpdateCell( arg_This, arg_Wrap, arg_Real);

        // Row r shows records 2r and 2r+1; with 5 houses, row 2 shows record 4 and hides its
        // second section.
        for (int i = 0; i < 2; ++i)
        {
            GameObject Cell = ObjectFinder.Seek(arg_This, "view_House", string.Format("view_Section_{0}", i+1));

            if ((arg_Real * 2 + i) < m_list_Info.Count)
            {
                int RecordNumber = (arg_Real * 2 + i);
                HouseInfo info = m_list_Info[RecordNumber];
                // m_Uid is a shared field overwritten per section; after a row is drawn it holds
                // the id of the last section that was shown.
                m_Uid = info.HouseId;
                Cell.SetActive(true);

                SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", m_Uid), false,
                                                                                    new string[] {   "uid","ani", "name", "mandrakeid",
            "mandrake_grade", "mandrake_class"});
                QueryBuilder.ConvinientBlock( qr_HouseSet, 
                    delegate()
                    {
                        Cell.GetComponent<tag_Item>().m_uid = m_Uid;
                        Cell.GetComponent<tag_Item>().m_inventoryIndex = RecordNumber;
                        ObjectFinder.Seek( Cell, "lbl_SetName").GetComponent<UILabel>().text = qr_HouseSet.GetString( "name");
                        bool Unlocked = true;
                        DisplaySlot( qr_HouseSet, Cell, Unlocked);

                        // 만드라 초상화 표시
                        UISprite sprface = ObjectFinder.Seek( Cell, "[mand]", "img_icon").GetComponent<UISprite>();
                        m_ResourcePool.SetSprite( sprface, AssetResourcePool.AtlasType.MAND_FACE, qr_HouseSet.GetInteger("mandrakeid"), false);
                        GameObject Class = ObjectFinder.Seek( Cell, "[group_rank]");
                        // 만드라 등급 표시
                        int Appear = qr_HouseSet.GetInteger( "mandrake_class");
                        // Class 1 gets the normal mandrake icon; any other class gets the other
                        // icon.
                        ObjectFinder.Seek( Class, "icon_class").GetComponent<UISprite>().spriteName = Appear == 1 ? "icon_mandrake_n" : "icon_mandrake_r";
                        int iCount = qr_HouseSet.GetInteger( "mandrake_grade");
                        // Centres the active stars at a spacing of 14: for grade 3, Start is -14,
                        // giving stars at -14, 0 and 14; for grade 5, they span -28 to 28.
                        float Start = -28 + (7 * (5-iCount));
                        for( int k = 0;k < 5; k++)
                        {
                            // Stars beyond the grade are hidden, but every one of the five is
                            // still repositioned.
                            Class.transform.GetChild(k).gameObject.SetActive( k < iCount);
                            Class.transform.GetChild(k).localPosition = new Vector2( Start + (14 * k), 0);
                            Class.transform.GetChild(k).GetComponent<UISprite>().spriteName = Appear == 2 ? "icon_rank_star_small" : "icon_rank_star02_small";
                        }

                        // The mand group's name label shows the owned house's level.
                        ObjectFinder.Seek(Cell, "[group_mand]", "lbl_name").GetComponent<UILabel>().text = info.Level.ToString();
                        
                        // 하우스 썸네일 설정
                        SetThumbnail( Cell, m_Uid, info.Level, info.IsBuilded);
                    });

                // 하우스 현황창 표시 
                SQLiteQuery sqrmax = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "HouseConstructing",
                                                                                string.Format("uid={0} and (lv={1} or ismaxlevel = 'Yes') order by lv asc", m_Uid, info.Level),
                                                                                false, new string[]{ "lv", "ismaxlevel"});
                // Rows come ordered by ascending lv, so the first Step reads the current level's
                // row unless only the max-level row matches.
                sqrmax.Step();
                SQLiteQuery sqrdesi = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "HouseLevelTables",
                                                                                 string.Format("level = {0}", info.Level), false, new string[]{ "required_desirability"});
                sqrdesi.Step();
                float fValue = 0;
                string RotStr = string.Empty;
                string LevStr = string.Empty;
                // A first row flagged as max level means the house is fully grown, so the gauge is
                // full and both sides of each label show the same value.
                if( sqrmax.GetString("ismaxlevel").Equals( "Yes"))
                {
                    fValue = 1;
                    RotStr = string.Format( "{0}/{1}", sqrdesi.GetInteger( "required_desirability"), sqrdesi.GetInteger( "required_desirability"));
                    LevStr = string.Format( "성장단계 {0}/{1}", info.Level, info.Level);
                }
                else
                {
                    // The gauge is desirability over the current level's requirement; for example,
                    // 30 of 60 gives 0.5.
                    fValue = (float)info.m_Desirability / sqrdesi.GetInteger("required_desirability");
                    RotStr = string.Format( "{0}/{1}", info.m_Desirability, sqrdesi.GetInteger( "required_desirability"));
                    // The second Step moves to the max-level row, so a level 2 house whose max row
                    // is lv 5 shows 2/5.
                    sqrmax.Step();
                    LevStr = string.Format( "성장단계 {0}/{1}", info.Level, sqrmax.GetInteger("lv"));
                }
                // Both cursors are released after their values are read into the strings.
                sqrmax.Release();
                sqrdesi.Release();
                ObjectFinder.Seek( Cell, "gauge_Radial").GetComponent<gauge_Radial>().prop_Value = fValue;
                ObjectFinder.Seek( Cell, "lbl_Normal_Level").GetComponent<UILabel>().text = LevStr;
                ObjectFinder.Seek( Cell, "lbl_Normal_Exp").GetComponent<UILabel>().text = RotStr;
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
        m_list_Info.Clear();

		// Index k holds the toggle for mandrake grade k+1; R is checked against classes other than
		// 1, N against class 1.
		bool[] R = new bool[3];
		bool[] N = new bool[3];

		for( int i = 0; i < 3; i++)
		{
			R[i] = ObjectFinder.Seek( m_Option, string.Format( "R_{0}", i+1), "Checker").activeSelf;
			N[i] = ObjectFinder.Seek( m_Option, string.Format( "N_{0}", i+1), "Checker").activeSelf;
		}

        m_list_Info = InventoryManager.m_list_HouseInfo.FindAll( x =>
           {
              bool select_Fillup = false;
              // With no toggle checked, the filter passes every owned house.
              if( (R[0] == false && R[1] == false && R[2] == false && N[0] == false && N[1] == false && N[2] == false))
              {
                 select_Fillup = true;
              }
              else
              {
                  // Activate 된게 있다는 것
                  SQLiteQuery q_sq_house = dbwrapper_House.GetQR_HouseInfo( x.HouseId, new string[]{"mandrake_class", "mandrake_grade"});
                  // The house's class and grade are read from the database once per owned house,
                  // each time the tab is rebuilt.
                  q_sq_house.Step();
                  if( q_sq_house.GetInteger( "mandrake_class") == 1)
                  {
                     // A grade of 1 to 3 maps to index 0 to 2; for example, a class 1, grade 2
                     // house passes only if N_2 is checked.
                     select_Fillup = N[q_sq_house.GetInteger( "mandrake_grade")-1];
                  }
                  else
                  {
                     select_Fillup = R[q_sq_house.GetInteger( "mandrake_grade")-1];
                  }
                  q_sq_house.Release();
              }
             return select_Fillup;
           });

        // Sorts by level in descending order, so the highest-level houses fill the first rows.
        m_list_Info.Sort( (x1, x2) => { return x2.Level.CompareTo( x1.Level);});
        // Two houses per row, rounded up: 5 houses give 3 rows.
        return (int)Math.Ceiling( (float)m_list_Info.Count/2);
    }

	/// <summary>
	/// House는 여러개의 Set가 존재. [SetID : UID] 여러 셋에 대해 랜덤한 Uid를 뽑고 Uid에 따른 레벨 정보를 가져온다.
	/// </summary>
	/// <param name="SetID">DB에서 불러온 Set</param>
	/// <param name="TotalRange">해당 set의 원활한 랜덤 처리를 위한 좌표 잡기용</param>
	/// <returns>특정 Set에 대한 RandomSource[]를 반환한다.</returns>
	private ArrayList GetRandomSource( int SetID, ref int TotalRange)
	{
		// Gathers every house of the set with its weight and adds each weight to TotalRange;
		// weights 10 and 30 raise it by 40, so callers start it at 0.
		ArrayList arrRetVal = new ArrayList();
		SQLiteQuery qr_QueryHouse = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Houses", string.Format("setid={0}", SetID),
		                                                                        false, new string[]{ "uid", "randomfactor"});
		while( qr_QueryHouse.Step())
		{
			RandomSource rs = new RandomSource();
			rs.m_UID = qr_QueryHouse.GetInteger( "uid");
			rs.m_RandomFactor = qr_QueryHouse.GetInteger( "randomfactor");
			TotalRange += rs.m_RandomFactor;
			arrRetVal.Add( rs);
		}
		qr_QueryHouse.Release();
		return arrRetVal;
	}

	/// <summary>
	/// cell의 index에 따라서 하우스의 uid를 구한다.
	/// House DB 테이블의 정보에 의해 해당 Uid가 건설되었는지 아닌지 판단
	/// Builded에 따라서 Sprite를 설정한다.
	/// </summary>
	/// <param name="arg_Cell">target cell</param>
	/// <param name="arg_Uid">managed uid</param>
	/// <param name="arg_Level">user building's level</param>
	/// <param name="arg_Builded">builded?</param>
	private void SetThumbnail( GameObject arg_Cell, int arg_Uid, int arg_Level, bool arg_Builded)
	{
        // The thumbnail depends on whether the house is built and on the highest construction
        // stage reached.
        UISprite image = ObjectFinder.Seek(arg_Cell, "img_Object").GetComponent<UISprite>();
		if( arg_Builded)
		{
			SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "HouseConstructing",
			                                     string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", arg_Uid, arg_Level),
			                                     false, new string[]{ "respath"});
			qr_HouseSet.Step();
			string strpath = qr_HouseSet.GetString( "respath");
			qr_HouseSet.Release();
			// A respath of the form tent_N draws entry N of the tent atlas; any other path draws
			// the house atlas entry for the uid.
			if( strpath.Split( '_')[ 0].Equals( "tent"))
			{
                m_ResourcePool.SetSprite(image, AssetResourcePool.AtlasType.TENT, int.Parse(strpath.Split('_')[1]), true);
			}
			else
			{
                m_ResourcePool.SetSprite(image, AssetResourcePool.AtlasType.HOUSE, arg_Uid, true);
			}
		}
		else
		{
            // An unbuilt house shows tent atlas entry 0.
            m_ResourcePool.SetSprite(image, AssetResourcePool.AtlasType.TENT, 0, true);
		}		
	}	

	/// <summary>
	/// OK버튼을 누르면 생성됨.
	/// </summary>
	public void onconfirm_Purchase()
	{
		// The chosen house is read from m_SelectedCell's tag_Item, and only its set id is used for
		// the pick.
		int iUid = m_SelectedCell.GetComponent<tag_Item>().m_uid;
		int iSetid = 0;
		int Total = 0;
		
		GameObject Parant = ObjectFinder.Seek( GameObject.Find( "Viewport"), "Objects", "Houses");
		GameObject SeedGO = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Seed"));

		SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", iUid),
		                                                          false, new string[]{ "setid", "cost"});
		qr_HouseSet.Step();
		iSetid = int.Parse( qr_HouseSet.GetString("setid"));
		// Total starts at 0 and ends as the sum of the set's random factors, which is the range
		// passed to PickOne.
		ArrayList arrRs = GetRandomSource( iSetid, ref Total);
		
		RandomSource rs = RandomUtil.PickOne( Total, arrRs);
		// The spawned seed is initialised with the uid drawn from the set, not with the clicked
		// uid.
		SeedGO.GetComponent<House>().Initialize( rs.m_UID);
		SeedGO.transform.SetParent( Parant.transform);
		SeedGO.transform.localPosition = new Vector3( 270, -50,0);
		SeedGO.name = rs.m_UID.ToString();

		// Raises the seed's animation renderer to sorting order 24500.
		ObjectFinder.Seek( SeedGO, "AniClip").GetComponent<Renderer>().sortingOrder = 24500;
		LogMessage.Print( rs.m_UID.ToString());
		// Hides the inventory object directly instead of calling onclick_Close.
		m_Inven.gameObject.SetActive( false);
	}

	/// <summary>
	/// 마땅한 처리를 하고 있지 않습니다.
	/// </summary>
	public void oncanel_Purchase()
	{
	}
}
