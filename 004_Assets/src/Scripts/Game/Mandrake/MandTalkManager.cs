using UnityEngine;
using SyleRen;
using SyleRen.Network.Packet;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

// 맨드레이크의 돌발 대화 (돌발 이벤트). 연 이벤트는 이야기책 (Story_PlantBook, type 'sudden') 에서 열린다.
public class MandTalkManager : Model
{
	// 연 돌발 이벤트 번호 - 1 의 비트
	static BitList m_OpenList = new BitList(null);

	public static void SetList(BitList arg_List)
	{
		m_OpenList = arg_List != null ? arg_List : new BitList(null);
		Refresh();
	}

	public static bool GetSuddenEventOpened(int arg_Uid)
	{
		return m_OpenList.IsEnable(arg_Uid - 1);
	}

	// 맨드레이크가 아직 열지 않은 첫 돌발 이벤트 (없으면 0)
	public static int GetProperSuddenTalk(int arg_MandUid)
	{
		int result = 0;
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Story_PlantBook",
			string.Format("type='sudden' and uid_mandrake={0} order by uid_type", arg_MandUid), false, "uid_type");
		while (query.Step())
		{
			int uid = query.GetInteger("uid_type");
			if (!GetSuddenEventOpened(uid))
			{
				result = uid;
				break;
			}
		}
		query.Release();
		return result;
	}

	// 돌발 대화를 연다: 서버에 알리고, 열리면 모두 갱신한다.
	public static void ShowSuddenEvent(int arg_EventId)
	{
		if (arg_EventId <= 0)
			return;

		DebugHelper.Log("[MandTalkManager] ShowSuddenEvent {0}", arg_EventId);
		SuddenEventOpenRequest request = new SuddenEventOpenRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.EventOpenId = arg_EventId;
		Undisposables.m_NetworkManager.Send<SuddenEventOpenRequest, SuddenEventOpenResponse>(request, response_SuddenEventOpen);
	}

	static void response_SuddenEventOpen(BinaryPacket<SuddenEventOpenResponse> packet)
	{
		if (packet.Data.ResultNumber != 0)
		{
			DebugHelper.Log("SuddenEventOpenResponse {0}", packet.Data.ResultNumber);
			return;
		}

		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		m_OpenList.SetEnable(packet.Data.EventOpenId - 1);
		Refresh();
	}

	// 맨드레이크들의 말풍선과 유저 정보의 돌발 이벤트 표시를 갱신한다.
	public static void Refresh()
	{
		SendRefreshMessage();
		ShowRootView();
	}

	// 열 수 있는 돌발 이벤트가 있으면 유저 정보 화면에 알림을 띄운다.
	public static void ShowRootView()
	{
		GameObject group = ObjectFinder.Seek(ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo"), "[group_SuddenEvent]");
		if (group == null)
			return;

		bool exist = false;
		GameObject viewport = GameObject.Find("Viewport");
		if (viewport != null)
		{
			foreach (Mandrake mandrake in viewport.GetComponentsInChildren<Mandrake>())
			{
				if (GetProperSuddenTalk(mandrake.m_UID) > 0)
				{
					exist = true;
					break;
				}
			}
		}
		group.SetActive(exist);
	}
}
