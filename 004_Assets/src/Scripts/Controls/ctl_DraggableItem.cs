/*
 * Fills a list item's name label and its tag's text and icon through children found by name, and
 * turns its UIDragScrollView on or off so dragging the item does or does not scroll.
 */
using UnityEngine;

public class ctl_DraggableItem : MonoBehaviour
{
	[HideInInspector]
	public int			depthBefore = 0;
	[HideInInspector]
	public int			baseDepth = 0;
	[HideInInspector]
	public int[]		depthNumbers;
		
	public void SetItemName(string text)
	{
		UILabel lbl = ObjectFinder.Seek(gameObject, "lbl_ItemName").GetComponent<UILabel>();
		lbl.text = text;
	}

	public void SetItemText(string text)
	{
		ObjectFinder.Seek(gameObject, "tag_Item").GetComponent<ctl_Tag>().SetText(text);
	}
	public void SetItemIcon(string spriteName)
	{
		ObjectFinder.Seek(gameObject, "tag_Item").GetComponent<ctl_Tag>().SetIcon(spriteName);
	}

	public void SetDraggable(bool active)
	{
		UIDragScrollView drgSv = GetComponent<UIDragScrollView>();
		drgSv.enabled = active;
	}

}
