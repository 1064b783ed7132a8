/*
 * Lists owned houses for the map editor, filtered by six rank checkboxes and sorted by level.
 * CheckCount reads the Checker states of R_1..R_3 and N_1..N_3 under the option group, keeps the
 * houses whose class and grade match a ticked box, and hands their house ids to the base list for
 * paging. Option goes back to the first page before refreshing, so a filter change never lands on
 * a page past the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_MapEditor_HouseList : view_MapEditor_List
{	
	private List<HouseInfo> m_List_HouseInfo;
	private GameObject m_Option;

	protected override void Initialize()
	{
		base.Initialize ();
		
		m_List_HouseInfo = new List<HouseInfo>();
		m_Option = ObjectFinder.Seek(base.gameObject, new string[]{"[group_option]"});
	}

	protected override void OnEnable()
	{
		m_PageIndex = 0;
		
		base.OnEnable ();
	}

	public void Option()
	{
		m_PageIndex = 0;
		
		Refresh ();
	}

	protected override void CheckCount()
	{
		base.CheckCount ();

		m_List_HouseInfo.Clear ();

		// R and N hold the ticked state for grades 1 to 3 of each class, at index grade minus one.
		bool[] R = new bool[3];
		bool[] N = new bool[3];
		
		for(int i = 0; i < 3; i++)
		{
			R[i] = ObjectFinder.Seek(m_Option, new string[]{
				string.Format("R_{0}", i+1), "Checker"
			}).activeSelf;
			
			N[i] = ObjectFinder.Seek(m_Option, new string[]{
				string.Format("N_{0}", i+1), "Checker"
			}).activeSelf;
		}
		
		m_List_HouseInfo = InventoryManager.m_list_HouseInfo.FindAll(x => 
		                                                             {
			bool isEqual = false;
			                                                             
			// With no box ticked, every house passes. Otherwise mandrake_class 1 reads N and any
			// other class reads R, e.g. class 1 grade 2 is kept only if N[1] is ticked.
			if(!R[0] && !R[1] && !R[2] && !N[0] && !N[1] && !N[2])
				isEqual = true;
			else
			{
				SQLiteQuery query = dbwrapper_House.GetQR_HouseInfo(x.HouseId, new string[]{"mandrake_class", "mandrake_grade"});
				query.Step();
				
				if(query.GetInteger("mandrake_class") == 1)
					isEqual = N[query.GetInteger("mandrake_grade")-1];
				else
					isEqual = R[query.GetInteger("mandrake_grade")-1];
				
				query.Release();
			}
			                                                             
			return isEqual;
		});
		
		// Comparing x2 to x1 sorts by level, highest first.
		m_List_HouseInfo.Sort ((x1, x2) => x2.Level.CompareTo(x1.Level));

		m_Count = m_List_HouseInfo.Count;

		m_List = new List<int>();
		foreach(HouseInfo info in m_List_HouseInfo)
			m_List.Add(info.HouseId);

		UpdateCell ();
	}

	protected override void UpdateCell()
	{
		base.UpdateCell ();
	}
}
