/*
 * Fills the three fixed slots under [group_list] from TreasureManager's working list. Slot i shows
 * list item i through its view_TreasureWorkingInfo, and slots past the list's Count get null. A
 * status label shows the count against the limit of 3. The group therefore needs at least three
 * children, each with a view_TreasureWorkingInfo component.
 */
using System.Collections.Generic;
using SyleRen;
using ShareLogic;
using UnityEngine;

public class view_TreasureWorkingList : MonoBehaviour {

	public void Show()
		{

		List<TreasureInfo> unitList = TreasureManager.GetWorkingList();

		//유닛리스트(Group_유닛리스트) 하위 출력
		for (int i = 0; i < 3; i++ )
			{
			// With two items, slots 0 and 1 are filled and slot 2 is emptied.
			if ((i) < unitList.Count)
				{
				SetInfo(i, unitList[i]);
				}
			else 
				{
				SetEmpty(i);
				}
			}

		// 현재 보물 슬롯 갯수 Uid
		ObjectFinder.Seek( base.gameObject , new string[] { "[group_slot_status]" , "lbl_status"} ).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(2411) + " ({0}/{1})", unitList.Count,3);

		}

	private void SetInfo(int arg_Index, TreasureInfo arg_Info)
		{
		// 갯수별 접근해서 정보갱신
		GameObject group = ObjectFinder.Seek(this.gameObject, new string[] { "[group_list]" });
		GameObject child = group.transform.GetChild(arg_Index).gameObject;

		// [enable] is switched on here, then SetPoint sets it again from the treasure's state.
		ObjectFinder.Seek(child, "[enable]").SetActive(true);

		child.GetComponent<view_TreasureWorkingInfo>().SetPoint(arg_Info);
		}

	private void SetEmpty(int arg_Index)
		{
		GameObject group = ObjectFinder.Seek(this.gameObject, new string[] { "[group_list]" });
		GameObject child = group.transform.GetChild(arg_Index).gameObject;
		// Both state groups are hidden before SetPoint(null), which shows the [disable] group.
		ObjectFinder.Seek(child , "[enable]" ).SetActive(false);

		ObjectFinder.Seek(child , "[complete]" ).SetActive(false);

		child.GetComponent<view_TreasureWorkingInfo>().SetPoint(null);
		}
	}
