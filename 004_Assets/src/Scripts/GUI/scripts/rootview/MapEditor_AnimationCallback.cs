/*
 * Sets an Animator trigger and stores one callback, which OnEnd_Animation runs; each new Animate
 * call replaces it.
 */
using UnityEngine;

public class MapEditor_AnimationCallback : MonoBehaviour
{
	public delegate void OnEndAnim();
	private OnEndAnim m_OnEnd;

	public void Animate(string arg_TriggerName, OnEndAnim arg_Callback = null)
	{
		GetComponent<Animator>().SetTrigger(arg_TriggerName);
		m_OnEnd = arg_Callback;
	}

	public void OnEnd_Animation()
	{
		if (m_OnEnd != null)
		{
			m_OnEnd();
		}
	}
}
