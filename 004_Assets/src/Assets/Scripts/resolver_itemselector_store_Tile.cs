/*
 * Fills the store's detail panel for one tile chosen in view_itemSelector_Store. ShowView reads
 * the tile's row, then uses its setid to read the owning set's row. A tile counts as unlocked when
 * the set's conditions pass or the set is in the unlocked list. An unlocked tile shows its own
 * cost, and a locked one shows the set's unlock cost. The name, thumbnail and up to four eco icons
 * are filled, then the visible icons are centred in a row. Purchase and UnLock forward to the
 * store.
 */
using System;
using UnityEngine;

public class resolver_itemselector_store_Tile : Resolver
{
	private int m_SetID;

	public resolver_itemselector_store_Tile(GameObject arg_go_RootView) : base(arg_go_RootView)
	{
		m_go_MainView = ObjectFinder.Seek(m_go_RootView, new string[]
		{
			"view_Tile"
		});
		m_go_SlotView = ObjectFinder.Seek(m_go_MainView, new string[]
		{
			"view_Building"
		});
	}

	public override void HideUnusedCell()
	{
	}

	public override void ShowView(bool arg_Flag)
	{
		if (!arg_Flag)
		{
			m_go_MainView.SetActive(false);
			return;
		}
		base.ShowView(arg_Flag);
		m_SelectedUID = m_go_RootView.GetComponent<view_itemSelector_Store>().prop_SelectedUID;
		m_go_SlotView.GetComponent<tag_Item>().m_uid = m_SelectedUID;
		SQLiteQuery qr_Tile = dbwrapper_TileSet.GetSingleRecord(m_SelectedUID, new string[]
		{
			"setid",
			"name",
			"ani",
			"description",
			"costtype",
			"cost",
			"eco_1_type",
			"eco_1_point",
			"eco_2_type",
			"eco_2_point",
			"eco_3_type",
			"eco_3_point",
			"eco_4_type",
			"eco_4_point"
		});
		QueryBuilder.ConvinientBlock(qr_Tile, delegate
		{
			int integer = qr_Tile.GetInteger("setid");
			SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", integer), false, new string[]
			{
				"uid",
				"condition1",
				"condition2",
				"condition3",
				"costtype_unlock",
				"cost_unlock"
			});
			// Moves to the set row before reading it. The row is released once the unlock state
			// and price are copied out.
			queryResult.Step();
			// The unlock state belongs to the tile's set, not to the single tile, so all tiles of
			// one set share it.
			this.m_Unlocked = (ConditionChecker.Check(queryResult) || InventoryManager.m_listUnlock_TileSet.Contains(integer));
			this.m_Type = (this.m_Unlocked ? qr_Tile.GetString("costtype") : queryResult.GetString("costtype_unlock"));
			this.m_Price = (this.m_Unlocked ? qr_Tile.GetInteger("cost") : queryResult.GetInteger("cost_unlock"));
			queryResult.Release();
			GameObject gameObject = ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Themepoint"
			});
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Title",
				"lbl_Name"
			}), qr_Tile.GetString("name"));
			this.SetThumbnail(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Building"
			}), this.m_SelectedUID);
			int num = 0;
			for (int i = 0; i < 4; i++)
			{
				GameObject gameObject2 = ObjectFinder.Seek(gameObject, new string[]
				{
					string.Format("view_themepoint_{0}", i + 1)
				});
				int integer2 = qr_Tile.GetInteger(string.Format("eco_{0}_type", i + 1));

				SQLiteQuery query_Eco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", integer2), false, new string[]
				{
					"name",
					"imgname"
				});
				if (query_Eco.Step())
				{
					// num counts the enabled eco types and is used below to centre them.
					num++;
					gameObject2.SetActive(true);
					this.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject2, new string[]
					{
						"icon_Theme"
					}).GetComponent<UISprite>(), AssetResourcePool.AtlasType.ECO, integer2, false);
					ObjectFinder.Seek(gameObject2, new string[]
					{
						"lbl_Name"
					}).GetComponent<UILabel>().text = query_Eco.GetString("name");
				}
				else
				{
					gameObject2.SetActive(false);
				}
				query_Eco.Release();

				// The point label is written for every slot, including hidden ones.
				UIHelper.SetLabelText(ObjectFinder.Seek(gameObject2, new string[]
				{
					"lbl_Count"
				}), qr_Tile.GetInteger(string.Format("eco_{0}_point", i + 1)).ToString());
			}
			// Centring: the start x is -120 + 40*(4 - num). With 4 icons that gives -120, -40, 40,
			// 120. With 2 it gives -40 and 40. With 0 nothing moves. Only children 0..num-1 are
			// positioned, assuming enabled slots come first.
			float num2 = (float)(-120 + 40 * (4 - num));
			for (int j = 0; j < num; j++)
			{
				gameObject.transform.GetChild(j).localPosition = new Vector2(num2 + (float)(80 * j), 0f);
			}
			// The selector reflects the set's unlock state taken from the set row.
			this.DisplayItemSelector(this.m_go_MainView, qr_Tile, this.m_Unlocked);
		});
	}

	public override void Purchase(GameObject arg_Sender)
	{
		this.m_Store.onclick_Purchase(arg_Sender);
	}

	public override void UnLock(GameObject arg_Sender)
	{
		this.m_Store.onclick_UnLock(arg_Sender);
	}

	public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
	}

	/// <summary>
	/// Formats the tile's price from dbwrapper_TileSet with separators into the purchase label.
	/// </summary>
	private void LoadPrice()
	{
		int num = dbwrapper_TileSet.GetPrice(this.m_SelectedUID);
		UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
		{
			"btn_Purchase",
			"lbl_Normal"
		}), num.ToString("#,##0"));
	}

	private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
	{
		UISprite component = ObjectFinder.Seek(arg_Cell, new string[]
		{
			"img_Object"
		}).GetComponent<UISprite>();
		// The thumbnail comes from the TILE atlas, keyed by the tile UID, not the set ID.
		this.m_ResourcePool.SetSprite(component, AssetResourcePool.AtlasType.TILE, arg_Uid, true);
	}
}
