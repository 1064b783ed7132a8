/*
 * Finds placed houses in the scene by id and decides whether a house can still be installed.
 * GetHouseInfo checks each child of "Houses" under "Objects". IsItInstallable returns true only
 * when the id is neither placed in the scene nor held in InventoryManager's house list.
 */
using UnityEngine;
using FOM.ShareTable.GameContentTables;

public class HouseManager
{
	public HouseManager () {}
	
	public static House GetHouseInfo(int arg_HouseUID)
	{
		Transform parentTransform = ObjectFinder.Seek(GameObject.Find("Objects"), "Houses").transform;

		for (int i = 0; i < parentTransform.childCount; i++)
		{
			GameObject instance = parentTransform.GetChild(i).gameObject;
			// Every child under Houses must carry a House component, because its m_Info is read
			// without a null check.
			House houserData = instance.GetComponent<House>();
			
			if (houserData.m_Info.HouseId == arg_HouseUID)
			{
				return houserData;
			}
		}

		return null;
	}
	
	public static bool IsItInstallable(int arg_UID)
	{
		House houseInfo = GetHouseInfo(arg_UID);
		
		if (houseInfo != null)
		{
			return false;
		}
		else
		{
			HouseInfo inventoryItem = InventoryManager.m_list_HouseInfo.Find(x => x.HouseId == arg_UID);
			
			if (inventoryItem != null)
			{
				return false;
			}
		}
		
		return true;
		
	}
}
