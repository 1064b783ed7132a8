/*
 * Lists owned tiles that belong to one tile set, through an NGUI UIWrapContent that reuses a fixed
 * pool of cells while scrolling. Show sets the set id and title, initializes on first use and
 * reloads the list. OnEnable is empty, so enabling the object alone loads nothing. The wrap
 * content reports real indices from 0 downward, and UpdateCell negates them to index the tile
 * list.
 */
using UnityEngine;

using System.Collections.Generic;

public class view_MapEditor_TileList_Inven : view_MapEditor_List
{
	private List<TileInfo> m_List_Info;

	// 타일셋 아이디
	private int m_SetId;
	
	public void Show(int arg_SetId)
	{
		m_SetId = arg_SetId;
		
		SetName ();

		if (!m_Initialized)
		{
			Initialize();
		}
		
		Refresh ();
	}
	
	protected override void OnEnable()
	{
	}
	
	protected override void Initialize()
	{
		base.Initialize ();
		
		m_Parent.GetComponent<UIWrapContent> ().onInitializeItem = new UIWrapContent.OnInitializeItem (UpdateCell);

		foreach (Transform child in m_Parent) {
			// Every child must have a MapEditor_UnitController, whose DragStarted is hooked to the
			// scroll view's drag start.
			m_Parent.GetComponent<UIScrollView>().onDragStarted += child.GetComponent<MapEditor_UnitController>().DragStarted;
		}
	}

	public override void Refresh()
	{
		// 인벤토리 정보 리로드
		if (m_List_Info == null)
		{
			m_List_Info = new List<TileInfo> ();
		}
		
		m_List_Info.Clear ();
		
		foreach (TileInfo info in InventoryManager.m_list_TileInfo)
		{
			if(dbwrapper_TileSet.GetTileSetID(info.m_UID) == m_SetId)
				m_List_Info.Add (info);
		}
		
		CheckCount ();

		// Limits wrapping to count items, real indices 0 down to -(count-1); for example, 5 tiles
		// give minIndex -4.
		m_Parent.GetComponent<UIWrapContent> ().minIndex = -m_Count + 1;
		m_Parent.GetComponent<UIWrapContent> ().SortAlphabetically ();
		
		m_Parent.GetComponent<UIScrollView> ().ResetPosition ();
	}

	private void SetName()
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[window_header]", "lbl_title"
		}).GetComponent<UILabel>().text = dbwrapper_TileSet.GetTileSetName(m_SetId);
	}

	protected override void CheckCount ()
	{
		// 보유 수량 체크
		m_Count = m_List_Info.Count;
		
		for(int i = 0; i < m_Parent.childCount; i++)
		{
			m_Parent.GetChild(i).gameObject.SetActive(i < m_Count);
		}
	}
	
	// WrapContent init callback
	public void UpdateCell(GameObject arg_Sender, int arg_WrapIndex, int arg_RealIndex)
	{
		// After negation, indices outside 0 to count-1 are ignored and leave the cell unchanged.
		if (-arg_RealIndex < 0 || -arg_RealIndex >= m_Count)
			return;

		int uid = m_List_Info [-arg_RealIndex].m_UID;

		// The cell is marked as coming from the inventory before it receives its uid.
		arg_Sender.GetComponent<view_MapEditor_TileUnit>().SetFromInven ();
		arg_Sender.GetComponent<view_MapEditor_TileUnit> ().SetUid (uid);
	}

	public void SelectUnit(view_MapEditor_TileUnit arg_Unit)
	{
		for(int i = 0; i < m_Parent.childCount; i++)
		{
			view_MapEditor_TileUnit unit = m_Parent.GetChild(i).GetComponent<view_MapEditor_TileUnit>();
			
			unit.Toggle(unit.Equals(arg_Unit));
		}
	}
}
