using System.Collections;
using UnityEngine;

// 얻은 물건 아이콘이 화면의 가방 / 재화 아이콘으로 날아가는 연출. 도착하면 연출 객체를 지운다.
public class ProductAnimation : MonoBehaviour
{
	const float DURATION = 0.8f;

	public void Animate(Vector2 arg_StartPos, Vector2 arg_EndPos, bool arg_WiggleBag)
	{
		StartCoroutine(Fly(arg_StartPos, arg_EndPos, arg_WiggleBag));
	}

	IEnumerator Fly(Vector2 arg_StartPos, Vector2 arg_EndPos, bool arg_WiggleBag)
	{
		float elapsed = 0f;
		while (elapsed < DURATION)
		{
			transform.position = Vector2.Lerp(arg_StartPos, arg_EndPos, elapsed / DURATION);
			elapsed += Time.deltaTime;
			yield return null;
		}
		transform.position = arg_EndPos;

		// 가방으로 들어가면 가방 아이콘을 흔든다
		if (arg_WiggleBag)
			UserInfoManager.WiggleBagUI();

		Destroy(transform.parent != null ? transform.parent.gameObject : gameObject);
	}
}
