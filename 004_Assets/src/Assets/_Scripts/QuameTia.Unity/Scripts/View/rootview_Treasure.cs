/*
 * Drives the tavern's treasure-hunt view. Show builds the greeting window, or the upgrade panel
 * when the tavern is below level 1, and toggles map UI around it, while Hide undoes those toggles
 * and resets the building's sorting order. The click handlers switch between the menu, the map and
 * the detail panels for an area. Which panel Onclick_SelectInfo opens depends on the area's
 * TreasureState. Initialize runs its body once and is also called from Show when needed.
 */
using UnityEngine;

public class rootview_Treasure : View
{
	Tavern		m_Tavern;

	int[]		m_map_KeyArray;
	bool		m_Initialized;

	/// <summary>
	/// Guarded by m_Initialized, so repeated calls do nothing. It caches the tavern and initializes
	/// the area, stage and completion panels once.
	/// </summary>
	public override void Initialize( bool arg_ApplySub = false )
	{
		if( m_Initialized )
			return;

		m_Initialized = true;

		m_Prefab = true;

		RootviewDictionary.Treasure = this;

		m_Tavern = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern" ).GetComponent<Tavern>();

		ObjectFinder.Seek(gameObject, "Root", "view_Area").GetComponent<view_TreasureProgress>().Initialize();
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Detail").GetComponent<view_TreasureStage>().Initialize();
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Complete").GetComponent<view_TreasureComplete>().Initialize();
	}

	public override void Show( params object[] arg_Params )
	{
		// The parameters are not passed to the base Show.
		base.Show( );

		if( !m_Initialized )
		{
			Initialize( false );
		}

		GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1.0f;

		gameObject.SetActive ( true );

		VirtualUI.SetUpgradeVUI(true);
		MapManager.EnableQuestButton( false , true );
		MandrakeManager.SetActiveQuestIcon( false );


		ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "view_title").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive( true );

		// 건물 Renderer 
		ObjectFinder.Seek(GameObject.Find("Buildings"), "Tavern", "AniClip" ).GetComponent<Renderer>().sortingOrder = 24500;

		bool tData = PlayerPrefs.GetInt("new_ui_TREASURE_NEW") == 1;
		ObjectFinder.Seek(gameObject, "Root", "view_menu","New").SetActive( tData );

		// Below level 1 the menu stays hidden and only the upgrade panel is shown, so the greeting
		// window is not set up.
		if( m_Tavern.prop_Level < 1)
		{
			// disable all stuffs and enable upgrade panel
			ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive( false );
			ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").GetComponent<view_TreasureUpgrading>().Show();
		}
		else
		{
			// enable all stuffs and disable upgrade panel
			ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive( true );
			ObjectFinder.Seek(gameObject, "Root", "view_Upgrade").SetActive( false );
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo", "[group_inven]").SetActive( true );
			
			// 대화창 세팅

			// 창 세팅
			ctl_Window_Request ctl_request = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").GetComponent<ctl_Window_Request>();
			ctl_request.Initialize();

			SQLiteQuery qrNpc = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid = {0}", 1), false, "*" );
			qrNpc.Step();

			ctl_request.SetCharacterName( qrNpc.GetString("name") );
			// Random.Range on ints excludes the upper bound, so this picks greeting_1, greeting_2
			// or greeting_3.
			ctl_request.SetComment( qrNpc.GetString( string.Format("greeting_{0}", UnityEngine.Random.Range(1,4)) ));

			// 얼굴 이미지
			
			string img_portrait		= qrNpc.GetString("char_img");
			UITexture img_charactor = ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request", "portrait").GetComponent<UITexture>();
			Undisposables.m_ResourcePool.ReadIllust( img_portrait, img_charactor );

			qrNpc.Release();
		}



