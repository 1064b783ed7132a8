using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named waits (the scene object "Timer"): Wait(key, sec, action) runs the action after sec seconds, Stop(key) cancels it.
/// </summary>
public class Timer : MonoBehaviour
{
	Dictionary<string, Coroutine> m_dic_Waits = new Dictionary<string, Coroutine>();

	public void Wait(string arg_Key, int arg_Seconds, Action arg_Action)
	{
		Stop(arg_Key);
		m_dic_Waits[arg_Key] = StartCoroutine(WaitAndRun(arg_Key, arg_Seconds, arg_Action));
	}

	public void Stop(string arg_Key)
	{
		Coroutine running;
		if (m_dic_Waits.TryGetValue(arg_Key, out running))
		{
			StopCoroutine(running);
			m_dic_Waits.Remove(arg_Key);
		}
	}

	IEnumerator WaitAndRun(string arg_Key, int arg_Seconds, Action arg_Action)
	{
		yield return new WaitForSeconds(arg_Seconds < 0 ? 0 : arg_Seconds);
		m_dic_Waits.Remove(arg_Key);
		if (arg_Action != null)
			arg_Action();
	}
}
