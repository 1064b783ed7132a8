/*
 * Lists the tiles of one tile set in a wrapping scroll list, all drawn from that set's single
 * atlas. ShowView(flag, setID) clears the cached atlas and tile UIDs and stores the set ID. It
 * binds UpdateCell, calls base.ShowView, updates the owned tile counter and starts loading the
 * tile bundle. The load callback adds the set's atlas under m_SetID, then re-sorts and resets the
 * list. GetMaxCount passes m_list_TileUID to dbwrapper_TileSet, and UpdateCell expects one tile
 * UID per real index in that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class resolver_view_sc_Tiles : Resolver
{
	private Dictionary<int, UIAtlas> m_dic_Atlas;

	/// <summary>
	/// The current set ID. It chooses the atlas asset name, the dictionary key and the counter.
	/// </summary>
	private int m_SetID;

	private List<int> m_list_TileUID;

	public resolver_view_sc_Tiles(GameObject arg_go_RootView) : base(arg_go_RootView)
	{
		this.m_dic_Atlas = new Dictionary<int, UIAtlas>();
		this.m_list_TileUID = new List<int>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Refresh only updates the owned tile counter. It does not reload cells.
	/// </summary>
	public void Refresh()
	{
		this.UpdateOwnedTileCounter();
	}

	public void ShowView(bool arg_Flag, int arg_SetID)
	{
		// Clearing and storing the set ID happen even when hiding, so the next show starts from an
		// empty atlas cache.
		this.m_dic_Atlas.Clear();
		this.m_list_TileUID.Clear();
		this.m_SetID = arg_SetID;
		if (!arg_Flag)
		{
			this.m_go_MainView.SetActive(false);
			return;
		}
		this.m_tf_Contents = ObjectFinder.Seek(this.m_go_MainView, new string[]
		{
			"view_Contents"
		}).transform;
		this.m_WrapContent = this.m_tf_Contents.gameObject.GetComponent<UIWrapContent>();
		this.m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.UpdateCell);
		base.ShowView(arg_Flag);
		this.UpdateOwnedTileCounter();
		this.RefreshTilesAtlas();
    }

	public override void HideUnusedCell()
	{
		this.m_WrapContent.maxIndex = this.m_CellCount - 1;
		for (int i = 0; i < this.m_tf_Contents.childCount; i++)
		{
			if (i >= this.m_CellCount)
			{
				this.m_tf_Contents.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				this.m_tf_Contents.GetChild(i).gameObject.SetActive(true);
			}
		}
        this.m_WrapContent.SortAlphabetically();
        this.m_WrapContent.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

	/// <summary>
	/// This overload keeps the current m_SetID and does not clear m_dic_Atlas or m_list_TileUID
	/// before loading.
	/// </summary>
	public override void ShowView(bool arg_Flag)
	{
		if (!arg_Flag)
		{
			this.m_go_MainView.SetActive(false);
			return;
		}
		this.m_tf_Contents = ObjectFinder.Seek(this.m_go_MainView, new string[]
		{
			"view_Contents"
		}).transform;
		this.m_WrapContent = this.m_tf_Contents.gameObject.GetComponent<UIWrapContent>();
		this.m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.UpdateCell);
		base.ShowView(arg_Flag);
		this.UpdateOwnedTileCounter();
		this.RefreshTilesAtlas();
    }

	public override int GetMaxCount()
	{
		return dbwrapper_TileSet.GetCount_SameSetID(this.m_SetID, this.m_list_TileUID);
	}

	public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Skips indices outside the wrap range and every cell until the set's atlas is loaded.
		if (arg_Real <= -1 || arg_Real > this.m_WrapContent.maxIndex || this.m_dic_Atlas.Count == 0)
		{
			return;
		}
		// The real index maps directly onto m_list_TileUID.
		int num = this.m_list_TileUID[arg_Real];

		GameObject go_Name = ObjectFinder.Seek(arg_This, new string[]
		{
			"lbl_Name"
		});
		GameObject go_Tile = ObjectFinder.Seek(arg_This, new string[]
		{
			"btn_Tile"
		});
		SQLiteQuery qr = dbwrapper_TileSet.GetSingleRecord(num, new string[]
		{
			"name",
			"ani"
		});
		arg_This.GetComponent<tag_Info>().m_UID = num;
		QueryBuilder.ConvinientBlock(qr, delegate
		{
			UIHelper.SetLabelText(go_Name, qr.GetString("name"));
			Debug.Log(m_SetID);
			// Every cell uses the one set atlas. The sprite name comes from the tile's ani column.
			go_Tile.GetComponent<UISprite>().atlas = this.m_dic_Atlas[this.m_SetID];
			go_Tile.GetComponent<UISprite>().spriteName = qr.GetString("ani");
			go_Tile.GetComponent<UIButton>().normalSprite = go_Tile.GetComponent<UISprite>().spriteName;
		});
	}

	private void oncomplete_LoadingTileImage(AssetBundle arg_AssetBundle, params object[] arg_Params)
	{
		// The asset is named after the set ID. For example, set 2 loads "ui_tile_2". It is stored
		// under m_SetID, and Add throws if that key already exists.
		UIAtlas component = ((GameObject)arg_AssetBundle.LoadAsset(string.Format("ui_tile_{0}", this.m_SetID))).GetComponent<UIAtlas>();
		this.m_dic_Atlas.Add(this.m_SetID, component);
		// Unload(false) keeps the loaded atlas usable after the bundle is freed. The sort and
		// reset then lay the list out again with the atlas available.
		arg_AssetBundle.Unload(false);
		this.m_WrapContent.SortAlphabetically();
		this.m_WrapContent.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	private void RefreshTilesAtlas()
	{
		ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundleWithParams("ui_tile.unity3d", new AssetBundleManager.dlg_LoadABWithParams(this.oncomplete_LoadingTileImage), new object[0]);
	}

	private void UpdateOwnedTileCounter()
	{
		// The counter is written only while view_TileSetsList under rootview_MapEditor is active.
		// It shows InventoryManager.GetTileCount for the current set.
		if (ObjectFinder.Seek(GameObject.Find("rootview_MapEditor"), new string[]
		{
			"view_TileSetsList"
		}).activeSelf)
		{
			UIHelper.SetLabelText(ObjectFinder.Seek(GameObject.Find("rootview_MapEditor"), new string[]
			{
				"view_TileSetsList",
				"lbl_Counter"
			}), InventoryManager.GetTileCount(this.m_SetID).ToString());
		}
	}
}
