using UnityEngine;

using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using System.Collections.Generic;

public class bh_house_Normal : bh_House
{
	public bh_house_Normal( GameObject arg_Root ) : base( arg_Root )
	{

	}

	// 우드 OK 클릭 했을 경우
	public override void OnClick_OK()
	{
		GameObject.Find( "AudioManager" ).GetComponent<AudioManager>( ).PlayFX( "7_FXS_hit" );
		// 배치 상태 경우
		if ( m_go_Root.GetComponent<House>().m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow() == false )
			return;

		// 늑대 에디터 모드가 아닌 상태 일 경우
		if ( SystemStatus.IsEditMode() == false )
		{
			// 다음 퀘스트를 받을 때 까지 기다림
			m_House.WaitForQuest();
		}
		else // 늑대 에디터 모드 일 경우
		{
			// 이전 맵 인덱스와 현재 맵 인덱스가 일치 하지않고, 방향이 일치 하지 않을 경우 -> 서버와 연동
			if ( m_House.m_Info.m_MapIndex != m_House.GetMapIndex() ||
				m_House.m_Side != m_House.m_SideBeforeChanged )
			{
				// 집인지 마을회관 인지 체크 후 마을회관 일경우
				if( m_House.m_IsTownHall == true )
				{
					// 마을회관 맵의 요청 메시지를 전송
					TownHallMoveOnMapRequest request = new TownHallMoveOnMapRequest();
					request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
					request.IsReverse = m_House.m_Side == Side.FLIPPED ? true : false;
					request.CurrentMapIndex = m_House.m_Info.m_MapIndex;
					request.TargetMapIndex = m_House.GetMapIndex();

					// UI 전체 터치를 막음
					ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( true );
		
					Undisposables.m_NetworkManager.Send<TownHallMoveOnMapRequest, TownHallMoveOnMapResponse>( request, response_TownHallMoveOnMapRequest );
				}
				else
				{
					// 해당 건물 맵의 요청 메시지를 전송
					HouseMoveOnMapRequest request = new HouseMoveOnMapRequest();
					request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
					request.HouseId = m_House.m_Info.HouseId;
					request.IsReverse = m_House.m_Side == Side.FLIPPED ? true : false;
					request.CurrentMapIndex = m_House.m_Info.m_MapIndex;
					request.TargetMapIndex = m_House.GetMapIndex();

					// UI 전체 터치를 막음
					ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( true );

					Undisposables.m_NetworkManager.Send<HouseMoveOnMapRequest, HouseMoveOnMapResponse>( request, response_HouseMoveOnMapRequest );
				}
			}
			else
			{
				// 선택한 오브젝트를 해제 한다.
				rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();
				rootview.SelectObject( false, null );

				base.OnClick_OK();
			}
		}
	}

	// 우드 CANCEL 클릭 했을 경우
	public override void OnClick_Cancel()
	{
		HideHandeler();

		rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();
		rootview.RestoreSelectedObject();
	}

	// SELL 클릭 했을 경우
	public override void OnClick_Sell()
	{
		base.OnClick_Sell();

		List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
		list.Add(new mbox_Window_Confirm.OnEndDelegate(() =>
		{
			SQLiteQuery query = DBWrapper.GetRecords(DBWrapper.Tables.Houses, string.Format("uid={0}", m_House.m_Info.HouseId), "mandrakeid");
			query.Step();
			MandrakeManager.Delete(query.GetInteger("mandrakeid"));
			query.Release();

			GameObject.Destroy(m_go_Root);

			// 인벤토리에 추가한다.
			InventoryManager.SellHouse(m_House.m_Info);
		}));
		list.Add(new mbox_Window_Confirm.OnEndDelegate(() =>
		{
		}));
		MessageBoxManager.ShowMessageBox(
			MessageBoxManager.Type.CONFIRM,
			TextConvertor.Load(1710),
			list);
	}

