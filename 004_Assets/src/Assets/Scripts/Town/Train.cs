using UnityEngine;

// 마을 역의 서커스 열차 (Misc/Train)
public class Train : MonoBehaviour
{
	Vector3 m_StartPos;

	void Awake()
	{
		m_StartPos = transform.localPosition;
	}

	// 출발 위치에 세워 둔다.
	public void Train_Ready()
	{
		iTween.Stop(gameObject);
		transform.localPosition = m_StartPos;
		gameObject.SetActive(true);
	}
}
