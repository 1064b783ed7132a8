/*
 * Sets the tag's child label text and icon sprite, and shows or hides each one; every call looks
 * up the child again by name instead of keeping a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctl_Tag : MonoBehaviour
{
	[HideInInspector]
	public int depthBefore;
	[HideInInspector]
	public int baseDepth;
	[HideInInspector]
	public int[] depthNumbers;
	
	public void SetText (string text)
	{
		ObjectFinder.Seek(gameObject, "lbl_Text").GetComponent<UILabel>().text = text;
	}
	
	public void SetIcon (string spriteName)
	{
		ObjectFinder.Seek(gameObject, "spr_Icon").GetComponent<UISprite>().spriteName = spriteName;
	}
	
	public void SetTextActive (bool active)
	{
		ObjectFinder.Seek(gameObject, "lbl_Text").SetActive(active);
	}
	
	public void SetIconActive (bool active)
	{
		ObjectFinder.Seek(gameObject, "spr_Icon").SetActive(active);
	}
}
