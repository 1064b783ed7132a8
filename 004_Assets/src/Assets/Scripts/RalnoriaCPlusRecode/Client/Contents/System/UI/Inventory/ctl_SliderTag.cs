/*
 * Maps a scroll bar's value from 0 to 1 onto a whole amount from 1 to totalAmount. It shows that
 * amount in the thumb's tag, stores it in currentAmount, and can step the bar one unit either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctl_SliderTag : MonoBehaviour
{
	[HideInInspector]
	public int depthBefore;
	[HideInInspector]
	public int baseDepth;
	[HideInInspector]
	public int[] depthNumbers;
	[HideInInspector]
	public int totalAmount;
	[HideInInspector]
	public int currentAmount;

	public ctl_Tag ThumbValue;
	UIScrollBar slider;

	void Awake ()
	{
		slider = gameObject.GetComponent<UIScrollBar>();
	}

	public void SetValue (float f)
	{
		if (slider != null)
		{
			slider.value = f;
		}
	}

	public void OnSliderChange ()
	{
		if (slider != null)
		{
			// With totalAmount 5, a value of 0.5 gives round(2) + 1 = 3. The PlusOne and MinusOne
			// step of 1/(totalAmount - 1) moves exactly one unit.
			ThumbValue.SetText(string.Empty + (Mathf.Round(slider.value * (totalAmount - 1)) + 1));

			currentAmount = (int)(Mathf.Round(slider.value * (totalAmount - 1)) + 1);
		}
	}
	
	public void PlusOne()
	{
		slider.value += ((float)(1f/(float)(totalAmount-1f)));
	}

	public void MinusOne()
	{
		slider.value -= ((float)(1f/(float)(totalAmount-1f)));
	}
}
