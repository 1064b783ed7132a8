using UnityEngine;

public class CameraScale : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		float standard = 16f / 9f;		// 월드 설정시 기기
		float rate = (float)Screen.width / (float)Screen.height;

		float newOrthographicSize = standard > rate ? 360 * standard / rate : 360;

		GetComponent<Camera>().orthographicSize = newOrthographicSize;
	}
}
