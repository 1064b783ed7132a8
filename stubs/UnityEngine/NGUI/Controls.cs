// Stand-in for NGUI (Tasharen's UI kit): the controls (UIButton, UIToggle, UIInput, UIProgressBar/UISlider/UIScrollBar) hold their value and
// fire their EventDelegate lists as NGUI does (an "OnClick" message to a button's GameObject runs its onClick list, a toggle fires onChange);
// UICamera's static state.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public GameObject tweenTarget;
	[SerializeField] Color mDefaultColor = Color.white;

	public Color defaultColor { get => mDefaultColor; set => mDefaultColor = value; }
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;

	public string normalSprite
	{
		get => mNormalSprite;
		set
		{
			mNormalSprite = value;
			UISprite sprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sprite != null)
				sprite.spriteName = value;
		}
	}

	/// <summary>
	/// With no Collider2D at all the button counts as enabled; NGUI also looks for a 3D Collider
	/// and gives false when neither kind of collider is present and enabled.
	/// </summary>
	bool isEnabled => enabled && (GetComponent<Collider2D>() == null || GetComponent<Collider2D>().enabled);

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled)
			return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : UIWidgetContainer
{
	public static UIToggle current;
	public static List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mIsActive = true;
	bool mStarted;

	/// <summary>
	/// Setting a grouped toggle to false always switches it off here; NGUI refuses that unless
	/// optionCanBeNone is set, so in a group one toggle stays on.
	/// </summary>
	public bool value { get => mStarted ? mIsActive : startsActive; set => Set(value); }

	void Awake() => list.Add(this);
	void OnDestroy() => list.Remove(this);

	void Start()
	{
		if (!mStarted)
		{
			mIsActive = !startsActive;
			mStarted = true;
			Set(startsActive);
		}
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state)
			return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group && t.value)
					t.Set(false);
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mValue = string.Empty;
	[SerializeField] string mDefaultText = string.Empty;

	public string defaultText
	{
		get => mDefaultText;
		set
		{
			mDefaultText = value ?? string.Empty;
			if (label != null && string.IsNullOrEmpty(mValue))
				label.text = mDefaultText;
		}
	}

	public string value
	{
		get => mValue;
		set
		{
			mValue = value ?? string.Empty;
			if (label != null)
				label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public int numberOfSteps;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected float mAlpha = 1f;

	public float value
	{
		get => numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue;
		set => mValue = Mathf.Clamp01(value);
	}

	public float alpha { get => mAlpha; set => mAlpha = value; }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
	[SerializeField] float mSize = 1f;

	public float barSize { get => mSize; set => mSize = Mathf.Clamp01(value); }
}

public class UICamera : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);

	public static Camera currentCamera;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static GameObject fallThrough;
	public static BoolDelegate onPress;
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
