/*
 * Fills a wrapping inventory grid in three steps. SetItem splits each item's amount into stacks of
 * slot size. SetSlot reads the bag's unlocked slot count from the local database and works out
 * where the last rows fall. OnInitializeItem, hooked into the wrap content, shows or hides slots
 * and fills them row by row as rows scroll into view. The expanded name, uid and amount lists only
 * grow in this class, so a second SetItem call appends its stacks after the first set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ctl_ScrollView_Infinite : MonoBehaviour
{
	[HideInInspector]
	public int depthBefore;
	[HideInInspector]
	public int baseDepth;
	[HideInInspector]
	public int[] depthNumbers;
	public UIScrollView SView;
	public ctl_ScrollBar Slider;
	public UIWrapContent Wrap;
	public view_ResourceBagUnit[] Items;
	public int ItemsInRow = 4;
	[HideInInspector]
	public int slotSize;
	[HideInInspector]
	public int totalSlotSize;
	[HideInInspector]
	public int slotCapacity;
	[HideInInspector]
	public int totalCapacity;
	int slotRest;
	int lastSlotRow;
	int lastCapacityRow;
	int capacityRest;
	
	//uidList 담기.
	[HideInInspector]
	public int [] itemsUids = new int[20];
	//duplicating
	[HideInInspector]
	public List<string> nameList = new List<string>();
	[HideInInspector]
	public List<int> uidList = new List<int>();
	[HideInInspector]
	public List<int> amountList = new List<int>();

	public void SetItem (string[] itemNames, int[] itemUids, int[] itemAmounts)
	{
		Wrap.onInitializeItem = OnInitializeItem;
		//duplicating
		for (int i = 0; i < itemNames.Length; i++)
		{
			// Each item gets ceil(amount / slotCapacity) stacks. With capacity 10, an amount of 25
			// gives three stacks of 10, 10 and 5, and an amount of 20 gives two stacks. An amount
			// of 0 adds no stack.
			for (int j = 0; j < Mathf.Ceil((float)itemAmounts[i] / (float)slotCapacity); j++)
			{
				nameList.Add(itemNames[i]);
				uidList.Add(itemUids[i]);
				// Every stack but the last is full. The last stack is also full when the amount
				// divides evenly; otherwise it holds the remainder.
				if (j < Mathf.Ceil((float)itemAmounts[i] / (float)slotCapacity)-1||itemAmounts[i] % slotCapacity == 0)
				{
					amountList.Add(slotCapacity);
				}
				else
				{
					amountList.Add(itemAmounts[i] % slotCapacity);
				}
				
				
			}
		}
		SetSlot(nameList.Count);
	}

	void SetSlot (int size)
	{
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format("level={0}", InventoryManager.m_bagExpansionCurrLevel), false, new string[]{"currentslot"});
		queryResult.Step();
		totalCapacity = queryResult.GetInteger("currentslot");

		queryResult.Release();
		if (Slider != null)
		{
			Slider.scrollbar.value = 0;
		}
		slotSize = size;
		// slotRest is the number of filled slots in the last row, from 1 to 4. For example, 10
		// stacks leave 2, and 8 stacks count as a full 4.
		slotRest = size % 4;
		if (slotRest == 0)
		{
			slotRest = 4;
		}
		// Rows are numbered from 0 downward as negative numbers, so floor(size / -4) + 1 is the
		// last row's index. With 10 stacks this is floor(-2.5) + 1 = -2, giving rows 0, -1 and -2;
		// with 8 stacks it is -1.
		lastSlotRow = (int)Mathf.Floor(size / -4f) + 1;
		capacityRest = totalCapacity % 4;
		if (capacityRest == 0)
		{
			capacityRest = 4;
		}
		// The same formula applied to the unlocked capacity. It decides which slot objects are
		// shown at all, separately from which slots hold a stack.
		lastCapacityRow = (int)Mathf.Floor(totalCapacity / -4f) + 1;
		// The wrap's lowest row comes from the inventory manager's resource count, not from the
		// stack count worked out above.
		Wrap.minIndex = (int)Mathf.Floor(InventoryManager.m_list_ResourceInfo.Count / -4f) + 1;
		Wrap.SortAlphabetically();
		SView.ResetPosition();
		gameObject.GetComponent<scrview_Infinite>().Refresh();
	}

	void OnInitializeItem (GameObject go, int WrapIndex, int realIndex)
	{
		//Range (실제 인덱스 : 0 일때 삐져 나오면 맨 위에 정상적으로 출력 안됨.
		if (realIndex > 0)
		{
			return;
		}
		
		//WrapIndex : 실제 항목 위치 index
		//realIndex : 실제 index값(drag했을 때 변경되는 비율 값)
		//현재 capacity on/off
		if (realIndex == lastCapacityRow)
		{
			for (int i = 0; i < capacityRest; i++)
			{
				
				Items[WrapIndex * ItemsInRow + i].gameObject.SetActive(true);
			}
			for (int i = 0; i < (ItemsInRow - capacityRest); i++)
			{
				
				Items[WrapIndex * ItemsInRow + capacityRest + i].gameObject.SetActive(false);
			}
		}
		else if (realIndex < lastCapacityRow)
		{
			for (int i = 0; i < ItemsInRow; i++)
			{
				
				Items[WrapIndex * ItemsInRow + i].gameObject.SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < ItemsInRow; i++)
			{
				
				Items[WrapIndex * ItemsInRow + i].gameObject.SetActive(true);
			}
		}
		
		// All 20 slot views are set non-draggable when there are fewer than 16 resources and
		// draggable otherwise, whichever row is being set up.
		if (InventoryManager.m_list_ResourceInfo.Count < 16)
		{
			for(int i=0; i<20; i++)
			{
				Items[i].SetDraggable(false);
			}
		}
		else
		{
			for(int i=0; i<20; i++)
			{
				Items[i].SetDraggable(true);
			}
		}
		
		//lastSlotRow부터 처리하는 구문 //lastSlotRow==0일 때 맨 위에서 항목이 정상적으로 출력되지 않는 문제가 있음. 
		if(realIndex==0 && slotSize <= ItemsInRow)
		{
			for (int i = 0; i < slotSize; i++)
			{
				Items[i].SetOnOff(true);
				DecoItem(i, i);
			}
			for (int i = slotSize; i < 20; i++)
			{
				Items[i].SetOnOff(false);
			}
			return;
		}
		
		// Second pass, contents: stack index = -realIndex * ItemsInRow + column, so row -2, column
		// 1 reads stack 9. WrapIndex only chooses which pooled slot object receives it.
		if (realIndex == lastSlotRow)
		{
			for (int i = 0; i < slotRest; i++)
			{
				Items[WrapIndex * ItemsInRow + i].SetOnOff(true);
				DecoItem(WrapIndex * ItemsInRow + i, -realIndex * ItemsInRow + i);
			}
			for (int i = 0; i < (ItemsInRow - slotRest); i++)
			{
				Items[WrapIndex * ItemsInRow + slotRest + i].SetOnOff(false);
			}
		}
		else if (realIndex < lastSlotRow)
		{
			for (int i = 0; i < ItemsInRow; i++)
			{
				
				Items[WrapIndex * ItemsInRow + i].SetOnOff(false);
			}
		}
		else
		{
			for (int i = 0; i < ItemsInRow; i++)
			{
				
				Items[WrapIndex * ItemsInRow + i].SetOnOff(true);
				DecoItem(WrapIndex * ItemsInRow + i, -realIndex * ItemsInRow + i);
			}
		}
	}
	
	/// <summary>
	/// index picks the slot object and realIndex picks the stack; the stack's uid goes into both
	/// itemsUids and the slot view, and its amount is shown as text.
	/// </summary>
	void DecoItem(int index, int realIndex)
	{
		itemsUids[index] = uidList[realIndex];
		Items[index].SetUid(uidList[realIndex]);
		Items[index].SetNumber(amountList[realIndex].ToString());
	}
}
