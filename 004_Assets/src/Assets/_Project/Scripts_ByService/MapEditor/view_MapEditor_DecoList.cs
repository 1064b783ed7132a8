/*
 * Deco list: each count check rebuilds the cell UIDs from the inventory's deco entries, sorts them
 * and redraws the cells.
 */
using UnityEngine;
using System.Collections.Generic;

using DarkTonic.MasterAudio;

public class view_MapEditor_DecoList : view_MapEditor_List {
	//--------------------------------------------------------------------------------
	// 초기 설정
	//--------------------------------------------------------------------------------
	protected override void OnEnable() {
		base.OnEnable();
	}
	
	protected override void CheckCount() {
		base.CheckCount();
		m_Count = InventoryManager.m_list_DecoInfo.Count;
		m_List = new List<int>();

		foreach(DecoInfo info in InventoryManager.m_list_DecoInfo)
			m_List.Add(info.m_UID);
		
		// Cells follow UID order, not inventory order; for example, UIDs 7, 3, 5 become 3, 5, 7.
		m_List.Sort();
		UpdateCell();
	}
	
	protected override void UpdateCell() {
		base.UpdateCell();

	}
}
