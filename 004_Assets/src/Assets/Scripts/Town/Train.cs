using UnityEngine;
using UnityEngine.SceneManagement;

// 마을 역의 서커스 열차 (Misc/Train)
public class Train : MonoBehaviour
{
	// 열차가 한 번 달리는 시간 (초)
	const float RUN_TIME = 2f;

	Vector3 m_StartPos;

	void Awake()
	{
		m_StartPos = transform.localPosition;
	}

	// 출발 위치에 세워 둔다. 개장 운행이 끝나면 로딩 화면을 걷는다.
	public void Train_Ready()
	{
		iTween.Stop(gameObject);
		transform.localPosition = m_StartPos;
		gameObject.SetActive(true);
		Invoke("EndOpenning", RUN_TIME);
	}

	// 내 마을은 Deactivate, 친구 마을은 열차 없이 열 때처럼 FriendDeactivate
	void EndOpenning()
	{
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite)
			LoadingMonitor.FriendDeactivate();
		else
			LoadingMonitor.Deactivate();
	}

	// 다른 마을로 떠난다. 운행이 끝나면 마을 사이의 빈 씬 (EmptyScene) 으로 간다.
	public void Depart()
	{
		Invoke("EndDeparture", RUN_TIME);
	}

	void EndDeparture()
	{
		SceneManager.LoadScene("EmptyScene");
	}
}
