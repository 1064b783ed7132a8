using UnityEngine;

public class ctl_InstallButton : MonoBehaviour
{
	public GameObject	m_go_Source		= null;	// 본인 버튼
	public GameObject	m_go_Target		= null;	// 본인 버튼이 교체될 버튼
	public string		m_FunctionName	= "ReplaceHere";

	// Use this for initialization
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{
	}

	public void OnClick()
	{
		if (m_go_Target)
		{
			m_go_Target.SendMessage(m_FunctionName, m_go_Source);
		}
	}
}