	// INVENTORY 클릭 했을 경우
	public override void OnClick_Inventory()
	{
		DebugHelper.Log( "[Action] : Take house into the inventory" );

		base.OnClick_Inventory();

		if (m_House.m_IsTownHall) return;

		Quest quest = model_NormalQuest.GetProperQuest(dbwrapper_House.GetMandrakeId(m_House.m_Info.HouseId));
		if (quest != null && model_NormalQuest.IsItRunningQuest(quest.m_uid))
		{
			List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();
			list.Add(() =>
			{
				model_NormalQuest.CancelQuest(quest, () =>
				{
					request_HouseInsertToInventoryFromMapRequest();
				});
			});
			list.Add(() =>
			{
			});

			MessageBoxManager.ShowMessageBox(
				MessageBoxManager.Type.CONFIRM,
				TextConvertor.Load(1709),
				list);
		}
		else
		{
			request_HouseInsertToInventoryFromMapRequest();
		}
	}

	// ROTATE 클릭 했을 경우
	public override void OnClick_Rotate()
	{
		base.OnClick_Rotate();

		// 집 방향을 회전 시킨다.
		m_House.Rotate();
	}

	// MainCollider 클릭 했을 경우 
	public override void OnClick_MainCollider ()
	{
		base.OnClick_MainCollider();

		m_House.m_Info.m_MapIndex = m_House.GetMapIndex();
		m_House.m_SideBeforeChanged = m_House.m_Side;

		// 늑대 에디터 모드 일 경우
		if( SystemStatus.IsEditMode() == true )
		{
			// 맵 에디터 UI GameObject 를 가져옴
			rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();

			// 오브젝트 선택 시도
			if( rootview.prop_CanSelectObject == true )
			{
				// 오브젝트 선택
				rootview.SelectObject( true, m_go_Root );

				// 선택한 집의 위치를 저장한다.
				m_House.m_OriginPos = m_go_Root.transform.position;

				// MAP 타입의 핸들러를 출력
				m_House.m_go_Handler.GetComponent<Handler>().Show( Handler.HandlerType.MAP, m_House.m_IsTownHall ? BuildingType.TOWNHALL : BuildingType.HOUSE);

				// 배치 확인 오브젝트 활성화 및 출력
				m_House.m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);

				//편집 상태인 놈이 맨 위로 올라온다.
				ObjectFinder.Seek( m_House.gameObject, "AniClip" ).GetComponent<Renderer>().sortingOrder = 24500;
			}
		}
		else
		{		
			//퀘스트중에 버튼 누르면 마을회관 정보가 나온다.
			if( m_House.m_IsTownHall == true )
			{
				m_House.GetComponent<Townhall>().Onclick_MainCollider();
			}
			else
			{
				m_House.OnClick_Quest();
			}
		}
	}
	
	public override void OnClick_Quest()
	{
		base.OnClick_Quest();

		GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1.0f;
		GameObject _CamMain = GameObject.Find ("cam_Main");

		// 줌 아웃 then 카메라 집 앞으로 이동 한 다음에 업그레이드 창 보여준다.
		float _fTime = Vector2.Distance( _CamMain.transform.position, m_House.gameObject.transform.position ) * 0.001f;
	
		iTween.MoveTo( _CamMain.gameObject, iTween.Hash(
									  "x", m_House.transform.position.x,
									  "y", m_House.transform.position.y + 60,
									  "time", _fTime,
									  "oncompletetarget", m_House.gameObject,
									  "oncomplete", "OnComplete_CamFocus" ) );

		// UI 전체 터치를 막음
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( true );

	}

	public override void OnComplete_CamFocus()
	{
		base.OnComplete_CamFocus();

		// UI 전체 터치 활성화
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( false );

		Transform _trans_Parent=ObjectFinder.Seek (GameObject.Find ("UI")).transform;
		GameObject _btn_obj=(GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/Rootviews/rootview_Upgrade"));
		_btn_obj.transform.SetParent (_trans_Parent);
		rootview_Upgrade _upgrade = _btn_obj.GetComponent<rootview_Upgrade>();

		MapManager.Show_MainUI(false);

		_upgrade.Show ();

		_upgrade.LoadRequiredResources ( m_House );
	}

	// 특정 건물을 인벤토리로 옮기는 우클릭 응답이 왔을 경우 실행
	public void response_HouseInsertToInventoryFromMapRequest(BinaryPacket<HouseInsertToInventoryFromMapResponse> packet)
	{
		DebugHelper.Log( "[ResponseResult] : {0} / {1}", "HouseInsertToInventoryFromMapRequest", packet.Data.ResultNumber );

		// UI 전체 터치 활성화
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( false );

		if( packet.Data.ResultNumber == 0 )
		{
			// 시리얼 번호를 갱신
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// 스토리지 키를 갱신
			m_House.m_Info.StorageSlotKey = packet.Data.HouseOnInventory.StorageSlotKey;

			// list 에 추가
			InventoryManager.m_list_HouseInfo.Add( m_House.m_Info );

			// 보유 상태를 true 로 만들어 준다.
			m_House.m_Info.IsBuilded = true;

			// 맨드레이크 있으면 못쓰는 애로 만듬
			TreasureManager.MandrakeBusy(null, dbwrapper_House.GetMandrakeId(m_House.m_Info.HouseId));

			// 에코포인트 획득
			EcoPointManager.Return(packet.Data.HouseId);

			// 선택한 오브젝트를 해제 한다.
			rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();
			rootview.SelectObject( false, null );

			// 새로 집 리스트를 업데이트 시킴
			rootview.RefreshObject();

			// 집 오브젝트 삭제
			GameObject.DestroyImmediate(m_go_Root);

			MandrakeInfo _Mand = MandrakeManager.GetMandrakeInfoByHouseId(packet.Data.HouseId);
			MandrakeManager.Disable(_Mand.m_Uid);
		}
		else
		{
			Debug.Log( "HouseInsertToInventoryFromMapResponse " + (HouseInsertToInventoryFromMapResponse.Result)packet.Data.ResultNumber );
		}
	}

	// 마을 회관을 맵에서 인벤토리로 옮기는 우클릭 응답이 왔을 경우 실행
	public void response_TownHallMoveOnMapRequest( BinaryPacket<TownHallMoveOnMapResponse> packet )
	{
		DebugHelper.Log( "[ResponseResult] : {0} / {1}", "TownHallMoveOnMapRequest", packet.Data.ResultNumber );
		
		// UI 전체 터치 활성화
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( false );

		if( packet.Data.ResultNumber == 0 )
		{
			// 응답 메시지 처리
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// 선택한 오브젝트를 해제 한다.
			rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();
			rootview.SelectObject( false, null );

			base.OnClick_OK();				
		}
		else
		{
			Debug.Log( "TownHallMoveOnMapResponse " + (TownHallMoveOnMapResponse.Result)packet.Data.ResultNumber );
		}
	}

	// 특정 건물을 맵에서 인벤토리로 옮기는 우클릭 응답이 왔을 경우 실행
	public void response_HouseMoveOnMapRequest( BinaryPacket<HouseMoveOnMapResponse> packet )
	{
		DebugHelper.Log( "[ResponseResult] : {0} / {1}", "HouseMoveOnMapRequest", packet.Data.ResultNumber );

		// UI 전체 터치 활성화
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( false );

		if( packet.Data.ResultNumber == 0 )
		{
			// 응답 메시지 처리
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			ObjectFinder.Seek( m_go_Root, "RegionChecker" ).GetComponent<RegionChecker>().Hide();

			// 선택한 오브젝트를 해제 한다.
			rootview_MapEditor rootview = GameObject.Find( "rootview_MapEditor" ).GetComponent<rootview_MapEditor>();
			rootview.SelectObject( false, null );

			base.OnClick_OK();
		}
		else
		{
			Debug.Log( "HouseMoveOnMapResponse " + (HouseMoveOnMapResponse.Result)packet.Data.ResultNumber );
		}
	}

	// 특정 건물 정보에 대한 인벤토리로 옮기는 요청을 보낸다.
	void request_HouseInsertToInventoryFromMapRequest()
	{
		// 요청 메시지 전송
		HouseInsertToInventoryFromMapRequest request = new HouseInsertToInventoryFromMapRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.HouseId = m_House.m_Info.HouseId;
		request.HouseMapStorageSlotKey = m_House.m_Info.m_MapStorageSlotKey;
		request.MapIndex = m_House.m_Info.m_MapIndex;

		
		// UI 전체 터치를 막음
		ObjectFinder.Seek( GameObject.Find( "UI" ), "rootview_MainCollider" ).SetActive( true );

		// 응답 허들러 설정
		Undisposables.m_NetworkManager.Send<HouseInsertToInventoryFromMapRequest, HouseInsertToInventoryFromMapResponse>( request, response_HouseInsertToInventoryFromMapRequest );
	}
}
