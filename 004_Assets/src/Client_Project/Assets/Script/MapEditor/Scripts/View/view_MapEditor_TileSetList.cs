/*
 * Lists the distinct tile sets that owned tiles belong to and pages them through the base list.
 * Each set appears once, in the order its first tile appears in the tile inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_MapEditor_TileSetList : view_MapEditor_List
{
    private List<int> m_List_TileSet;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void Initialize()
    {
        base.Initialize();

        m_List_TileSet = new List<int>();
    }
    
    protected override void CheckCount()
    {
        m_List_TileSet.Clear();

        foreach(TileInfo info in InventoryManager.m_list_TileInfo)
        {
            int setId = dbwrapper_TileSet.GetSetID(info.m_UID);
            
            // Contains keeps each set id once, even when many tiles share it.
            if(!m_List_TileSet.Contains(setId))
            {
                m_List_TileSet.Add(setId);
            }
        }
        
        m_Count = m_List_TileSet.Count;

		m_List = new List<int>();
		foreach(int setId in m_List_TileSet)
			m_List.Add(setId);

		UpdateCell ();
    }
    
    protected override void UpdateCell()
    {
        base.UpdateCell ();
    }
    
    /// <summary>
    /// Toggles on only the cell equal to the given unit and toggles off every other cell.
    /// </summary>
    public void SelectUnit(view_MapEditor_TileSetUnit arg_Unit)
    {
        for(int i = 0; i < m_Parent.childCount; i++)
        {
            view_MapEditor_TileSetUnit unit = m_Parent.GetChild(i).GetComponent<view_MapEditor_TileSetUnit>();
            
            unit.Toggle(unit.Equals(arg_Unit));
        }
    }
}
