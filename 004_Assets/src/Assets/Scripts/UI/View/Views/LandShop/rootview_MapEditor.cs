/*
 * Runs the map editor screen, where the player places and moves houses, factories, decorations and
 * tiles. Show switches the editor on once, optionally pans the main camera, and enters building
 * mode. InstallObject spawns a placement handle from the inventory or store. ShowTileHandler lifts
 * a tile off the map into a clone. RestoreSelectedObject puts a picked object back in its original
 * state. ChangeMapEditMode turns colliders, overlays and scene layers on or off for each mode. Two
 * references are shared: m_ObjectInstalling is the new, uncommitted object and m_SelectedObject is
 * the picked object. Hide tears both down in co_Hide, then rebuilds tile walkability and the
 * pathfinding graph.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single editor view whose state flags drive the handlers. The properties below expose those
/// flags so other components can decide whether a tap may select something.
/// </summary>
public class rootview_MapEditor : View
{
	#region public, private 변수 및 enum 선언 공간

	/// <summary>
	/// The source of the current placement. InstallObject branches on it, OnShow and SelectTile
	/// reset it to FROM_INVENTORY, and leaving the editor sets it to NONE.
	/// </summary>
	private InstallType m_CallerForInstalling;
	/// <summary>
	/// The UID of the tile being handled. ShowTileHandler sets it from a map tile and InstallObject
	/// sets it for a new tile. RestoreSelectedObject writes it back into the map, and
	/// GetProperNewTilePosition avoids neighbours that already hold it.
	/// </summary>
	private int m_SelectedTileUid;
	/// <summary>
	/// The map slot a picked tile came from. SelectObject(false) resets it to -1, and that value
	/// stops RestoreSelectedObject from writing a tile back.
	/// </summary>
	private int m_SelectedTileMapIndex;
	/// <summary>
	/// Recorded by InstallTile together with m_LastInstalledMapIndex.
	/// </summary>
	private int m_LastInstalledTileUid;
	/// <summary>
	/// An object picked up for editing: an existing building, or the clone of a map tile or a newly
	/// spawned tile. RestoreSelectedObject undoes its changes.
	/// </summary>
	private GameObject m_SelectedObject;
	/// <summary>
	/// A newly spawned building handle that is not committed yet. RemoveNotInstalledObject destroys
	/// it when the player starts another placement or leaves the editor.
	/// </summary>
	private GameObject m_ObjectInstalling;
	/// <summary>
	/// Kept in step with m_SelectedObject by SelectObject. prop_CanSelectObject requires this flag
	/// and m_IsObjectInstalling to both be false.
	/// </summary>
	private bool m_ObjectSelected;
	/// <summary>
	/// Kept in step with m_ObjectInstalling by InstallObject(bool, GameObject).
	/// </summary>
	private bool m_IsObjectInstalling;
	/// <summary>
	/// Set only when the tile came from the map through SelectTile. RestoreSelectedObject writes
	/// the original tile back to the map only while this is true.
	/// </summary>
	private bool m_TileSelectedFromMap;
	/// <summary>
	/// The state of the colorize toggle. It is reapplied through MapManager whenever the selection
	/// or the pending install is cleared, and reset to false when editing is disabled.
	/// </summary>
	private bool m_Colorized;
	/// <summary>
	/// Makes Show act only once per session. OnShow sets it and co_Hide clears it after its
	/// one-frame wait.
	/// </summary>
	private bool m_AlreadyOn;
	/// <summary>
	/// Lets OnShow run Initialize lazily, so m_Contents exists before any call that uses it.
	/// </summary>
	private bool m_Init;
	private view_Contents m_Contents;

	/// <summary>
	/// Starting as EDIT_DISABLED means the first ChangeMapEditMode(EDIT_BUILDING) in OnShow counts
	/// as a change and applies the building setup.
	/// </summary>
	private MapEditMode m_MapEditMode = MapEditMode.EDIT_DISABLED;
	/// <summary>
	/// -1 means no tile has been placed yet, and GetProperNewTilePosition then spawns at the
	/// camera. InstallTile overwrites it.
	/// </summary>
	private int m_LastInstalledMapIndex = -1;

	/// <summary>
	/// ChangeMapEditMode has setup code only for EDIT_BUILDING, EDIT_TILE and EDIT_DISABLED. Any
	/// other value is stored and the selected object is restored, but nothing else is changed.
	/// </summary>
	public enum MapEditMode
	{
		EDIT_NONE,
		EDIT_DISABLED,
		EDIT_BUILDING,
		EDIT_TILE,
		EDTI_INSTALL
	}

	public enum MapEditMode_Tile
	{
		EDIT_NONE,
		EDIT_NORMAL,
		EDIT_STORE
	}

	private enum ObjectsLayerType
	{
		HOUSE,
		FACTORY,
		DECO,
		CHARACTER,
		TILE
	}

	#endregion

	#region 프로퍼티
	public MapEditMode prop_MapEditMode
	{
		get { return m_MapEditMode; }
	}

	/// <summary>
	/// The setter logs every value assigned, including the automatic resets in OnShow, SelectTile
	/// and ChangeMapEditMode.
	/// </summary>
	public InstallType prop_CallerForInstalling
	{
		get { return m_CallerForInstalling; }
		set
		{
			m_CallerForInstalling = value;
			Debug.Log(value);
		}
	}

	public int prop_SelectedTileUid
	{
		get { return m_SelectedTileUid; }
	}

	public int prop_SelectedTileMapIndex
	{
		get { return m_SelectedTileMapIndex; }
	}

	public bool prop_ObjectSelected
	{
		get { return m_ObjectSelected; }
	}

	/// <summary>
	/// True only when nothing is selected and nothing is being installed, so only one object can be
	/// handled at a time.
	/// </summary>
	public bool prop_CanSelectObject
	{
		get { return !m_ObjectSelected && !m_IsObjectInstalling; }
	}

	public bool prop_TileSelectedFromMap
	{
		get { return m_TileSelectedFromMap; }
	}

	public bool prop_AlreadyOn
	{
		get { return m_AlreadyOn; }
	}
	#endregion

	// Use this for initialization
	void OnEnable()
	{
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	#region View 공통적 : Show, Hide

	/// <summary>
	/// Finds the view_Contents child and initializes it. Every m_Contents call in this class
	/// depends on this having run first.
	/// </summary>
	public override void Initialize(bool arg_ApplySub = false)
	{
		m_Contents = ObjectFinder.Seek(gameObject, "view_Contents").GetComponent<view_Contents>();
		m_Contents.Initialize();

		m_Init = true;
	}

	/// <summary>
	/// Does nothing while the editor is already on. When the first parameter is true it also pans
	/// the camera. That parameter is unboxed with a cast, so a non-bool first argument throws.
	/// </summary>
	public override void Show(params object[] arg_Params)
	{
		if (m_AlreadyOn == false)
		{
			// The global touch handler's drag start point is refreshed before the editor opens.
			ObjectFinder.Seek(GameObject.Find("System"),
				"Tools", "GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().RefreshDragBeginPoint();

			if (arg_Params.Length > 0 && (bool)arg_Params[0] == true)
			{
				OnShow();

				Transform objPos = ObjectFinder.Seek(GameObject.Find("Viewport"), "LandCollider_Map").transform;
				GameObject cam = GameObject.Find("cam_Main");
				// The pan time grows with the camera's distance from the origin. For example, a
				// camera at (300, 400) is 500 units away, which gives a 0.5 second move to
				// LandCollider_Map.
				float timeVal = Vector2.Distance(cam.transform.position, Vector2.zero) * 0.001f;
				iTween.MoveTo(cam,
					iTween.Hash(
						"x", objPos.position.x,
						"y", objPos.position.y,
						"time", timeVal
					)
				);
			}
			else
			{
				OnShow();
			}
		}
	}

	/// <summary>
	/// Enters the editor. base.Show runs first, then lazy initialization, then state resets, the
	/// switch to building mode, the menu bar swap and the removal of any leftover handle.
	/// </summary>
	public void OnShow()
	{
		base.Show(true);

		if (m_Init == false)
		{
			Initialize();
		}

		m_AlreadyOn = true;
		// Every session starts with the inventory as the placement source.
		prop_CallerForInstalling = InstallType.FROM_INVENTORY;

		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").SetActive(false);

		// Resets the transparency and colorize toggles to off in the option bar.
		ObjectFinder.Seek(gameObject, "view_OptionBar", "toggle_Transparent").GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek(gameObject, "view_OptionBar", "toggle_Colorized").GetComponent<UIToggle>().Set(false);

		// After a Hide the stored mode is EDIT_DISABLED, so this is always treated as a change
		// unless MapManager.m_Editor is null, in which case only the mode is stored.
		ChangeMapEditMode(MapEditMode.EDIT_BUILDING);
		ShowThisViewOnTheScreen(true);
		RemoveNotInstalledObject();

		m_Contents.Show_FromMapEdit();
	}


	/// <summary>
	/// Also used by onclick_Approve. If the store overlay is open, the first call only closes it
	/// and brings back the bottom panel. A later call, with the store closed, leaves the editor.
	/// </summary>
	public override void Hide()
	{
		GameObject store = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store");

		if (store.activeSelf)
		{
			store.SetActive(false);
			m_Contents.Show_Bot(true);
		}
		else
		{
			StartCoroutine(co_Hide());
		}
	}

	/// <summary>
	/// The scene is blocked, one frame passes, and then the editor is torn down. Pending and
	/// selected objects are discarded before the switch to EDIT_DISABLED, which rebuilds
	/// walkability and the A* graph. The scene is unblocked only after everything else has run, and
	/// CloseFinished is the final call.
	/// </summary>
	private IEnumerator co_Hide()
	{
		LoadingIndicator.BlockScene();
		yield return null;
		m_AlreadyOn = false;
		// This destroys the pending handle but leaves the field set. The InstallObject(false) call
		// that follows clears the reference and the flag, and reapplies colorization.
		RemoveNotInstalledObject();
		InstallObject(false);

		ChangeMapEditMode(MapEditMode.EDIT_DISABLED);
		DeselectTile();
		ShowThisViewOnTheScreen(false);

		// Building colliders are rebuilt after the mode switch has re-enabled the main building
		// colliders.
		RefreshBuildingMainCollider();

		m_Contents.Hide();

		// Quest NEW ▶ NEW에 표시할게 있으면 표시한다.
		model_NormalQuest.RefreshQuest(true);
		// MandTalk NEW ▶ NEW에 표시할게 있으면 표시한다.
		MandTalkManager.Refresh();

		base.Hide();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").SetActive(false);

		// This runs even when ChangeMapEditMode returned early because MapManager.m_Editor was
		// null.
		MapManager.ToggleBuildingLandCollider(false);

		LoadingIndicator.UnblockScene();
		CloseFinished();
	}
	#endregion

	#region Tile
	/// <summary>
	/// 하우징 수정 모드 시, 맵 임의 위치의 타일을 핸들링하는 것을 말한다.
	/// </summary>
	/// <param name="arg_Tile"></param>
	public void SelectTile(GameObject arg_Tile)
	{
		// Picking a map tile is refused while another object is selected.
		if (prop_ObjectSelected)
		{
			return;
		}

		// The flag is set before the handler is built, so a later RestoreSelectedObject writes
		// this tile back into its map slot.
		m_TileSelectedFromMap = true;
		ShowTileHandler(arg_Tile);
		prop_CallerForInstalling = InstallType.FROM_INVENTORY;

		int tileSetUniqueID = arg_Tile.GetComponent<TileSet>().prop_UID;
		int setID = dbwrapper_TileSet.GetSetID(tileSetUniqueID);
	}

	public void DeselectTile()
	{
		m_TileSelectedFromMap = false;
	}
	#endregion

	#region 건물 install & restore
	/// <summary>
	/// 타일을 제외한 나머지 항목들을 설치하는 함수.
	/// </summary>
	/// <param name="arg_CAT"></param>
	/// <param name="arg_UID"></param>
	/// <param name="arg_InstallType"></param>
	public void InstallObject(Category arg_CAT, int arg_UID, InstallType arg_InstallType)
	{
		// The source is stored first because every branch below reads prop_CallerForInstalling
		// rather than the argument.
		prop_CallerForInstalling = arg_InstallType;
		// Any previous uncommitted handle is discarded and any picked object is put back before a
		// new handle is spawned.
		RemoveNotInstalledObject();
		RestoreSelectedObject();
		// The user info bar is shown only for store purchases, and hidden for inventory placement.
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo")
			.SetActive(arg_InstallType == InstallType.FROM_STORE || arg_InstallType == InstallType.FROM_LIST_STORE);

		// New buildings spawn at the camera's current position.
		Vector2 camPosition = ObjectFinder.Seek(GameObject.Find("Cameras"),
			"cam_Main").transform.position;

		// Each building category switches to building mode, shows the matching contents panel,
		// instantiates its prefab and shows its handler as INVENTORY or STORE. It then parents the
		// handle under its Objects group and registers it as the pending install. FROM_LIST_STORE
		// spawns only tiles. For buildings with that source, or with NONE, only the mode switch
		// and the log happen.
		switch (arg_CAT)
		{
			case Category.HOUSE:
				ChangeMapEditMode(MapEditMode.EDIT_BUILDING);

				if (prop_CallerForInstalling == InstallType.FROM_INVENTORY)
				{
					m_Contents.Show_FromInventory(BuildingType.HOUSE, 0);

					GameObject houses
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Houses");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Seed"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, BuildingType.HOUSE);
					House building = installHandle.GetComponent<House>();
					HouseInfo houseInfo
						= InventoryManager.m_list_HouseInfo.Find(x => x.HouseId == arg_UID);

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(houses.transform);
					installHandle.transform.localPosition = camPosition;
					
					installHandle.name = arg_UID.ToString();
					building.Initialize(arg_UID);
					building.Reposition();
					building.m_Info = houseInfo;
					// Every placement handle here and in ShowTileHandler uses this same sorting
					// order for its AniClip renderer.
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}
				else if (prop_CallerForInstalling == InstallType.FROM_STORE)
				{
					m_Contents.Show_FromStore(BuildingType.HOUSE, arg_UID);

					GameObject houses
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Houses");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Seed"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.STORE, BuildingType.HOUSE);
					House building = installHandle.GetComponent<House>();

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(houses.transform);
					installHandle.transform.localPosition = camPosition;

					installHandle.name = arg_UID.ToString();
					building.Initialize(arg_UID);
					building.Reposition();
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}

				DebugHelper.Log("[Installing House] uid:{0}", arg_UID);

				break;
			case Category.FACTORY:
				ChangeMapEditMode(MapEditMode.EDIT_BUILDING);

				if (prop_CallerForInstalling == InstallType.FROM_INVENTORY)
				{
					m_Contents.Show_FromInventory(BuildingType.FACTORY, 0);

					GameObject factories
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Factories");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Seed_Factory"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, BuildingType.FACTORY);
					Factory building = installHandle.GetComponent<Factory>();
					FactoryInfo factoryInfo
						= InventoryManager.m_list_FactoryInfo.Find(x => x.m_UID == arg_UID);

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(factories.transform);
					installHandle.transform.localPosition = camPosition;
					
					installHandle.name = arg_UID.ToString();
					building.Initialize(arg_UID);
					building.Reposition();
					building.m_Info = factoryInfo;
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}
				else if (prop_CallerForInstalling == InstallType.FROM_STORE)
				{
					m_Contents.Show_FromStore(BuildingType.FACTORY, arg_UID);

					GameObject factories
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Factories");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Seed_Factory"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.STORE, BuildingType.FACTORY);
					Factory building = installHandle.GetComponent<Factory>();

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(factories.transform);
					installHandle.transform.localPosition = camPosition;

					installHandle.name = arg_UID.ToString();
					building.Initialize(arg_UID);
					building.Reposition();
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}

				DebugHelper.Log("[Installing Factory] uid:{0}", arg_UID);

				break;
			case Category.DECO:
				ChangeMapEditMode(MapEditMode.EDIT_BUILDING);

				// 인벤토리에서
				if (prop_CallerForInstalling == InstallType.FROM_INVENTORY)
				{
					m_Contents.Show_FromInventory(BuildingType.DECO, 0);

					GameObject decoes
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Decoes");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Deco"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, BuildingType.DECO);
					Deco building = installHandle.GetComponent<Deco>();
					// arg_UID must match an entry in m_list_DecoInfo. Otherwise decoInfo is null
					// and reading its storage key below throws.
					DecoInfo decoInfo
						= InventoryManager.m_list_DecoInfo.Find(x => x.m_UID == arg_UID);

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(decoes.transform);
					installHandle.transform.localPosition = camPosition;

					// Deco handles are named "Purchasing", whereas house and factory handles are
					// named after their UID.
					installHandle.name = "Purchasing";
					building.Initialize(arg_UID);
					building.Reposition();
					building.prop_StorageKey = decoInfo.m_StorageSlotKey;
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}
				else if (prop_CallerForInstalling == InstallType.FROM_STORE)
				{
					m_Contents.Show_FromStore(BuildingType.DECO, arg_UID);

					GameObject decoes
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Decoes");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Deco"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.STORE, BuildingType.DECO);
					Deco building = installHandle.GetComponent<Deco>();

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(decoes.transform);
					installHandle.transform.localPosition = camPosition;

					installHandle.name = "Purchasing";
					building.Initialize(arg_UID);
					building.Reposition();
					aniClip.sortingOrder = 24500;

					InstallObject(true, installHandle);
				}

				DebugHelper.Log("[Installing Deco] uid:{0}", arg_UID);

				break;
			// Tiles are registered with SelectObject rather than as a pending install. That means
			// RemoveNotInstalledObject leaves them alone, and RestoreSelectedObject later removes
			// them through their behaviour. They spawn next to the last placed tile rather than at
			// the camera.
			case Category.TILE:
				ChangeMapEditMode(MapEditMode.EDIT_TILE);

				if (prop_CallerForInstalling == InstallType.FROM_INVENTORY)
				{
					m_SelectedTileUid = arg_UID;
					m_Contents.Show_FromInventory(BuildingType.TILE, 0);

					GameObject tiles
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Tiles");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Tile_Install"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, BuildingType.TILE);
					Tile objTile = installHandle.GetComponent<Tile>();
					// As with decos, the UID must exist in m_list_TileInfo, or reading
					// m_StorageSlotKey below throws.
					TileInfo tileInfo
						= InventoryManager.m_list_TileInfo.Find(x => x.m_UID == arg_UID);

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(tiles.transform);
					installHandle.transform.position = GetProperNewTilePosition();
					aniClip.sortingOrder = 24500;

					objTile.Initialize(arg_UID);
					objTile.Reposition();
					objTile.prop_StorageKey = tileInfo.m_StorageSlotKey;

					SelectObject(true, installHandle);
					// Clears the from-map flag so that a later restore does not write a previously
					// picked map tile back.
					DeselectTile();
				}
				else if (prop_CallerForInstalling == InstallType.FROM_STORE
					|| prop_CallerForInstalling == InstallType.FROM_LIST_STORE)
				{
					m_SelectedTileUid = arg_UID;
					// FROM_LIST_STORE tiles skip the store contents panel but otherwise follow the
					// same path as store tiles.
					if (prop_CallerForInstalling == InstallType.FROM_STORE)
					{
						m_Contents.Show_FromStore(BuildingType.TILE, arg_UID);
					}
					

					GameObject tiles
					= ObjectFinder.Seek(GameObject.Find("Viewport"),
						"Objects", "Tiles");

					GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Tile_Install"));
					ObjectFinder.Seek(installHandle, "Handler")
						.GetComponent<Handler>().Show(Handler.HandlerType.STORE, BuildingType.TILE);
					Tile objTile = installHandle.GetComponent<Tile>();

					Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();

					// 데이터 초기화
					installHandle.transform.SetParent(tiles.transform);
					installHandle.transform.position = GetProperNewTilePosition();
					aniClip.sortingOrder = 24500;

					objTile.Initialize(arg_UID);
					objTile.Reposition();

					SelectObject(true, installHandle);
				}

				break;
		}
	}

	/// <summary>
	/// 기존에 설치되어 있던 건물(타일 포함)을 원래 설치 되어 있던 곳으로 되돌림(=위치 상태 되돌림)
	/// </summary>
	public void RestoreSelectedObject()
	{
		if (m_SelectedObject != null)
		{
			// 건물인지 타일인지에 따라서.
			if (m_SelectedObject.GetComponent<House>() != null)
			{
				House building = m_SelectedObject.GetComponent<House>();
				building.m_CurrentBehavior.HideHandeler();
				building.transform.position = building.m_OriginPos;
				if (building.m_SideBeforeChanged != building.m_Side)
				{
					building.Rotate();
				}
				building.SortBuilding();
			}
			else if (m_SelectedObject.GetComponent<Factory>() != null)
			{
				Factory building = m_SelectedObject.GetComponent<Factory>();
				building.m_CurrentBehavior.HideHandeler();
				building.transform.position = building.m_OriginPos;
				if (building.m_SideBeforeChanged != building.m_Side)
				{
					building.Rotate();
				}
				building.SortBuilding();
			}
			else if (m_SelectedObject.GetComponent<Deco>() != null)
			{
				Deco building = m_SelectedObject.GetComponent<Deco>();
				building.m_CurrentBehavior.HideHandeler();
				building.transform.position = building.m_OriginPos;
				if (building.prop_FlippedBeforeChanged != building.prop_Flipped)
				{
					building.Rotate();
				}
				building.SortBuilding();
			}
			else if (m_SelectedObject.GetComponent<Tile>() != null)
			{
				Tile tile = m_SelectedObject.GetComponent<Tile>();
				// The index test skips tiles that were newly spawned, because SelectObject(false)
				// has left the index at -1 and there is no map slot to restore.
				if (m_TileSelectedFromMap && m_SelectedTileMapIndex > -1)
				{
					Map map = GameObject.Find("Map").GetComponent<Map>();
					// Restores the original UID and flip state into the slot that ShowTileHandler
					// emptied.
					map.SetTileUID(prop_SelectedTileMapIndex, prop_SelectedTileUid, tile.prop_FlippedBeforeChanged, true);

					if (tile.prop_FlippedBeforeChanged != tile.prop_Flipped)
					{
						tile.Rotate();
					}
				}
				tile.prop_CurrentBehavior.Destory();
			}
		}

		// This runs even when nothing was selected, which also reapplies colorization and resets
		// the tile map index to -1.
		SelectObject(false);
	}

	/// <summary>
	/// 가장 나중에 설치한 건물(혹은 타일)을 제거
	/// - 현재 설치할(혹은 설치 중인) 건물을 의미한다.
	/// </summary>
	public void RemoveNotInstalledObject()
	{
		// DestroyImmediate removes the handle within the current call, before a new one is
		// spawned. The field is not cleared here, but Unity's overloaded equality makes a
		// destroyed object compare equal to null in later checks.
		if (m_ObjectInstalling != null)
		{
			DestroyImmediate(m_ObjectInstalling);
		}
	}
	#endregion

	#region btn
	/// <summary>
	/// Ignored while editing is disabled. The second argument passes whether the editor is in
	/// building mode. Both the pending handle and the selected object then show their
	/// RegionChecker.
	/// </summary>
	public void onclick_toggle_ShowColor(UIToggle arg_Sender)
	{
		if (m_MapEditMode == MapEditMode.EDIT_DISABLED)
		{
			return;
		}

		m_Colorized = arg_Sender.value;
		MapManager.ToggleColorizedBuildings(m_Colorized, m_MapEditMode == MapEditMode.EDIT_BUILDING);

		if (m_ObjectInstalling != null)
		{
			ObjectFinder.Seek(m_ObjectInstalling, "RegionChecker").GetComponent<RegionChecker>().Show(true);
		}
		if (m_SelectedObject != null)
		{
			ObjectFinder.Seek(m_SelectedObject, "RegionChecker").GetComponent<RegionChecker>().Show(true);
		}

	}

	/// <summary>
	/// Ignored while editing is disabled. Otherwise transparency follows the toggle, with the
	/// current building-mode flag passed along.
	/// </summary>
	public void onclick_toggle_Transparent(UIToggle arg_Sender)
	{
		if (m_MapEditMode == MapEditMode.EDIT_DISABLED)
		{
			return;
		}

		MapManager.TransparentBuildings(arg_Sender.value, m_MapEditMode == MapEditMode.EDIT_BUILDING);
	}

	/// <summary>
	/// Hides the bottom panel and refreshes the store's deco and theme lists.
	/// </summary>
	public void Onclick_BackToStore()
	{
		m_Contents.Show_Bot(false);
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().RefreshDeco();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>().RefreshTheme();
	}

	public void onclick_Approve()
	{
		Hide();
	}
	#endregion

	#region 각종 flag 프로퍼티&메소드
	/// <summary>
	/// m_SelectedObject Setter
	/// </summary>
	/// <param name="arg_Flag">
	/// true일때 arg_Obj에 값을 대입해줘야함.
	/// </param>
	/// <param name="arg_Obj"></param>
	public void SelectObject(bool arg_Flag, GameObject arg_Obj = null)
	{
		m_ObjectSelected = arg_Flag;

		if (arg_Flag)
		{
			m_SelectedObject = arg_Obj;
		}
		else
		{
			MapManager.ToggleColorizedBuildings(m_Colorized, m_MapEditMode == MapEditMode.EDIT_BUILDING);
			m_SelectedObject = null;
			m_SelectedTileMapIndex = -1;
		}
	}

	public void ShowBot()
	{
		m_Contents.Show_Bot(true);
	}

	/// <summary>
	/// m_ObjectInstalling Setter
	/// </summary>
	/// <param name="arg_Flag">
	/// true일때 arg_Obj에 값을 대입해줘야함.
	/// </param>
	/// <param name="arg_Obj"></param>
	public void InstallObject(bool arg_Flag, GameObject arg_Obj = null)
	{
		m_IsObjectInstalling = arg_Flag;

		if (arg_Flag)
		{
			m_ObjectInstalling = arg_Obj;
		}
		else
		{
			MapManager.ToggleColorizedBuildings(m_Colorized, m_MapEditMode == MapEditMode.EDIT_BUILDING);
			m_ObjectInstalling = null;
		}
	}

	/// <summary>
	/// 마지막으로 설치한 타일의 UID와 맵 인덱스를 기록한다.
	/// </summary>
	/// <param name="arg_LastInstalledTileUid"></param>
	/// <param name="arg_LastInstalledMapIndex"></param>
	public void InstallTile(int arg_LastInstalledTileUid, int arg_LastInstalledMapIndex)
	{
		m_LastInstalledTileUid = arg_LastInstalledTileUid;
		m_LastInstalledMapIndex = arg_LastInstalledMapIndex;
	}

	public void RefreshObject()
	{
		m_Contents.RefreshObj();
	}

	public void RefreshTile()
	{
		m_Contents.RefreshTile();
	}

	public void RefreshDeco()
	{
		m_Contents.RefreshDeco();
	}
	#endregion

	#region 동작별 메소드 모음

	/// <summary>
	/// Edit 프로세스 동안 보이는 화면이 달라질 수 있도록 필요한 오브젝트를 Show/Hide 시킨다.
	/// </summary>
	/// <param name="arg_Flag"></param>
	private void ShowThisViewOnTheScreen(bool arg_Flag)
	{
		// Turning the editor on swaps the top menu for the map editor menu. Turning it off swaps
		// back and shows the user info bar again.
		rootview_MenuBar menuBar
			= ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>();
		if (arg_Flag)
		{
			menuBar.ShowTopMenu(false);
			menuBar.LaunchMapEditor(true);
		}
		else
		{
			menuBar.ShowTopMenu(true);
			menuBar.LaunchMapEditor(false);
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").SetActive(true);
		}
	}

	/// <summary>
	/// 덜 중요한 것들 전부 보이게 하기
	/// </summary>
	/// <param name="arg_Flag"></param>
	private void ShowNoImportant(bool arg_Flag)
	{
		// Called with false on entering building mode and with true on leaving the editor. Tile
		// mode leaves these layers as building mode set them.
		ShowBackground(arg_Flag);
		ShowResourceFacotories(arg_Flag);
		ShowEventFeatured(arg_Flag);
		ShowCharacter(arg_Flag);
		ShowMisc(arg_Flag);
		ShowBuilding(arg_Flag);
	}

	private void ShowBackground(bool arg_Flag)
	{
		ObjectFinder.Seek(GameObject.Find("Undisposables"), "Landscape").SetActive(arg_Flag);
	}

	private void ShowCharacter(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");
		ObjectFinder.Seek(viewport, "Characters").SetActive(arg_Flag);
		ObjectFinder.Seek(viewport, "Balloons").SetActive(arg_Flag);
		ObjectFinder.Seek(viewport, "Dandelion", "Dandelions").SetActive(arg_Flag);

	}

	private void ShowMisc(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");
		ObjectFinder.Seek(viewport, "Misc", "Train", "AnimationClip").GetComponent<MeshRenderer>().enabled = arg_Flag;
	}

	private void ShowBuilding(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");
		ObjectFinder.Seek(viewport, "Buildings").SetActive(arg_Flag);
		ObjectFinder.Seek(viewport, "Dandelion").SetActive(arg_Flag);
	}

	private void ShowEventFeatured(bool arg_Flag)
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Event_RightSide").SetActive(arg_Flag);
	}

	private void ShowResourceFacotories(bool arg_Flag)
	{
		// BasicFactories is never deactivated itself. Only its alpha and each child's BasicFactory
		// object are toggled.
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");
		GameObject factory = ObjectFinder.Seek(viewport, "BasicFactories");
		
		if (arg_Flag)
		{
			factory.GetComponent<UIWidget>().alpha = 1f;
			for (int i = 0; i < factory.transform.childCount; i++)
			{
				ObjectFinder.Seek(factory.transform.GetChild(i).gameObject, "BasicFactory").SetActive(true);
			}
		}
		else
		{
			// 1 / 100f is 0.01, which leaves the group almost invisible rather than inactive.
			factory.GetComponent<UIWidget>().alpha = 1 / 100f;
			for (int i = 0; i < factory.transform.childCount; i++)
			{
				ObjectFinder.Seek(factory.transform.GetChild(i).gameObject, "BasicFactory").SetActive(false);
			}
		}
		

	}
	#endregion

	#region 건물 on/off
	/// <summary>
	/// Used only when editing is disabled, to make sure every building group is active again.
	/// </summary>
	private void ShowBuildings(bool arg_Flag)
	{
		ShowHouses(arg_Flag);
		ShowFactories(arg_Flag);
		ShowDecoes(arg_Flag);
	}

	private void ShowHouses(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");

		ObjectFinder.Seek(viewport, "Houses").SetActive(arg_Flag);
	}

	private void ShowFactories(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");

		ObjectFinder.Seek(viewport, "Factories").SetActive(arg_Flag);
	}

	private void ShowDecoes(bool arg_Flag)
	{
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects");

		ObjectFinder.Seek(viewport, "Decoes").SetActive(arg_Flag);
	}

	#endregion

	#region 타일 관련 메서드
	/// <summary>
	/// 타일이 선택되었을 때 
	/// 타일 계열 오브젝트핸들러 각종 버튼토글들을 활성화시킨다.
	/// </summary>
	/// <param name="arg_Tile"></param>
	private void ShowTileHandler(GameObject arg_Tile = null)
	{
		// Builds a clone handle from a map tile. The clone is placed at the tile's position, and
		// the tile's UID and map index are recorded. The map's flip state is applied and
		// remembered. The map slot is then emptied and the clone is marked as selected. arg_Tile
		// must not be null, because its TileSet is read unconditionally.
		if (prop_ObjectSelected)
		{
			return;
		}

		#region 자주 사용하는 변수들
		Map map = GameObject.Find("Map").GetComponent<Map>();
		GameObject viewport = ObjectFinder.Seek(GameObject.Find("Viewport"),
			"Objects", "Tiles");
		#endregion

		// 맵에서 선택된 타일의 정보를 얻어옴.
		TileSet originalInfo = arg_Tile.GetComponent<TileSet>();

		// 클론 오브젝트 초기화
		GameObject installHandle = (GameObject)Instantiate(Resources.Load("Prefabs/Tile"));
		Tile originalTile = installHandle.GetComponent<Tile>();
		Renderer aniClip = ObjectFinder.Seek(installHandle, "AniClip").GetComponent<Renderer>();
		// 핸들러 안에 붙어있는 자식 게임오브젝트 중 [group_option] 은 보여야 하지만, [btn_Confirm] 은 보이지 않아야 함.
		ObjectFinder.Seek(installHandle, "Handler", "[group_option]").SetActive(true);
		ObjectFinder.Seek(installHandle, "Handler", "[group_Main]", "[btn_confirm]", "img_icon").SetActive(false);


		// 데이터 초기화
		installHandle.transform.SetParent(viewport.transform);
		installHandle.transform.position = 
			new Vector2 (arg_Tile.transform.position.x, arg_Tile.transform.position.y);
		m_SelectedTileUid = originalInfo.prop_UID;
		m_SelectedTileMapIndex = originalInfo.GetMapIndex();
		aniClip.sortingOrder = 24500;

		originalTile.Initialize(originalInfo.prop_UID);
		// The clone's map index is computed from the clone itself, which sits at the same position
		// as the source tile.
		originalTile.prop_MapIndex = originalTile.GetMapIndex();

		// 타일의 회전 여부도 맵으로 부터 구해야 함.
		if (map.GetTileFlipped(originalTile.prop_MapIndex))
		{
			originalTile.Rotate();
		}
		// The flip state after the map's flip is applied becomes the baseline that
		// RestoreSelectedObject compares against.
		originalTile.prop_FlippedBeforeChanged = originalTile.prop_Flipped;

		// The slot is found by probing 19 units above the tile's position. For example, a tile at
		// (100, 50) is probed at (100, 69). Setting that slot to UID 0 empties it while the clone
		// is handled.
		int tileIndex = map.GetTileIndexByPosition((Vector2)(originalInfo.transform.transform.position + new Vector3(0f, 19f, 0f)));
		map.SetTileUID(tileIndex, 0, false);
		SelectObject(true, installHandle);


	}

	/// <summary>
	/// 맵 편집 모드를 변경하고, 모드에 맞게 화면과 충돌체를 설정한다.
	/// </summary>
	public void ChangeMapEditMode(MapEditMode arg_MapEditMode)
	{
		// 이전 모드로부터 변경된 모드를 적용함.
		if (m_MapEditMode != arg_MapEditMode)
		{
			m_MapEditMode = arg_MapEditMode;

			if (MapManager.m_Editor == null)
			{
				return;
			}
		}
		else
		{
			return;
		}

		RestoreSelectedObject();

		// 하우징 편집 모드 전환
		switch (arg_MapEditMode)
		{
			// Building mode hides the less important layers, turns off tile colliders and enables
			// the building and land colliders. It also turns off transparency and the quest
			// buttons and icons.
			case MapEditMode.EDIT_BUILDING:
				ShowNoImportant(false);
				MapManager.ToggleColorizedBuildings(m_Colorized, true);
				MapManager.TransparentBuildings(false, true);
				ObjectFinder.Seek(gameObject, "view_OptionBar", "toggle_Transparent").GetComponent<UIToggle>().Set(false);
				MapManager.EnableQuestButton(false, true);
				MapManager.ToggleTileCollider(false);
				MapManager.ToggleBuildingMainCollider(true);
				MapManager.ToggleMapLandCollider(true);
				MapManager.ToggleBuildingLandCollider(true);
				MandrakeManager.SetActiveQuestIcon(false);

				// The Houses transform is looked up here, but the bounds refresh below does its
				// own lookup.
				Transform objects = ObjectFinder.Seek(GameObject.Find("Objects"), "Houses").transform;

				// 모든 만드라고라에게 건물 bound를 세팅하도록 명령함.
				RefreshBuildingMainCollider();

				break;

			// Tile mode makes buildings transparent, checks the transparency toggle to match and
			// switches from building colliders to tile colliders.
			case MapEditMode.EDIT_TILE:
				MapManager.ToggleColorizedBuildings(m_Colorized, false);
				MapManager.TransparentBuildings(true, false);
				ObjectFinder.Seek(gameObject, "view_OptionBar", "toggle_Transparent").GetComponent<UIToggle>().Set(true);
				MapManager.ToggleTileCollider(true);
				MapManager.ToggleBuildingMainCollider(false);
				MapManager.ToggleMapLandCollider(true);
				MapManager.ToggleBuildingLandCollider(false);
				break;

			// Disabling editing restores every hidden layer and clears colorization, the source
			// and the edit colliders. It then rechecks which tiles are walkable and rescans the A*
			// graph so pathfinding follows the edited layout.
			case MapEditMode.EDIT_DISABLED:
				ShowNoImportant(true);
				ShowBuildings(true);
				m_Colorized = false;
				prop_CallerForInstalling = InstallType.NONE;
				MapManager.EnableQuestButton(true, true);
				MapManager.ToggleTileCollider(false);
				MapManager.ToggleMapLandCollider(false);
				MapManager.ToggleBuildingLandCollider(false);
				MapManager.ToggleBuildingMainCollider(true);
				MapManager.ToggleColorizedBuildings(false, true);
				MapManager.TransparentBuildings(false, true);
				Map map = GameObject.Find("Map").GetComponent<Map>();
				map.CheckTileWalkableAll();
				GameObject.Find("AStar").GetComponent<AstarPath>().Scan();
				break;
		}
	}

	/// <summary>
	/// 모든 만드라고라에게 건물 bound를 세팅하도록 명령함.
	/// </summary>
	private void RefreshBuildingMainCollider()
	{
		// Every child of Houses, Factories and Decoes must carry the matching component, or
		// GetComponent returns null and the refresh call throws.
		Transform houses = ObjectFinder.Seek(GameObject.Find("Objects"), "Houses").transform;
		for (int i = 0; i < houses.childCount; i++)
		{
			GameObject house = houses.GetChild(i).gameObject;
			house.GetComponent<House>().RefreshMainCollider();
		}

		Transform factories = ObjectFinder.Seek(GameObject.Find("Objects"), "Factories").transform;
		for (int i = 0; i < factories.childCount; i++)
		{
			GameObject factory = factories.GetChild(i).gameObject;
			factory.GetComponent<Factory>().RefreshMainCollider();
		}

		Transform decos = ObjectFinder.Seek(GameObject.Find("Objects"), "Decoes").transform;
		for (int i = 0; i < decos.childCount; i++)
		{
			GameObject deco = decos.GetChild(i).gameObject;
			deco.GetComponent<Deco>().RefreshMainCollider();
		}
	}

	/// <summary>
	/// LastInstalledTileIndex를 토대로 타일을 놓을 수 있는 유효한 위치를 반환해준다.
	/// </summary>
	private Vector3 GetProperNewTilePosition()
	{
		// 편집 모드를 막 들어왔을 때
		if (m_LastInstalledMapIndex == -1)
		{
			Vector2 camPosition = ObjectFinder.Seek(GameObject.Find("Cameras"),
			"cam_Main").transform.position;
			return camPosition;
		}

		// 이후 설치하지 않은 경우
		Map map = GameObject.Find("Map").GetComponent<Map>();
		Vector2 position = map.GetTilePositionByIndex(m_LastInstalledMapIndex) + new Vector2(38f, 19f);
		Vector2[] directions = new Vector2[] { new Vector2(38f, 19f), new Vector2(38f, -19f)
				, new Vector2(-38f, -19f), new Vector2(-38f, 19f), new Vector2(76f, 0f),
				new Vector2(0f, -38f), new Vector2(-76f, 0f), new Vector2(0f, 38f)};

		for (int i = 0; i < directions.Length; i++)
		{
			// For example, with the last tile at (200, 100) the first probe is (238, 119). If that
			// probe is accepted, or if no probe is, the method returns (238, 100).
			Vector2 test = map.GetTilePositionByIndex(m_LastInstalledMapIndex) + directions[i];
			int index = map.GetTileIndexByPosition(test);

			// A negative index means the probe lies outside the map.
			if (index < 0)
			{
				continue;
			}

			int tileUid = map.GetTileUID(index); // index로 타일 조회
			// For example, with a selected UID of 5, a neighbour holding 5 is skipped, while a
			// neighbour holding 0 or 3 is accepted.
			if (tileUid == 0 || tileUid != m_SelectedTileUid)          // m_SelectedTileUid이 타일 설치하려는 TileUid
			{
				position = test; // position 임시저장
				break; // 발견하면 반복문 빠져 나옴
			}
		}

		// The chosen probe point is lowered by 19 units before it is returned.
		return position + new Vector2(0f, -19f);
	}
	#endregion
}