		// Tavern 의 터치시 맵을 미리 보여주기.
		if( m_Tavern.m_SelectAfterShow != null )
		{
			Onclick_TreasureHunt();
			Onclick_SelectInfo( m_Tavern.m_SelectAfterShow );
			m_Tavern.m_SelectAfterShow = null;
		}
	}


	/// <summary>
	/// Refreshes the map and the stage panel. Onclick_TreasureHunt calls this before it shows the
	/// map.
	/// </summary>
	public void Refresh()
	{
		ObjectFinder.Seek(gameObject, "Root", "view_Map").GetComponent<view_TreasureMap>().Refresh();
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Detail").GetComponent<view_TreasureStage>().Refresh();
	}
	
	/// <summary>
	/// Reads NPC 1's dialog_list, which must hold at least three comma-separated integers:
	/// foreground, company and background. The view is hidden while the dialog runs, and the end
	/// callback shows it again and reapplies the HUD state.
	/// </summary>
	public void Onclick_Talk()
	{
		// dialog 호출
		SQLiteQuery qrNpc = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid={0}", 1), false, "dialog_list" );
		qrNpc.Step();
		
		string tmp = qrNpc.GetString("dialog_list");
		string[] tmpSplit = tmp.Split( new char[] {','} );
		int foreground = int.Parse( tmpSplit[0] );
		int company = int.Parse( tmpSplit[1] );
		int background = int.Parse( tmpSplit[2] );
		qrNpc.Release();

		gameObject.SetActive( false );

		rootview_Dialog	rootview_dialog = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Dialog").GetComponent<rootview_Dialog>();
		rootview_dialog.ShowDialog( foreground , company , true, null, background );
		rootview_dialog.m_OnEnd = delegate 
		                           {
			gameObject.SetActive( true );
			
			MapManager.Show_MainUI( false , "none");
			MapManager.EnableQuestButton( false , true );
			MandrakeManager.SetActiveQuestIcon( false );
			
			GameObject UserInfo = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo");
			UserInfo.SetActive(true);
			ObjectFinder.Seek(UserInfo, "[group_user_info]").SetActive(false);
			
		};
	}
	
	public void Onclick_TreasureHunt()
	{
		// NEW Icon Off
		NewManager.SetNewIcon( NewManager.Type.TREASURE_COMPLETE , false );
		
		// 메뉴 숨기기
		ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive( false );
		ObjectFinder.Seek(gameObject, "Root", "view_title").SetActive( false );


		// 정보 갱신
		Refresh();
		ObjectFinder.Seek(gameObject, "Root", "view_Map").GetComponent<view_TreasureMap>().Show();
	}

	/// <summary>
	/// Turns back on the menu, title and request window that Onclick_TreasureHunt hid.
	/// </summary>
	public void Onclick_ReturnFromMap()
	{
		ObjectFinder.Seek(gameObject, "Root", "view_menu").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "view_title").SetActive( true );
		ObjectFinder.Seek(gameObject, "Root", "ctl_Window_Request").SetActive( true );
	}

	public void TreasureHuntFinished( TreasureInfo arg_Info )
	{
		// 탐험 완료시 출력
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Complete").GetComponent<view_TreasureComplete>().Show( arg_Info );
	}

	
	// 창 열기 Click
	public void Onclick_SelectInfo( TreasureInfo arg_Info )
	{
		switch( arg_Info.m_State )
		{
		case TreasureState.LOCKED :						// 잠긴 필드 - 터치 불가.
			break;
		case TreasureState.AVAILABLE :					// 도전 가능한 필드 - 진입.
			ObjectFinder.Seek(gameObject, "Root", "view_Area").GetComponent<view_TreasureProgress>().Show( arg_Info );
			break;
		case TreasureState.EXPLORING :					// 진행 중인 탐험 영역
			ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Detail").GetComponent<view_TreasureStage>().Show( arg_Info );
			break;
		case TreasureState.COMPLETED :					// 탐험이 끝난 영역
			ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Complete").GetComponent<view_TreasureComplete>().Show( arg_Info );
			break;
		case TreasureState.FULL :						// 도전이 완려된 영역
			break;
		case TreasureState.UNAVAILABLE :				// 기본 상태
			break;
		default :
			break;
		}
	}


	/// <summary>
	/// Reverses what Show enabled, closes every sub-panel and gives the tavern animation a lower
	/// sorting order than the one Show sets.
	/// </summary>
	public override void Hide()
	{
		base.Hide();

		VirtualUI.SetUpgradeVUI(false);
		MapManager.EnableQuestButton( true , true );
		MandrakeManager.SetActiveQuestIcon( true );

		ObjectFinder.Seek(gameObject, "Root", "view_Area").SetActive(false);
		ObjectFinder.Seek(gameObject, "Root", "view_Map").SetActive(false);
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Detail").SetActive(false);
		ObjectFinder.Seek(gameObject, "Root", "view_Tamhum_Complete").SetActive(false);

		// 건물 Renderer 
		ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern", "AniClip" ).GetComponent<Renderer>().sortingOrder = 3500;
	}

	/// <summary>
	/// Closes by calling Hide.
	/// </summary>
	public void Close()
	{
		Hide();
	}
}
