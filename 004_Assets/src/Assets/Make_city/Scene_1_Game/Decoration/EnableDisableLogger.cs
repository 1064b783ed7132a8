/*
 * Logs a message each time the object is enabled or disabled.
 */
using UnityEngine;

public class EnableDisableLogger : MonoBehaviour 
{


	void OnEnable () 
	{
		Debug.Log("OnEnable");
	}

	void OnDisable () 
	{
		Debug.Log("OnDisable");
	}
}
