using UnityEngine;
using System.Linq;
using Spine.Unity;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class bh_house_GrowingUp : bh_House
{
	public bh_house_GrowingUp( GameObject arg_Root ) : base( arg_Root )
	{

	}

	public override void Update()
	{
		// 건설 완료 되지 않은 상태 일
		if( m_House.m_GrowingStep != 3 )
		{
			// 남아있는 시간 갱신
			m_House.SetRemainTimeText();

			// 시간이 지나서 건설 완료된 상태가 되었을 경우
			if ( m_House.m_BuildCompleteTime < System.DateTime.Now )
			{
				// 성장 단계를 'GROWING_COMPLETE ( 건설 완료 )' 단계로 변경
				m_House.m_GrowingStep = 3;

				// 늑대 에디터 모드가 아닐 경우 ( 건설 상태 일 경우)
				if ( SystemStatus.IsEditMode() == false )
				{
					//건설 완료 변경 시, 퀘스트 버튼을 활성화 한다.
					m_House.m_btn_Quest.SetActive(true);

					// 퀘스트 버튼 연출을 실행 ( Jump Action )
					ObjectFinder.Seek( m_House.m_btn_Quest ).GetComponent<Animator>( ).SetTrigger( "buildcomplete" );

					// 남아있던 볶슬이가 없을 때
					if( ObjectFinder.Seek( GameObject.Find( "Undisposables" ), "MakeCity_Friend" ).GetComponent<MakeCity_Friend>( ).m_FriendInvite == false )
					{
						// 건설 완료( O ) 버튼을 활성화 한다.
						ObjectFinder.Seek( m_House.m_btn_Quest, "button", "[buildcomplete]" ).SetActive( true );
					}

					// 건설 완료( O ) 버튼만 남기고 관련 버튼들 비활성화
					ObjectFinder.Seek( m_House.m_btn_Quest, "button", "[complete]" ).SetActive( false );
					ObjectFinder.Seek( m_House.m_btn_Quest, "button", "[normal]" ).SetActive( false );
					m_House.view_BuildInfo.SetActive(false);

					if (m_House.mBox_BuildNow != null)
					{
						m_House.mBox_BuildNow.SetActive(false);
					}
				}
			}
		}
	}

	// 메인 콜라이더 클릭 했을 경우
	public override void OnClick_MainCollider()
	{
		// 건설 완료 된 상태가 아니거나, 늑대 에디터 상태 일 경우는 예외 처리
		if( m_House.m_GrowingStep != 3 || SystemStatus.IsEditMode() == true )
			return;

		base.OnClick_MainCollider();

		// 요청 메시지 전송
		HouseBuildCompleteRequest request = new HouseBuildCompleteRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.HouseId = m_House.m_Info.HouseId;
		request.HouseMapStorageSlotKey = m_House.m_Info.m_MapStorageSlotKey;

		Undisposables.m_NetworkManager.Send<HouseBuildCompleteRequest, HouseBuildCompleteResponse>( request, response_HouseBuildCompleteResponse );

		Debug.Log( "* HouseBuildCompleteRequest sent *" );
	}

	public override void OnClick_OK()
	{
		base.OnClick_OK();
	}

	public override void OnClick_Cancel()
	{
		base.OnClick_Cancel();
	}

	// 퀘스트 버튼 클릭 했을 경우
	public override void OnClick_Quest()
	{
		base.OnClick_Quest();

		m_House.m_btn_Quest.SetActive(false);

		OnClick_MainCollider();
	}

	// 건설 완료 응답 메시지를 받은 경우 실행
	public void response_HouseBuildCompleteResponse( BinaryPacket<HouseBuildCompleteResponse> packet )
	{
		Debug.Log( "* HouseBuildCompleteResponse : " + (HouseBuildCompleteResponse.Result)packet.Data.ResultNumber );

		if( packet.Data.ResultNumber == 0 )
		{
			if( packet.Data.HouseId == m_House.m_Info.HouseId )
			{
				// 건설완료 효과음 출력
				GameObject.Find( "AudioManager" ).GetComponent<AudioManager>( ).PlayFX( "5_FXS_item_heal" );

				// 시리얼 번호 갱신
				Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

				Debug.Log( "packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime " + packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime );

				// 퀘스트를 받을 수 있는 시간을 갱신
				m_House.m_Info.m_QuestReadyTime = System.DateTime.Now.Add( packet.Data.ChangedHouseOnMap.NextQuestAcquireLeftTime );

				// quest 시스템 로드
				m_House.ResetQuest( );

				// 요구 경험치 값을 갱신
				SQLiteQuery _query1 = LocalDBManager.GetQueryResult(
					QueryBuilder.Style.SELECT
					,"HouseLevelTables"
					, string.Format( "house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level = {1}", m_House.m_Info.HouseId, m_House.m_Info.Level )
					, false
					, "required_desirability" );

				_query1.Step();
				m_House.m_RequiredExp = _query1.GetInteger( "required_desirability" );
				_query1.Release();

				//mandrake 스프라이트를 다 성장한 모습으로 변경
				SkeletonAnimation skeletonAnimation = m_House.m_go_AniClip.GetComponent<SkeletonAnimation>();

				//리스트에서 빌드 했을경우의 모습 가져옴
				_query1 = LocalDBManager.GetQueryResult(
					QueryBuilder.Style.SELECT, "HouseConstructing",
					string.Format("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_House.m_Info.HouseId, m_House.m_Info.Level),
					false, "ismaxlevel", "respath" );

				_query1.Step();

				// 리소스 로드
				string _SkeletonDataAssetFilePath = _query1.GetString("respath") + ".unity3d";
				string _SkeletonDataAssetName = _query1.GetString("respath") + "_SkeletonData";

				// 상태 변경
				m_House.ChangeState( HouseState.NORMAL );

				// 리소스 로드
				Undisposables.m_ResourcePool.SetDataAsset(skeletonAnimation, _SkeletonDataAssetFilePath, _SkeletonDataAssetName, () => {
					// 애니메이션 실행.
					skeletonAnimation.AnimationName = "animation";

					// 다음 퀘스트를 기다림.( 타이머 갱신 )
					m_House.WaitForQuest();

					// 에코포인트를 획득함
					m_House.CheckEcoPoint(true);
				});

				// 건설 완료 된 집을 보고 있는 몬계인 {주인공} 을 화나게 하는 코드
				LevelupContentsManager.MandBuildComplete( packet.Data.HouseId );

				//튜토리얼 -> UI업데이트
				model_NormalQuest.RefreshQuest(true);

				//건방진 맨드레이크 추가
				MandTalkManager.Refresh();
			}
		}
		else
		{
			Debug.Log( "HouseBuildCompleteResponse " + (HouseBuildCompleteResponse.Result)packet.Data.ResultNumber );
		}
	}

}
