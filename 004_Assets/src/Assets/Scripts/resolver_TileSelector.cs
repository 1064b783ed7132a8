/*
 * Base for the map editor's tile selector lists. The constructor finds the UIWrapContent under
 * list_TileSelector and binds the virtual UpdateCell as its item callback, so subclasses fill
 * cells by overriding UpdateCell and GetMaxCount. Show and Refresh both rely on HideUnusedCell,
 * which uses GetMaxCount to set the wrap range and to switch slot children on or off.
 * ShowIndicator walks every slot and turns on the indicator only on items whose slot tag value
 * matches a UID.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class resolver_TileSelector
{
	protected AssetResourcePool m_ResourcePool;

	protected GameObject m_go_Root;

	protected rootview_MapEditor m_MapEdtior;

	protected int m_SelectedTileUid;

	protected UIWrapContent m_UIWrapContent;

	protected int m_MaxCount;

	public resolver_TileSelector(GameObject arg_go_Root)
	{
		this.m_ResourcePool = Undisposables.m_ResourcePool;
		this.m_go_Root = arg_go_Root;
		this.m_MapEdtior = ObjectFinder.Seek(GameObject.Find("UI"), new string[]
		{
			"rootview_MapEditor"
		}).GetComponent<rootview_MapEditor>();
		this.m_UIWrapContent = ObjectFinder.Seek(this.m_go_Root, new string[]
		{
			"list_TileSelector",
			"view_SlotContainer",
			"view_Contents"
		}).GetComponent<UIWrapContent>();
		// The method is virtual, so a subclass override receives the wrap content's item
		// callbacks.
		this.m_UIWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.UpdateCell);
	}

	public void Refresh()
	{
		// Order: sort the children, trim to the current count, then reset the scroll view so it
		// starts at the top of the new range.
		this.m_UIWrapContent.SortAlphabetically();
		this.HideUnusedCell();
		ObjectFinder.Seek(this.m_go_Root, new string[]
		{
			"list_TileSelector",
			"view_SlotContainer"
		}).GetComponent<UIScrollView>().ResetPosition();
	}

	public virtual void Show()
	{
		this.m_go_Root.SetActive(true);
		this.HideUnusedCell();
	}

	public virtual void Hide()
	{
		this.m_go_Root.SetActive(false);
	}

	public virtual void ShowIndicator(int arg_Uid)
	{
		Transform transform = this.m_UIWrapContent.transform;
        //contents transform의 자식요소 = slot
		for (int i = 0; i < transform.childCount; i++)
		{
            //slot transform의 자식요소 = Item(tile, house, factory)
            Transform child = transform.GetChild(i);
			// Only the first two items of each slot are checked, so every slot needs at least two
			// item children, each with a slottag_TileSelector.
			for (int j = 0; j < 2; j++)
			{
				GameObject gameObject = child.GetChild(j).gameObject;
				if (gameObject.GetComponent<slottag_TileSelector>().Value == arg_Uid)
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"img_Indicator"
					}).SetActive(true);
				}
				else
				{
					ObjectFinder.Seek(gameObject, new string[]
					{
						"img_Indicator"
					}).SetActive(false);
				}
			}
		}
	}

	protected virtual void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
	}

	protected virtual int GetMaxCount()
	{
		return 0;
	}

	protected virtual void HideUnusedCell()
	{
		int maxCount = this.GetMaxCount();
		Transform transform = this.m_UIWrapContent.transform;
		// Real indices run from -(maxCount - 1) up to 0. For example, 5 gives -4..0. With a count
		// of 0, minIndex becomes 1 and every child is deactivated.
		this.m_UIWrapContent.minIndex = -(maxCount - 1);
		for (int i = 0; i < transform.childCount; i++)
		{
			if (i >= maxCount)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	public virtual void onclick_CellSelected(int arg_UID)
	{
	}
}
