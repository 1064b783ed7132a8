using UnityEngine;

public class ctl_LoadingIndicator : MonoBehaviour
{
	private GameObject	m_go_LoadingIcon = null;

	void Awake()
	{
		m_go_LoadingIcon = ObjectFinder.Seek(this.gameObject, "spr_LoadingIcon");
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void FixedUpdate()
	{
		m_go_LoadingIcon.transform.Rotate(new Vector3(0f, 0f, 1f), -5f);
	}
}
