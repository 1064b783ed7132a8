/*
 * Displays one finished-production icon. SetUid loads a resource sprite by id and shows the
 * object, and Clear drops the atlas and hides it. MoveProduceComplete fires the "Move" animator
 * trigger, slides the icon in from x = -370 to its resting x, then fires "Complete". MoveCollect
 * stores a callback, nudges the icon right, snaps it back and then calls that callback.
 */
using UnityEngine;
using System.Collections;

// FactoryのproduceCompleteListの表示用
public class view_FactoryCompleteUnit : MonoBehaviour
{
	public delegate void OnEndMove();

	/// <summary>
	/// Set by MoveCollect and invoked when the collect slide ends; each MoveCollect call overwrites
	/// it.
	/// </summary>
	OnEndMove m_OnEndMove;

	public void SetUid(int arg_UID)
	{
		UISprite sprite = GetComponent<UISprite>();

		AssetResourcePool resourcePool = Undisposables.m_ResourcePool;
		resourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.RESOURCE, arg_UID, false);

		UIButton btn = GetComponent<UIButton>();
		if (btn != null)
		{
			// With no tween target, NGUI's UIButton does not tint this sprite on hover or press.
			btn.tweenTarget = null;
		}

		this.gameObject.SetActive(true);
	}

	public void Clear()
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.atlas = null;
		this.gameObject.SetActive(false);
	}

	public virtual void MoveProduceComplete()
	{
		GetComponent<Animator>().SetTrigger("Move");

		StartCoroutine(co_MoveComplete());
	}

	public virtual void MoveCollect(OnEndMove arg_OnEndMove)
	{
		m_OnEndMove = arg_OnEndMove;
		// An inactive object cannot start a coroutine in Unity, so no slide runs here and the
		// stored callback is not called.
		if(this.gameObject.activeSelf)
		{
        	StartCoroutine(co_MoveCollect());
		}
	}

	IEnumerator co_MoveComplete()
	{
		Vector2 startPos = this.transform.localPosition;
		// The icon moves at 520 units per second. For a resting x of 150 it travels 520 units,
		// taking about one second; y is forced to 0.
		this.transform.localPosition = new Vector3(-370, 0.0f);
		while (this.transform.localPosition.x < startPos.x)
		{
			yield return 0;
			this.transform.localPosition = this.transform.localPosition + new Vector3(260 * Time.deltaTime * 2, 0.0f);
		}
		// Snapping back to the start removes the overshoot left by the last frame step.
		this.transform.localPosition = startPos;
		GetComponent<Animator>().SetTrigger("Complete");
	}

	IEnumerator co_MoveCollect()
	{
		Vector2 startPos = this.transform.localPosition;
		
		// At 120 units per second, the 60-unit nudge takes about half a second.
		while (this.transform.localPosition.x < startPos.x + 60)
		{
			yield return 0;
			this.transform.localPosition = this.transform.localPosition + new Vector3(60 * Time.deltaTime * 2, 0.0f);
		}

		this.transform.localPosition = startPos;

		if (m_OnEndMove != null)
		{
			m_OnEndMove();
		}
	}
}
