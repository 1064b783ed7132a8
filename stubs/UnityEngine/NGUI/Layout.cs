// Stand-in for NGUI (Tasharen's UI kit): UIScrollView, UIWrapContent and UIGrid lay children out by position as NGUI does (no drawing, no
// dragging); UIWrapContent calls onInitializeItem for its items; TweenPosition and TweenAlpha play over their duration on Update.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	public void ResetPosition() => SetDragAmount(0f, 0f, false);

	/// <summary>
	/// The arguments are ignored, and the view always goes back to its origin; NGUI places it at
	/// the given fraction of the scrollable bounds and can update the scroll bars.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = GetComponent<UIPanel>();
		if (p == null)
			return;
		p.clipOffset = Vector2.zero;
		transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
	}
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	readonly List<Transform> mChildren = new List<Transform>();

	bool Horizontal
	{
		get
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIScrollView sv = t.GetComponent<UIScrollView>();
				if (sv != null)
					return sv.movement == UIScrollView.Movement.Horizontal;
			}
			return true;
		}
	}

	void Start()
	{
		CollectChildren();
		bool h = Horizontal;
		mChildren.Sort((a, b) => h ? a.localPosition.x.CompareTo(b.localPosition.x) : b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
		WrapContent();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i)
			mChildren.Add(transform.GetChild(i));
	}

	public void SortAlphabetically()
	{
		CollectChildren();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	// Stock NGUI has it protected; the scripts call it.
	public void ResetChildPositions()
	{
		if (mChildren.Count == 0)
			CollectChildren();
		bool h = Horizontal;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = h ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	public void WrapContent()
	{
		if (mChildren.Count == 0)
			CollectChildren();
		for (int i = 0; i < mChildren.Count; ++i)
			UpdateItem(mChildren[i], i);
	}

	void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null)
			return;
		int realIndex = Horizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
			onInitializeItem(item.gameObject, index, realIndex);
	}
}

public class UIGrid : UIWidgetContainer
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Start() => Reposition();

	void Update()
	{
		if (repositionNow)
			Reposition();
	}

	// Active children in rows of maxPerLine (0: one row), cellWidth apart, rows cellHeight apart downwards.
	public void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
				continue;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	[SerializeField] float mFactor;
	[SerializeField] float mDirection = 1f;
	float mStartTime = -1f;

	void Update()
	{
		if (mStartTime < 0f)
			mStartTime = Time.unscaledTime + delay;
		if (Time.unscaledTime < mStartTime)
			return;
		// Always runs once and linearly from the current factor; NGUI's tweeners also have an
		// animation curve, a Loop or PingPong style and onFinished callbacks, none of which exist
		// here.
		mFactor += (duration > 0f ? mDirection / duration : 1000f * mDirection) * Time.unscaledDeltaTime;
		bool finished = mFactor > 1f || mFactor < 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (finished)
			enabled = false;
	}

	void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);

	public void ResetToBeginning()
	{
		mStartTime = -1f;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) => transform.localPosition = from * (1f - factor) + to * factor;
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect r = GetComponent<UIRect>();
		if (r != null)
			r.alpha = Mathf.Lerp(from, to, factor);
	}
}
