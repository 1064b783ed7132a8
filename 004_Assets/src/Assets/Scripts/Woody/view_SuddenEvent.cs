using UnityEngine;

// 유저 정보 화면의 돌발 이벤트 알림: 누르면 돌발 이벤트가 걸린 첫 맨드레이크의 이벤트를 연다
public class view_SuddenEvent : MonoBehaviour
{
	public void Onclick_Show()
	{
		foreach (Mandrake mandrake in GameObject.Find("Viewport").GetComponentsInChildren<Mandrake>())
		{
			if (mandrake.prop_LinkedEvent > 0)
			{
				mandrake.onclick_SuddenEvent();
				return;
			}
		}
	}
}
