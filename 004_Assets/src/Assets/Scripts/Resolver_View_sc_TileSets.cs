/*
 * Shows the tile sets in a wrapping scroll list and draws each cell with the first sprite of that
 * set's atlas. ShowView binds the wrap content's item callback to UpdateCell, calls base.ShowView
 * and starts loading the shared tile bundle. When the bundle arrives, oncomplete_LoadingTileImage
 * fills m_dic_Atlas with one atlas per set UID. It then re-sorts the wrap content and resets the
 * scroll view. UpdateCell does nothing while the dictionary is empty, so cells only get names and
 * sprites once the atlases exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class resolver_view_sc_TileSets : Resolver
{
	/// <summary>
	/// Atlas per tile set UID. It is emptied before each bundle load, and UpdateCell treats an
	/// empty dictionary as "not loaded yet".
	/// </summary>
	private Dictionary<int, UIAtlas> m_dic_Atlas;

	public resolver_view_sc_TileSets(GameObject arg_go_RootView) : base(arg_go_RootView)
	{
		this.m_dic_Atlas = new Dictionary<int, UIAtlas>();
		this.m_go_MainView = ObjectFinder.Seek(this.m_go_RootView, new string[]
		{
			"view_TileSetsList",
			"view_sc_TileSets"
		});
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void HideUnusedCell()
	{
		// Real indices run from 0 to m_CellCount - 1. With 5 cells that is 0..4, and children 5
		// and beyond are deactivated.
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
		// The callback is rebound on every show, before base.ShowView, so item setup from this
		// wrap content goes to this resolver's UpdateCell.
		this.m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.UpdateCell);
		base.ShowView(arg_Flag);
		InventoryManager.PrintTileSetsInfo();
		this.RefreshTileSetsAtlas();
    }

	public override int GetMaxCount()
	{
		return InventoryManager.GetTileSetsCount();
	}

	public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Skips indices outside 0..maxIndex and skips every cell until the atlases are loaded,
		// because the delegate below indexes m_dic_Atlas by set UID.
		if (arg_Real <= -1 || arg_Real > this.m_WrapContent.maxIndex || this.m_dic_Atlas.Count == 0)
		{
			return;
		}

		DebugHelper.Log("ArgReal :{0}", new object[]
		{
			arg_Real
		});
		// The real index maps straight onto InventoryManager.m_list_TileInfo, so that list's order
		// is the display order.
		int tileSetID = InventoryManager.m_list_TileInfo[arg_Real].m_UID;
		GameObject go_Name = ObjectFinder.Seek(arg_This, new string[]
		{
			"lbl_Name"
		});
		GameObject go_Tile = ObjectFinder.Seek(arg_This, new string[]
		{
			"btn_Tile"
		});
		SQLiteQuery qr = dbwrapper_TileSet.GetTileSetInfo(tileSetID);
		arg_This.GetComponent<tag_Info>().m_UID = tileSetID;
		QueryBuilder.ConvinientBlock(qr, delegate
		{
			UIHelper.SetLabelText(go_Name, qr.GetString("name"));
			// The cell uses the set's atlas, the atlas's first sprite as its image, and that same
			// sprite as the button's normal state.
			go_Tile.GetComponent<UISprite>().atlas = this.m_dic_Atlas[tileSetID];
			go_Tile.GetComponent<UISprite>().spriteName = this.m_dic_Atlas[tileSetID].spriteList[0].name;
			go_Tile.GetComponent<UIButton>().normalSprite = go_Tile.GetComponent<UISprite>().spriteName;
		});
	}

	private void oncomplete_LoadingTileImage(AssetBundle arg_AssetBundle, params object[] arg_Params)
	{
		if (arg_AssetBundle == null)
		{
			DebugHelper.Log("Tile asset bundle is null", new object[0]);
		}
		for (int i = 0; i < InventoryManager.m_list_TileInfo.Count; i++)
		{
			TileInfo tileInfo = InventoryManager.m_list_TileInfo[i];
			int uID = tileInfo.m_UID;
			DebugHelper.Log("oncomplete_LoadingTileImage] TileSetID = {0}", new object[]
			{
				uID
			});
			// Each set's asset is named after its UID. For example, UID 3 loads "TileSets_3". UIDs
			// in m_list_TileInfo must be distinct, because Dictionary.Add throws on a repeated
			// key.
			UIAtlas component = ((GameObject)arg_AssetBundle.LoadAsset(string.Format("TileSets_{0}", uID))).GetComponent<UIAtlas>();
			this.m_dic_Atlas.Add(uID, component);
		}
		// Unload(false) releases the bundle but keeps the atlases already loaded from it, so the
		// dictionary entries stay usable.
		arg_AssetBundle.Unload(false);
		// Sorting and resetting again after the atlases exist lets the list be laid out once more
		// with sprites available.
		this.m_WrapContent.SortAlphabetically();
		this.m_WrapContent.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	private void RefreshTileSetsAtlas()
	{
		// Clearing first keeps Add from colliding with entries from an earlier show. It also makes
		// UpdateCell skip cells until this load completes.
		this.m_dic_Atlas.Clear();
		ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundleWithParams("ui_tile.unity3d", new AssetBundleManager.dlg_LoadABWithParams(this.oncomplete_LoadingTileImage), new object[0]);
	}
}
