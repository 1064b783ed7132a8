using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VELROVIK.ShareDataFormat;

// 마을 기본 생산시설 (Viewport/Objects/BasicFactories 의 i 번째 = 시설 ID i+1). 시간마다 자원을 하나씩 만든다.
public class BasicFactory : MonoBehaviour
{
	[HideInInspector]
	public List<UserBasicFactoryData> BasicFactories = new List<UserBasicFactoryData>();
	// 다음 자원이 완성되는 시각, 그때까지 남은 시간
	[HideInInspector]
	public DateTime aTime;
	[HideInInspector]
	public TimeSpan cTime;

	int m_Count;
	Coroutine m_Timer;

	// Init 으로 완성 이펙트를 찾았는지
	[HideInInspector]
	public bool m_Init = false;
	// 자원 완성 이펙트
	[HideInInspector]
	public GameObject m_ProductComplete;

	public void Init()
	{
		m_Init = true;
		m_ProductComplete = ObjectFinder.Seek(gameObject, "ProductComplete");
	}

	public int prop_ID
	{
		get { return transform.GetSiblingIndex() + 1; }
	}

	public int prop_Count
	{
		get { return m_Count; }
	}

	// 열린 시설인지 (서버에 생산 현황이 있다)
	public bool m_FactoryOpen
	{
		get { return GetData() != null; }
	}

	public UserBasicFactoryData GetData()
	{
		return BasicFactories.Find(x => x.BasicFactoryId == prop_ID);
	}

	// 서버에서 받은 생산 현황으로 맞춘다.
	public void CheckProduct()
	{
		UserBasicFactoryData data = GetData();
		if (data == null)
			return;

		m_Count = data.CompletedResourceItemCount;
		aTime = DateTime.Now.Add(data.CurrentCompleteMakeItemLeftTime);
		cTime = aTime - DateTime.Now;
		RefreshProduct();
	}

	public void StartTime()
	{
		if (m_Timer != null)
			StopCoroutine(m_Timer);
		m_Timer = StartCoroutine(Loop_Make());
	}

	public void ActiveButton(bool arg_Active)
	{
		GameObject button = ObjectFinder.Seek(gameObject, "btn_Open");
		if (button != null)
			button.SetActive(arg_Active);
	}

	public void ResetCount(int arg_Count)
	{
		m_Count = arg_Count;
		UserBasicFactoryData data = GetData();
		if (data != null)
			data.CompletedResourceItemCount = arg_Count;
		RefreshProduct();
	}

	public void OnClick_Open()
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Rootviews/rootview_BasicFactory"));
		go.transform.SetParent(ObjectFinder.Seek(GameObject.Find("UI")).transform);
		go.GetComponent<rootview_BasicFactory>().Show(this);
	}

	// 1초마다 남은 시간을 세고, 다 되면 보관량까지 하나씩 쌓는다.
	IEnumerator Loop_Make()
	{
		while (true)
		{
			UserBasicFactoryData data = GetData();
			if (data != null)
			{
				cTime = aTime - DateTime.Now;
				if (m_Count >= data.MaxMakeStorage)
				{
					aTime = DateTime.Now.Add(data.OneOfMakeItemTime);
				}
				else if (cTime.TotalSeconds <= 0)
				{
					ResetCount(m_Count + 1);
					aTime = aTime.Add(data.OneOfMakeItemTime);
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	// 만들어 둔 자원이 있으면 말풍선을 띄운다.
	void RefreshProduct()
	{
		GameObject product = ObjectFinder.Seek(gameObject, "btn_Product");
		if (product == null)
			return;

		product.SetActive(m_Count > 0);
		GameObject label = ObjectFinder.Seek(product, "lbl_Count");
		if (label != null)
			label.GetComponent<UILabel>().text = m_Count.ToString();
	}
}
