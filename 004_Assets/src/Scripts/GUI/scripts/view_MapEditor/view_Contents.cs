/*
 * Acts as the hub of the map editor's content panels, forwarding show, refresh and mode requests
 * to the bottom inventory panel, the right tile-list panel, the object tab and rootview_MapEditor.
 * Initialize must run first, since most methods use the references it caches. The tooltip and
 * tile-list panels are instead looked up by child path on each call.
 */
using UnityEngine;

public class view_Contents : MonoBehaviour
{
	private rootview_MapEditor m_Rootview;
	private view_MapEditor_Bottom m_Bottom;
	private view_MapEditor_Right m_Right;
	private view_MapEditorTab m_Tab;

	/// <summary>
	/// The rootview is found under the scene object named UI, and the others by child path under
	/// this object. The bottom and right panels are initialized here, but the tab is not.
	/// </summary>
	public void Initialize()
	{
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), new[] { "rootview_MapEditor" }).GetComponent<rootview_MapEditor>();
		m_Bottom = ObjectFinder.Seek(gameObject, new[] { "view_bot" }).GetComponent<view_MapEditor_Bottom>();
		m_Bottom.Initialize();
		m_Right = ObjectFinder.Seek(gameObject, new[] { "view_right" }).GetComponent<view_MapEditor_Right>();
		m_Right.Initialize();
		m_Tab = ObjectFinder.Seek(gameObject, new[] { "view_bot", "[group_inven]", "[group_mode_object]", "[group_tab]" }).GetComponent<view_MapEditorTab>();
	}

	public void RefreshObj()
	{
		m_Bottom.Refresh();
	}

	public void RefreshTile()
	{
		m_Bottom.Refresh();
		m_Right.Refresh();
	}

	public void RefreshDeco()
	{
		m_Bottom.RefreshDeco();
	}

	public void Show_Bot(bool arg_Active)
	{
		m_Bottom.gameObject.SetActive(arg_Active);
	}

	/// <summary>
	/// Store flow: opens the bottom panel on the store item, and for tiles also opens the right
	/// tile list for that tile's set.
	/// </summary>
	public void Show_FromStore(BuildingType arg_Type, int arg_Uid)
	{
		m_Bottom.gameObject.SetActive(true);
		m_Bottom.Show_Store(arg_Type, arg_Uid);
		ShowStoreUnit(arg_Type, arg_Uid);
		
		if (arg_Type == BuildingType.TILE)
		{
			ShowTileList_Store(arg_Uid);
		}
	}

	public void Show_FromInventory(BuildingType arg_Type, int arg_Uid = 0)
	{
		m_Bottom.gameObject.SetActive(true);
		m_Bottom.Show_Inven(arg_Type);

		m_Tab.Change(arg_Type);
	}

	public void Show_FromMapEdit()
	{
		m_Bottom.Show_MapEditor();
		m_Tab.Change(BuildingType.HOUSE);
	}

	public void Hide()
	{
		m_Right.Hide();
	}

	/// <summary>
	/// Types other than house, factory and deco leave the bottom panel unchanged.
	/// </summary>
	public void ChangeType(BuildingType arg_Type)
	{
		switch (arg_Type)
		{
			case BuildingType.HOUSE:
			{
				m_Bottom.Inven_House();
				break;
			}
			case BuildingType.FACTORY:
			{
				m_Bottom.Inven_Factory();
				break;
			}
			case BuildingType.DECO:
			{
				m_Bottom.Inven_Deco();
				break;
			}
		}
	}
	
	public void ChangeToTileMode()
	{
		m_Bottom.Inven_TileMode();
		m_Rootview.ChangeMapEditMode(rootview_MapEditor.MapEditMode.EDIT_TILE);
	}

	/// <summary>
	/// Object mode always restarts on the house tab and hides the tile panel before switching the
	/// rootview's edit mode.
	/// </summary>
	public void ChangeToObjMode()
	{
		m_Tab.Change(BuildingType.HOUSE);
		m_Bottom.Inven_ObjMode();
		m_Right.Hide();
		m_Rootview.ChangeMapEditMode(rootview_MapEditor.MapEditMode.EDIT_BUILDING);
	}
	
	public void ShowTooltip(BuildingType arg_Type, int arg_Uid)
	{
		ObjectFinder.Seek(gameObject, new[] { "view_tooltip" }).GetComponent<view_MepEditor_Tooltip>().Show(arg_Type, arg_Uid);
	}

	public void HideTooltip()
	{
		ObjectFinder.Seek(gameObject, new[] { "view_tooltip" }).GetComponent<view_MepEditor_Tooltip>().Hide();
	}

	/// <summary>
	/// Both install paths cast BuildingType to Category by numeric value and differ only in
	/// InstallType.
	/// </summary>
	public void GenerateItem(BuildingType arg_Type, int arg_Uid)
	{
		m_Rootview.InstallObject((Category)arg_Type, arg_Uid, InstallType.FROM_INVENTORY);
	}

	public void BuyItem(BuildingType arg_Type, int arg_Uid)
	{
		m_Rootview.InstallObject((Category)arg_Type, arg_Uid, InstallType.FROM_LIST_STORE);
	}
	
	public void ShowTileList_Inven(int arg_SetId)
	{
		m_Right.Show_Inven(() =>
			{
				ObjectFinder.Seek( gameObject, new[] { "view_right", "[group_inven]" } ).GetComponent<view_MapEditor_TileList_Inven>()
					.Show( arg_SetId );
			} );
	}

	public void ShowTileList_Store(int arg_Uid)
	{
		// The store list is keyed by tile set, so the tile uid is first mapped to its set id.
		var id = dbwrapper_TileSet.GetSetID(arg_Uid);
		ObjectFinder.Seek(gameObject, new[] { "view_right", "[group_store]" }).GetComponent<view_MapEditor_TileList_Store>().Show(id);
		m_Right.Show_Store();
	}

	public void ShowStoreUnit(BuildingType arg_Type, int arg_Uid)
	{
		ObjectFinder.Seek(m_Bottom.gameObject, new[] { "[group_store]" }).GetComponent<view_MapEditor_StoreUnit>().Show(arg_Type, arg_Uid);
	}
}
