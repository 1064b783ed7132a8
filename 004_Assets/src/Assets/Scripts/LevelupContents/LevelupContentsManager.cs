/*
 * Detects content unlocked by a progress event and shows it in a popup. Each public entry point
 * turns its event into one or two condition strings, such as "lv>=5" for a level event, and hands
 * them to Scan. Scan walks the EnabledContentsList table and reads each table it names through
 * that row's filter. It keeps rows whose condition columns mention one of the event strings and
 * whose conditions all pass ConditionChecker, and turns each kept row into an EnabledContent
 * through SetContents. The static collections are rebuilt on every Scan and passed to the
 * rootview_EnabledContents prefab when anything was found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LevelupContentsManager
{
    /// <summary>
    /// Contents found by the current Scan, in the order SetContents added them; cleared at the
    /// start of each Scan.
    /// </summary>
    static List<EnabledContent> m_list_Contents;
    /// <summary>
    /// Popup rows built from m_list_Contents: one single-item list per non-resource content,
    /// followed by one list holding every resource content.
    /// </summary>
    static List<List<EnabledContent>> m_list_List;
    /// <summary>
    /// Number of contents added per ContentType during the current Scan; it is passed to the popup
    /// together with the rows.
    /// </summary>
    static Dictionary<EnabledContent.ContentType, int> m_dic_Count;

    /// <summary>
    /// 유저의 레벨업 조건 체크
    /// </summary>
    /// <param name="arg_Level">현재 레벨</param>
    public static void UserLevelUp( int arg_Level )
    {
        Debug.Log( "UserLevelUp" );

        // The string must match the text stored in a content table's condition column exactly,
        // because IsValidRow compares with Equals; level 5 gives "lv>=5".
        string[] i_Conditions = new string[1]
        {
            string.Format("lv>={0}", arg_Level),
        };
        Scan( i_Conditions );
    }

    /// <summary>
    /// 건축물의 건설이 완료되는 시점에서 조건 체크
    /// </summary>
    /// <param name="arg_Uid">건물UID</param>
    public static void MandBuildComplete( int arg_Uid )
    {
        // Building UID 12 gives "mand12>=1".
        string[] i_Conditions = new string[1]
        {
            string.Format("mand{0}>=1", arg_Uid),
        };
        Scan( i_Conditions );
    }

    /// <summary>
    /// 공장의 건설이 완료되는 시점에서 조건 체크
    /// </summary>
    /// <param name="arg_Uid">공장UID</param>
    public static void FactoryBuildComplete( int arg_Uid )
    {
        // Factory UID 7 gives "factory7>=1".
        string[] i_Conditions = new string[1]
        {
            string.Format("factory{0}>=1", arg_Uid),
        };

        string i_Name = null;
        SQLiteQuery query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Factories", string.Format("uid = {0}",arg_Uid), false, "name" );
        if( query.Step() )
        {
            i_Name = query.GetString( "name" );
        }
        // The query is released whether or not a row was found.
        query.Release();
        
        Scan( i_Conditions );
    }

    /// <summary>
    /// 건축물의 레벨업이 완료되는 시점에서 조건 체크
    /// </summary>
    /// <param name="arg_Uid">건물UID</param>
    /// <param name="arg_Level">건물의 레벨</param>
    public static void MandLevelup( int arg_Uid, int arg_Level )
    {
        // Two strings let a row match either a condition on this building's level, e.g.
        // "mandlv12>=3" for UID 12 at level 3, or one on any building reaching that level,
        // "mandlv>=3".
        string[] i_Conditions = new string[2]{
            string.Format( "mandlv{0}>={1}", arg_Uid, arg_Level ),
            string.Format( "mandlv>={0}", arg_Level ),
        };
        Scan( i_Conditions );
    }

    /// <summary>
    /// 배 창고 증축 성공시 조건 체크
    /// </summary>
    /// <param name="arg_Level">증축시 상승시킬 레벨</param>
    public static void TownhallLevelup( int arg_Level )
    {
        // The condition carries the level the storage has been raised to; level 2 gives
        // "townlv>=2".
        string[] i_Conditions = new string[1]{
            string.Format( "townlv>={0}", arg_Level ),
        };
        Scan( i_Conditions );
    }

    private static void Scan( string[] arg_Conditions )
    {
        // 이전에 추가된 콘텐츠 삭제
        if( m_list_Contents == null )
        {
            m_list_Contents = new List< EnabledContent >();
        }
        else
        {
            m_list_Contents.Clear();
        }

        // All three collections are static and shared between calls, so each Scan clears the
        // previous result first; without this a second event would show earlier unlocks again.
        if( m_list_List == null )
        {
            m_list_List = new List<List<EnabledContent>>();
        }
        else
        {
            m_list_List.Clear();
        }

        if( m_dic_Count == null )
        {
            m_dic_Count = new Dictionary<EnabledContent.ContentType, int>();
        }
        else
        {
            m_dic_Count.Clear();
        }
        
        // 체크 리스트: 리스트에 명시된 테이블을 체크
        SQLiteQuery qr_List = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "EnabledContentsList", string.Format( "" ) );

        // Each row of EnabledContentsList names a table to check (tablename), a filter for it
        // (selectfilter), how many condition columns it has (conditioncount), a format string
        // naming those columns (columnformat), and the description shown for its contents.
        while( qr_List.Step() )
        {
            string i_TableName = qr_List.GetString("tablename");
            // qr_List stays on its current row while the target table is read, so its columns stay
            // available to IsValidRow, IsValidCondition and SetContents for every target row.
            SQLiteQuery qr_Target = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, i_TableName, qr_List.GetString("selectfilter") );

            while( qr_Target.Step() )
            {
                // 조건 리스트에 포함된 유효한 레벨업 사항인지 체크
                if( IsValidRow( qr_Target, qr_List.GetInteger("conditioncount"), qr_List.GetString("columnformat"), arg_Conditions ) )
                {
                    // 조건 체크: 리스트에 명시된 조건이 모두 성립하는지 체크
                    if( IsValidCondition( qr_Target, qr_List.GetInteger("conditioncount"), qr_List.GetString("columnformat") ) )
                    {
                        // A row is added only when the event concerns it and every one of its
                        // conditions holds now; a row with "lv>=5" and "townlv>=2" needs both to
                        // pass even when only the level event fired.
                        SetContents( qr_List, qr_Target );
                    }
                }
            }

            // Each target query is released before the next list row opens its own.
            qr_Target.Release();
        }

        qr_List.Release();

        List<EnabledContent> i_List = new List< EnabledContent >();
        foreach( EnabledContent content in m_list_Contents )
        {
            // Resources go into i_List, which is appended after all single rows; two buildings and
            // three resources give three rows: [b1], [b2], [r1, r2, r3].
            if( content.m_Type == EnabledContent.ContentType.RESOURCE )
            {
                // 자원은 개별로 add되지 않고 묶어서 1개 row에 add
                i_List.Add( content );
            }
            else
            {
                // 자원이 아닌것은 개별로 add
                List<EnabledContent> i_ChildList = new List<EnabledContent>();
                i_ChildList.Add( content );

                m_list_List.Add( i_ChildList );
            }
        }

        // Without this check an empty resource row would be appended when no resource was
        // unlocked.
        if( i_List.Count > 0 )
        {
            m_list_List.Add( i_List );
        }

        // 1개 이상의 해금 컨텐츠가 생성된 경우, rootview_EnabledContents 생성
        if( m_list_Contents.Count > 0 )
        {
            // The popup is created only when at least one content was added; it is loaded from
            // Resources, given the rows and counts, and then shown.
            GameObject i_Obj = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Rootviews/rootview_EnabledContents") );
            i_Obj.GetComponent<rootview_EnabledContents>().SetData(m_list_List, m_dic_Count);
            i_Obj.GetComponent<rootview_EnabledContents>().Show();
        }
    }

    /// <summary>
    /// 체크할 내용이 조건 리스트에 포함된 유효한 레벨업 사항인지 체크
    /// </summary>
    /// <param name="arg_TargetQuery">체크할 테이블의 row</param>
    /// <param name="arg_ConditionCount">체크할 레벨업 조건 수</param>
    /// <param name="arg_ColumnFormat">체크할 레벨업 조건 컬럼 포맷</param>
    /// <param name="arg_Conditions">이번에 설정된 조건 리스트</param>
    private static bool IsValidRow( SQLiteQuery arg_TargetQuery, int arg_ConditionCount, string arg_ColumnFormat, string[] arg_Conditions )
    {
        // Returns true when any condition column of the row equals any of the event's strings. The
        // loops do not stop early, which does not change the result. With conditioncount 0 the
        // loop never runs and the row is rejected.
        bool isValid = false;

        // 체크할 레벨업 조건 수만큼 loop
        for( int i = 1; i <= arg_ConditionCount; i++ )
        {
            // 대상 테이블에 명시된 레벨업 조건 컬럼명에 맞는 조건을 db에서 가져옴
            string i_Condition = arg_TargetQuery.GetString( string.Format(arg_ColumnFormat, i) );

            // Column names come from formatting columnformat with 1 to conditioncount; a format
            // such as "cond{0}" with a count of 2 reads cond1 and cond2.
            foreach( string param in arg_Conditions )
            {
                if( param.Equals( i_Condition ) )
                {
                    isValid = true;
                }
            }
        }

        return isValid;
    }

    /// <summary>
    /// 조건 체크: 리스트에 명시된 조건이 모두 성립하는지 체크
    /// </summary>
    /// <param name="arg_TargetQuery">체크할 테이블의 row</param>
    /// <param name="arg_ConditionCount">체크할 레벨업 조건 수</param>
    /// <param name="arg_ColumnFormat">체크할 레벨업 조건 컬럼 포맷</param>
    private static bool IsValidCondition( SQLiteQuery arg_TargetQuery, int arg_ConditionCount, string arg_ColumnFormat )
    {
        // Starts true, so a row with conditioncount 0 passes; the loop stops at the first
        // condition that fails.
        bool isValid = true;

        // 체크할 레벨업 조건 수만큼 loop
        for( int i = 1; i <= arg_ConditionCount; i++ )
        {
            // 대상 테이블에 명시된 레벨업 조건 컬럼명에 맞는 조건을 db에서 가져옴
            string i_Condition = arg_TargetQuery.GetString( string.Format(arg_ColumnFormat, i) );
            // Each stored condition string is handed to ConditionChecker.Check, and a single false
            // result rejects the row.
            bool result = ConditionChecker.Check( i_Condition );
            if( result == false )
            {
                isValid = false;
                break;
            }
        }
        return isValid;
    }

    private static void SetContents( SQLiteQuery qr_List, SQLiteQuery qr_Target )
    {
        // Display fields and the click action are chosen by the list row's table name. After the
        // switch the content is added and counted, except when a DecoSets or TileSets row is
        // already unlocked and the method returns early. Values used by click handlers are copied
        // into locals first, because the handlers run after the queries are released.
        EnabledContent i_EC =  new EnabledContent();
        switch( qr_List.GetString("tablename") )
        {
            case "BasicFactoriesConstructing":      // 1. 기본 공장 건설
                {
                    i_EC.m_Type = EnabledContent.ContentType.BUILDING;

                    i_EC.m_Title = TextConvertor.Load( 2904 );  // 건축물
                    // Text 2908 is formatted with the row's level and name.
                    i_EC.m_Name = string.Format( TextConvertor.Load( 2908 ), qr_Target.GetInteger("lv"), qr_Target.GetString("name") );             // 기본 공장( Lv.99 )
                    i_EC.m_Desc = qr_List.GetString( "description" );       // desc
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.BASICFACTORY;
                    i_EC.m_SpriteId = qr_Target.GetInteger("basic_factory_id");

                    int i_Uid = qr_Target.GetInteger("basic_factory_id");
                    // Only a level-1 row makes the click handler try to open the factory.
                    bool isFirstLevel = qr_Target.GetInteger("lv") == 1 ? true : false;
                    i_EC.m_OnClick_Main = () => {
                        // The factory object is looked up by the name "BasicFactory_" plus its UID
                        // under Viewport, Objects, BasicFactories.
                        GameObject i_Obj = ObjectFinder.Seek( GameObject.Find("Viewport"), "Objects", "BasicFactories", string.Format( "BasicFactory_{0}", i_Uid ) );
                        if( isFirstLevel )
                        {   // Lv.1 일때만, 현재 Open 상태가 아니면 Open 시도.
                            i_Obj.GetComponent<BasicFactory>().OnClick_Open();
                        }

                        GameObject i_Tmp = GameObject.Find("cam_Main");
                        i_Tmp.GetComponent<cam_Main>().DontMoveCam();

                        float i_Dist = Vector2.Distance( i_Tmp.transform.position, i_Obj.transform.position );

                        // Tween time grows with distance: a camera 2000 units away moves for 2
                        // seconds.
                        float i_Time = i_Dist * 0.001f;
                        // The camera targets a point 160 units above the factory's local position.
                        Vector2 i_pos = new Vector2( i_Obj.transform.localPosition.x, i_Obj.transform.localPosition.y + 160f );
                        iTween.MoveTo(i_Tmp, iTween.Hash("x", i_pos.x, "y", i_pos.y , "time" , i_Time ) );
                    };
                    break;
                }

            case "DecoSets":                        // 2. 장식 아이템 판매
                {
                    // Returning here skips both the add and the count, so an already unlocked deco
                    // set produces no popup entry.
                    if( InventoryManager.m_listUnlock_DecoSet.Contains( qr_Target.GetInteger("uid") ) )
                        return;

                    int i_Id = qr_Target.GetInteger("uid");

                    i_EC.m_Type = EnabledContent.ContentType.SHOP;

                    i_EC.m_Title = TextConvertor.Load( 2901 );  // 상점
                    i_EC.m_Name = qr_Target.GetString("name");             // 장식·테마 #
                    i_EC.m_Desc = qr_List.GetString( "description" );       // desc
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.DECO;
                    i_EC.m_SpriteId = i_Id;

                    i_EC.m_OnClick_Main = () =>
                    {
                        // Opens the store, switches the tab visuals and the tab to DECO, then
                        // shows this set's detail; each call looks up rootview_Store under UI
                        // again.
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().Show();
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTabVisual( Category.DECO );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTab( Category.DECO );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ShowDetail( Category.DECO, i_Id );
                    };

                    // Marks the deco shop as having something new.
                    NewManager.SetNewIcon( NewManager.Type.SHOP_DECO, true );
                    break;
                }

            case "Factories":                       // 3. 생산 건물 판매
                {
                    int i_Id = qr_Target.GetInteger("uid");

                    i_EC.m_Type = EnabledContent.ContentType.SHOP;

                    i_EC.m_Title = TextConvertor.Load( 2901 );  // 상점
                    // Text 2910 is formatted with the factory name.
                    i_EC.m_Name = string.Format( TextConvertor.Load( 2910 ), qr_Target.GetString("name") );             // '~~~' 공장
                    i_EC.m_Desc = qr_List.GetString( "description" );                               // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.FACTORY;
                    i_EC.m_SpriteId = i_Id;

                    i_EC.m_OnClick_Main = () =>
                    {
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().Show();
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTabVisual( Category.FACTORY );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTab( Category.FACTORY );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ShowDetail( Category.FACTORY, i_Id );
                    };

                    // Marks the factory shop as having something new.
                    NewManager.SetNewIcon( NewManager.Type.SHOP_FACTORY , true );
                    break;
                }

            case "Treasures":                       // 4. 보물 등장
                {
                    i_EC.m_Type = EnabledContent.ContentType.TREASURE;

                    i_EC.m_Title = TextConvertor.Load( 2902 );  // 보물
                    i_EC.m_Name = string.Format("{0}", qr_Target.GetString("name") );     // 보물 '새로운 보물'
                    i_EC.m_Desc = qr_List.GetString( "description" );     // desc
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.TILE;
                    // Treasures always use sprite 0 of the TILE atlas.
                    i_EC.m_SpriteId = 0;

                    i_EC.m_OnClick_Main = () => {
                        Transform i_Viewport = ObjectFinder.Seek( GameObject.Find("UI") ).transform;

                        GameObject i_Obj = (GameObject)GameObject.Instantiate( Resources.Load( "Prefabs/Rootviews/rootview_Treasure" ) );
                        // The treasure view is parented under the transform returned by
                        // ObjectFinder.Seek for the UI object.
                        i_Obj.transform.SetParent( i_Viewport );
                        i_Obj.GetComponent<rootview_Treasure>().Show();
                    };

                    // Marks treasures as having something new.
                    NewManager.SetNewIcon( NewManager.Type.TREASURE_NEW, true );
                    break;
                }

            case "FactoryResources":                // 5. 자원 판매 #101 철
                {
                    // RESOURCE contents are grouped into one shared popup row by Scan.
                    i_EC.m_Type = EnabledContent.ContentType.RESOURCE;

                    i_EC.m_Title = TextConvertor.Load( 2903 );  // 자원
                    i_EC.m_Name = DBWrapper.GetResourceName( qr_Target.GetInteger("uid") ); // #101 철
                    i_EC.m_Desc = qr_List.GetString( "description" );       // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.RESOURCE;
                    i_EC.m_SpriteId = qr_Target.GetInteger("uid");

                    // 이 자원을 생산할 수 있는 공장의 uid
                    int i_Fuid = 0;
                    // Every Factories row is read, and its product_1_uid through product_8_uid
                    // columns are compared with this resource's uid.
                    SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Factories", "" );
                    while( qr.Step() )
                    {
                        for( int i = 1; i <= 8; i++ )
                        {
                            if( qr.GetInteger( string.Format( "product_{0}_uid", i ) ) == qr_Target.GetInteger("uid") )
                            {
                                i_Fuid = qr.GetInteger("uid");
                                // The break leaves only the column loop, so the row loop continues
                                // and the last matching factory in query order wins; i_Fuid stays
                                // 0 when none produces the resource.
                                break;
                            }
                        }
                    }
                    qr.Release();

                    i_EC.m_OnClick_Main = () => {
                        bool IsFoundFactoryOnVp = false;

                        // '자원' detail popup 이동
                        Transform myFactories = ObjectFinder.Seek( GameObject.Find("Viewport"), "Objects", "Factories" ).transform;
                        foreach( Transform child in myFactories )
                        {
                            // Placed factories are matched by a GameObject name equal to the
                            // factory uid as text.
                            if( child.gameObject.name.Equals( i_Fuid.ToString() ) )
                            {
                                child.GetComponent<Factory>().OnClick_MainCollider();
                                IsFoundFactoryOnVp = true;
                                break;
                            }
                        }

                        // When the factory is not placed, the store opens on its detail instead;
                        // when no factory produces the resource (i_Fuid 0), the click does
                        // nothing.
                        if( IsFoundFactoryOnVp == false && i_Fuid > 0 )
                        {
                            ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().Show();
                            ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTabVisual( Category.FACTORY );
                            ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTab( Category.FACTORY );
                            ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ShowDetail( Category.FACTORY, i_Fuid );
                        }
                    };
                    break;
                }

            case "TileSets":                        // 6. 정원 테마 타일 판매
                {
                    // Returning here skips both the add and the count for tile sets already in the
                    // unlock list.
                    if( InventoryManager.m_listUnlock_TileSet.Contains( qr_Target.GetInteger("uid") ) )
                        return;

                    int i_Id = qr_Target.GetInteger("uid");

                    i_EC.m_Title = TextConvertor.Load( 2901 );  // 상점
                    i_EC.m_Type = EnabledContent.ContentType.SHOP;

                    // Text 2911 is formatted with the tile set name.
                    i_EC.m_Name = string.Format( TextConvertor.Load( 2911 ), qr_Target.GetString("name") );               // '~~~' 테마
                    i_EC.m_Desc = qr_List.GetString( "description" );       // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.TILESET;
                    i_EC.m_SpriteId = qr_Target.GetInteger("uid");

                    i_EC.m_OnClick_Main = () => {
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().Show();
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTabVisual( Category.TILE );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ChangeTab( Category.TILE );
                        ObjectFinder.Seek( GameObject.Find("UI"), "rootview_Store" ).GetComponent<rootview_Store>().ShowDetail( Category.TILE, i_Id );
                    };
                    // Marks the tile shop as having something new.
                    NewManager.SetNewIcon( NewManager.Type.SHOP_TILE , true );
                    break;
                }

            case "Townhall":                        // 7. 정원 배 창고 증축 (타운홀)
                {
                    i_EC.m_Type = EnabledContent.ContentType.BUILDING;

                    i_EC.m_Title = TextConvertor.Load( 2904 );  // 건축물
                    // Text 2912 is formatted with the townhall level.
                    i_EC.m_Name =string.Format( TextConvertor.Load( 2912 ), qr_Target.GetInteger("lv") );               // '배 창고 Lv.99'
                    i_EC.m_Desc = qr_List.GetString( "description" );       // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.TOWNHALL;
                    // The sprite id is the number after the first underscore of the ani column; a
                    // value like "a_3" gives 3.
                    i_EC.m_SpriteId = int.Parse( qr_Target.GetString("ani").Split('_')[1] );

                    i_EC.m_OnClick_Main = () => {
                        Transform myFactories = ObjectFinder.Seek( GameObject.Find("Viewport"), "Objects", "Houses" ).transform;
                        foreach( Transform child in myFactories )
                        {
                            // The first child under Houses flagged m_IsTownHall receives the
                            // click.
                            if( child.GetComponent<House>().m_IsTownHall )
                            {   // townhall
                                child.GetComponent<Townhall>().Onclick_MainCollider();
                                break;
                            }
                        }
                    };
                    // Marks the townhall as having something new.
                    NewManager.SetNewIcon( NewManager.Type.TOWNHALL , true );
                    break;
                }

            case "TreasureHallGrade":               // 8. 보물 대장간 레벨
                {
                    i_EC.m_Type = EnabledContent.ContentType.BUILDING;

                    i_EC.m_Title = TextConvertor.Load( 2904 );  // 건축물
                    i_EC.m_Name = TextConvertor.Load( 2913 );               // '보물 대장간'
                    i_EC.m_Desc = qr_List.GetString( "description" );       // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.BUILDING;
                    // The treasure hall uses sprite 1 of the BUILDING atlas.
                    i_EC.m_SpriteId = 1;
                    
                    i_EC.m_OnClick_Main = () =>
                    {
                        Transform myTavern = ObjectFinder.Seek( GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern" ).transform;
                        // The click is forwarded to the Tavern object under Viewport, Objects,
                        // Buildings.
                        myTavern.GetComponent<Tavern>().Onclick_MainCollider();
                    };

                    // Marks the treasure upgrade as having something new.
                    NewManager.SetNewIcon( NewManager.Type.TREASURE_UPGRADE, true );
                    break;
                }

            case "MerchantWandererHouse":           // 9. 방랑상인 집 레벨
                {
                    i_EC.m_Type = EnabledContent.ContentType.BUILDING;

                    i_EC.m_Title = TextConvertor.Load( 2904 );  // 건축물
                    i_EC.m_Name = TextConvertor.Load( 2914 );               // '방랑 상인의 집'
                    i_EC.m_Desc = qr_List.GetString( "description" );       // 설명..
                    i_EC.m_AtlasType = AssetResourcePool.AtlasType.BUILDING;
                    // The merchant house uses sprite 2 of the BUILDING atlas.
                    i_EC.m_SpriteId = 2;

                    i_EC.m_OnClick_Main = () =>
                    {
                        Transform myTavern = ObjectFinder.Seek( GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant" ).transform;
                        myTavern.GetComponent<WanderingMerchant>().Onclick_MainCollider();
                    };

                    // Marks the merchant upgrade as having something new.
                    NewManager.SetNewIcon( NewManager.Type.MERCHANT_UPGRADE, true );
                    break;
                }

            default:
                {
                    break;
                }
        }

        m_list_Contents.Add( i_EC );

        // Counts contents per type: two SHOP contents and one BUILDING give SHOP 2 and BUILDING 1.
        if( m_dic_Count.ContainsKey( i_EC.m_Type ) )
        {
            m_dic_Count[ i_EC.m_Type ] = m_dic_Count[ i_EC.m_Type ] + 1;
        }
        else
        {
            m_dic_Count.Add( i_EC.m_Type , 1 );
        }
    }
}
