using UnityEngine;

// VFXManager 가 만든 효과 하나: 켜지면 m_Time 초 동안 보이고 꺼진다.
public class VFX : MonoBehaviour
{
	public float m_Time;

	public void Initialize()
	{
		CancelInvoke("Stop");
	}

	public void Play()
	{
		CancelInvoke("Stop");
		gameObject.SetActive(true);
		Invoke("Stop", m_Time);
	}

	void Stop()
	{
		gameObject.SetActive(false);
	}
}
