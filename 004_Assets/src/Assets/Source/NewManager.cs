/*
 * Maps each badge category to the UI or world objects that show its "new" marker, and stores each
 * category's on/off state in PlayerPrefs under "new_ui_" followed by the enum name. Initilize
 * rebuilds the map by walking fixed child paths from the UI and Viewport roots, then shows the
 * badges saved as on. SetNewIcon saves the state first and then shows or hides the objects.
 * Several categories share one object, so turning one category off hides that object even if a
 * sibling category is still on. Initilize must run before SetNewIcon reads the map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// @뉴아이콘 예제
// 구매나 새 건물을 짓는등, 뉴아이콘을 달아야 할 때 다음과 같이 NewManager에 뉴아이콘 설정을 요청한다.
// NewManager.SetNewIcon(NewManager.Type.INVEN_DECO, true);

public class NewManager
{
	/// <summary>
	/// The member names are part of the PlayerPrefs keys, so renaming a member loses its saved
	/// state.
	/// </summary>
	public enum Type
	{
		GACHA_FREE,
		GACHA_TICKET,

		SHOP_FACTORY,
		SHOP_DECO,
		SHOP_TILE,

		INVEN_HOUSE,
		INVEN_FACTORY,
		INVEN_DECO,
		INVEN_TILE,

		TREASURE_NEW,
		TREASURE_COMPLETE,
		TREASURE_UPGRADE,

		MERCHANT_UPGRADE,

		PLANTBOOK,
		TOWNHALL,
		COSTUME,
	}
	/// <summary>
	/// Lists can hold several objects. SetNewIcon checks each entry for null and logs an error
	/// instead of stopping.
	/// </summary>
	static Dictionary<Type, List<GameObject>> m_Dictionary = new Dictionary<Type, List<GameObject>>();

	public static void Initilize()
	{
		// Clearing first lets the map be rebuilt on a later call without Add throwing
		// ArgumentException for duplicate keys.
		m_Dictionary.Clear();

		List<GameObject> gameObjects = null;
		var showArea = GameObject.Find("UI");
		var worldView = GameObject.Find("Viewport");


		var menuBar = ObjectFinder.Seek(showArea, "rootview_MenuBar");
		var shop = ObjectFinder.Seek(showArea, "rootview_Store");
		var inventory = ObjectFinder.Seek(showArea, "rootview_Inventory");


		gameObjects = new List<GameObject>();
		// The free and ticket gacha categories both point at the same badge on the gacha button.
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_gacha]", "lbl_Badge"));
		m_Dictionary.Add(Type.GACHA_FREE, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_gacha]", "lbl_Badge"));
		m_Dictionary.Add(Type.GACHA_TICKET, gameObjects);


		gameObjects = new List<GameObject>();
		// Each shop category lights the shared badge on the shop button plus the marker on its own
		// tab.
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(shop, "Root", "view_Tabs", "view_toggle_Factory", "New"));
		m_Dictionary.Add(Type.SHOP_FACTORY, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(shop, "Root", "view_Tabs", "view_toggle_Deco", "New"));
		m_Dictionary.Add(Type.SHOP_DECO, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_shop]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(shop, "Root", "view_Tabs", "view_toggle_Tile", "New"));
		m_Dictionary.Add(Type.SHOP_TILE, gameObjects);


		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		// INVEN_HOUSE alone also lights the badge on the edit-town button.
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_right]", "[btn_edit_town]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(inventory, "Root", "view_Tabs", "view_toggle_House", "New"));
		m_Dictionary.Add(Type.INVEN_HOUSE, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(inventory, "Root", "view_Tabs", "view_toggle_Factory", "New"));
		m_Dictionary.Add(Type.INVEN_FACTORY, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(inventory, "Root", "view_Tabs", "view_toggle_Deco", "New"));
		m_Dictionary.Add(Type.INVEN_DECO, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_inven_build]", "lbl_Badge"));
		gameObjects.Add(ObjectFinder.Seek(inventory, "Root", "view_Tabs", "view_toggle_Tile", "New"));
		m_Dictionary.Add(Type.INVEN_TILE, gameObjects);

	
		gameObjects = new List<GameObject>();
		// World-space markers hang under building objects in the Viewport. The three treasure
		// categories use three different children of Tavern.
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Buildings", "Tavern", "New"));
		m_Dictionary.Add(Type.TREASURE_NEW, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Buildings", "Tavern", "Complete"));
		m_Dictionary.Add(Type.TREASURE_COMPLETE, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Buildings", "Tavern", "Upgrade"));
		m_Dictionary.Add(Type.TREASURE_UPGRADE, gameObjects);


		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Buildings", "WanderingMerchant", "Upgrade"));
		m_Dictionary.Add(Type.MERCHANT_UPGRADE, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(menuBar, "view_UserTown", "[group_center]", "[group_popup_menu]", "[btn_book]", "lbl_Badge"));
		m_Dictionary.Add(Type.PLANTBOOK, gameObjects);

		gameObjects = new List<GameObject>();
		// This list is used only when TOWNHALL is turned off. Turning it on goes through the
		// Townhall component instead.
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Houses", "TownHall", "New"));
		m_Dictionary.Add(Type.TOWNHALL, gameObjects);

		gameObjects = new List<GameObject>();
		gameObjects.Add(ObjectFinder.Seek(worldView, "Objects", "Buildings", "CostumeShop", "New"));
		m_Dictionary.Add(Type.COSTUME, gameObjects);

		// Runs after every key has been added, because SetNewIcon looks up the map for each
		// restored category.
		LoadValues();
	}

	static void LoadValues()
	{
		foreach(Type type in Enum.GetValues(typeof(Type)))
		{
			// GetInt returns 0 for a missing key, so categories that were never set stay off. Both
			// gacha categories and TREASURE_COMPLETE are never restored here, whatever was saved.
			if(PlayerPrefs.GetInt(string.Format("new_ui_{0}", type)) == 1 && type != Type.GACHA_FREE && type != Type.GACHA_TICKET && type != Type.TREASURE_COMPLETE)
			{
				SetNewIcon(type, true);
				Debug.Log(string.Format("new_ui_{0}", type));
			}
		}
	}

	public static void SetNewIcon(Type arg_Type, bool arg_Active)
	{
		if(arg_Active == true)
		{
			PlayerPrefs.SetInt(string.Format("new_ui_{0}", arg_Type), 1);

			if(arg_Type == Type.TOWNHALL)
			{
				// Looks up the scene again on each call instead of using the map. Nothing on the
				// off path below calls ShowBuildCompleteBtn(false).
				var obj = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Houses", "TownHall");
				var townhall = obj.GetComponent<Townhall>();
				townhall.ShowBuildCompleteBtn(true);
			}
			else
			{
				foreach (var newObject in m_Dictionary[arg_Type])
				{
					if(newObject != null)
					{
						Debug.Log("parent.name = " + newObject.transform.parent.name);
						newObject.SetActive(true);
					}
					else
					{
						Debug.LogError("Null object found.");
					}
				}
			}

		}
		else
		{
			// Saved as 0 before the gacha check. When that check returns early, the stored state
			// is off while the badge stays visible.
			PlayerPrefs.SetInt(string.Format("new_ui_{0}", arg_Type), 0);

			switch(arg_Type)
			{
			case Type.GACHA_FREE:
			case Type.GACHA_TICKET:
				// If any consumable with Id 1 or 2 has a nonzero count, the method returns without
				// hiding anything. For example, Id 2 with count 3 keeps the gacha badge shown.
				for( int i=0; i<InventoryManager.m_list_Consumable.Count; i++ )
				{
					if(InventoryManager.m_list_Consumable[i].Id == 1 || InventoryManager.m_list_Consumable[i].Id == 2 )
					{
						if (InventoryManager.m_list_Consumable[i].Count != 0)
						{
							return;
						}
					}
				}
				break;
			}

			// Hides every object in the list, including objects shared with other categories that
			// are still on.
			foreach (var newObject in m_Dictionary[arg_Type])
			{
				if(newObject != null)
				{
					newObject.SetActive(false);
				}
				else
				{
					Debug.LogError("Null object found.");
				}
			}
		}
	}
}
