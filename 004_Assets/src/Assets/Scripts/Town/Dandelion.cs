using System;
using System.Collections;
using UnityEngine;

// 민들레 교환소 (Objects/Dandelion/Exchange). 남은 점수가 있는 동안 마을에 민들레 씨앗을 띄운다.
public class Dandelion : MonoBehaviour
{
	const int MAX_PRODUCT = 5;

	// 떠 있는 씨앗 수 (씨앗이 스스로 늘리고 줄인다)
	[HideInInspector]
	public int m_ProductCount;
	// 오늘 더 얻을 수 있는 점수, 점수가 초기화되기까지 남은 시간
	[HideInInspector]
	public int m_RemainPoint;
	[HideInInspector]
	public TimeSpan m_InitTime;
	// 마지막 교환 보상
	[HideInInspector]
	public VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit m_Reward;

	public void Init()
	{
		StopAllCoroutines();
		StartCoroutine(Loop_Product());
	}

	// 교환소를 누르면 남은 점수로 민들레 창을 연다.
	public void OnClick_MainCollider()
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Rootviews/rootview_Dandelion"));
		go.transform.SetParent(ObjectFinder.Seek(GameObject.Find("UI")).transform);
		go.GetComponent<rootview_Dandelion>().Open(m_RemainPoint);
	}

	IEnumerator Loop_Product()
	{
		GameObject dandelions = ObjectFinder.Seek(GameObject.Find("Dandelion"), "Dandelions");
		UnityEngine.Object prefab = Resources.Load("Prefabs/DandelionProduct");
		if (prefab == null)
			yield break;

		while (true)
		{
			if (m_RemainPoint > 0 && m_ProductCount < MAX_PRODUCT)
			{
				GameObject seed = (GameObject)Instantiate(prefab);
				seed.transform.SetParent(dandelions.transform);
				seed.transform.localPosition = new Vector3(UnityEngine.Random.Range(-800, 800), UnityEngine.Random.Range(-600, 300), 0);
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(3, 10));
		}
	}
}
