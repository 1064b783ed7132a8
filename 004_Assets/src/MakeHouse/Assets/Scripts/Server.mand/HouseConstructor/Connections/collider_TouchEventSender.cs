using UnityEngine;

// 메인 콜라이더의 터치를 건물에 전한다. 꺼 두면 터치를 전하지 않는다.
public class collider_TouchEventSender : MonoBehaviour
{
	public GameObject m_Receiver;
	public string m_FunctionName = "OnClick_MainCollider";

	void OnClick()
	{
		if (!enabled)
			return;

		m_Receiver.SendMessage(m_FunctionName, SendMessageOptions.DontRequireReceiver);
	}
}
