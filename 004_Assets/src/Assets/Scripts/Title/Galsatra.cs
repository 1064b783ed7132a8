using UnityEngine;

// 타이틀과 옵션의 "다른 게임" 버튼: 스토어의 게임 페이지 (개발사의 다른 게임이 함께 보인다) 를 연다.
public class Galsatra : MonoBehaviour
{
	public void Games()
	{
		DebugHelper.Log("[Galsatra] Games {0}", GameSettings.aos_url);
		Application.OpenURL(GameSettings.aos_url);
	}
}
