/*
 * Factory list: each count check rebuilds the cell UIDs from the inventory's factory entries and
 * redraws the cells.
 */
using UnityEngine;
using System.Collections.Generic;

using DarkTonic.MasterAudio;


public class view_MapEditor_FactoryList : view_MapEditor_List {
	//--------------------------------------------------------------------------------
	// 초기 설정
	//--------------------------------------------------------------------------------
	protected override void OnEnable() {
		base.OnEnable();
	}
	

	protected override void CheckCount() {
		base.CheckCount();
		m_Count = InventoryManager.m_list_FactoryInfo.Count;
		m_List = new List<int>();
		// No sort is applied, so cells keep the inventory's order, unlike the deco list.
		foreach(FactoryInfo info in InventoryManager.m_list_FactoryInfo)
			m_List.Add(info.m_UID);

		UpdateCell();
	}

	protected override void UpdateCell() {
		base.UpdateCell();
	}
}
