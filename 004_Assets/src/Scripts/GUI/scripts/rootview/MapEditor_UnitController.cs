/*
 * Turns press events into a click or a long press: holding 0.5 s fires m_OnSuccessPress, ending
 * that hold fires m_OnRelease, and a shorter press fires m_OnClick on release.
 */
using UnityEngine;
using System.Collections;

public class MapEditor_UnitController : MonoBehaviour
{
	public delegate void OnEndDelegate();

	public OnEndDelegate m_OnSuccessPress;
	public OnEndDelegate m_OnRelease;
	public OnEndDelegate m_OnClick;

	private float m_PressedTime;
	private bool m_Pressed;
	private bool m_Showing;

	public void OnPress(bool arg_Pressed)
	{
		if (arg_Pressed == true)
		{
			m_Pressed = true;
			StartCoroutine(Pressing());
		}
		else
		{
			// m_Showing is reset only by the coroutine after this, so a release that ends a long
			// press fires no click.
			if (m_Pressed == true && m_Showing == false)
			{
				m_OnClick();
			}
			m_Pressed = false;
			m_PressedTime = 0;
		}
	}

	public void DragStarted()
	{
		m_Pressed = false;
		m_PressedTime = 0;
	}
	
	private IEnumerator Pressing()
	{
		while (m_Pressed)
		{
			yield return null;

			m_PressedTime += Time.deltaTime;

			if (m_Showing == false && m_PressedTime >= 0.5f)
			{
				m_Showing = true;
				m_OnSuccessPress();
			}
		}

		if (m_Showing == true)
		{
			m_OnRelease();
		}
		m_Showing = false;
		m_PressedTime = 0;
	}
}
