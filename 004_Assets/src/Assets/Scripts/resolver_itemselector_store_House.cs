/*
 * Fills the store's detail panel for one house. m_Uid is refreshed only in GetMaxCount, from the
 * store view's selected set ID, so ShowView uses whatever UID the last GetMaxCount call stored.
 * ShowView queries the cost and condition fields, sets the mandrake face and passes the inherited
 * m_Unlocked to DisplayItemSelector, or false once one of this house is owned. ChangeHouse then
 * fills the name labels, up to four eco point requirements marked enough or not, the thumbnail and
 * the building's tag_Item. Purchase buys when unlocked and otherwise unlocks.
 */
using UnityEngine;

public class resolver_itemselector_store_House : Resolver
{
	/// <summary>
	/// The house UID shown. It is written by GetMaxCount and read by ShowView, ChangeHouse and the
	/// tag_Item assignment.
	/// </summary>
	protected int m_Uid;

	public resolver_itemselector_store_House(GameObject arg_go_RootView) : base(arg_go_RootView)
	{
		m_go_MainView = ObjectFinder.Seek(m_go_RootView, new string[]
		{
			"view_House"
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
		SQLiteQuery sqliteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid = {0}", this.m_Uid), false, new string[]
		{
			"costtype",
			"cost",
			"condition1",
			"condition2",
			"condition3",
			"costtype_unlock",
			"cost_unlock",
			"mandrakeid",
			"description"
		});
		
		QueryBuilder.ConvinientBlock(sqliteQuery, delegate()
		{
			// mandrakeid picks the face sprite from the MAND_FACE atlas.
			int integer = sqliteQuery.GetInteger("mandrakeid");	//맨드레이크's uid
			UISprite component = ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Mandrake",
				"img_Mandrake"
			}).GetComponent<UISprite>();
			this.m_ResourcePool.SetSprite(component, AssetResourcePool.AtlasType.MAND_FACE, integer, true);

			// One of each house is the limit here: owning at least one passes false instead of the
			// unlock state.
			if (InventoryManager.GetObjectAmount(ItemCategory.HOUSE, this.m_Uid) >= 1)
			{
				this.DisplayItemSelector(this.m_go_MainView, sqliteQuery, false);
			}
			else
			{
				this.DisplayItemSelector(this.m_go_MainView, sqliteQuery, this.m_Unlocked);
			}
		});
		// Runs after the query block with the same m_Uid, so the title, eco points and thumbnail
		// match the cost data.
		this.ChangeHouse(this.m_Uid);
	}

	public override void Purchase(GameObject arg_Sender)
	{
		// The base purchase runs first. The unlock state then decides between the store's purchase
		// handler and its unlock handler.
		base.Purchase(arg_Sender);
		if (m_Unlocked)
		{
			m_Store.onclick_Purchase(arg_Sender);
		}
		else
		{
			UnLock(arg_Sender);
		}
	}

	public override void UnLock(GameObject arg_Sender)
	{
		m_Store.onclick_UnLock(arg_Sender);
	}

	public override int GetMaxCount()
	{
		// Side effect: this caches the selected set ID in m_Uid for the next ShowView. The count
		// itself is always 0.
		this.m_Uid = this.m_go_RootView.GetComponent<view_itemSelector_Store>().prop_SelectedSetID;
		return 0;
	}

	public override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
	}

	private void ChangeHouse(int arg_UID)
	{
		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(arg_UID, new string[]
		{
			"name",
			"ani",
			"uid",
			"mandrakeid",
			"eco_1_type",
			"eco_1_point",
			"eco_2_type",
			"eco_2_point",
			"eco_3_type",
			"eco_3_point",
			"eco_4_type",
			"eco_4_point"
		});
		QueryBuilder.ConvinientBlock(qr, delegate()
		{
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Title",
				"lbl_Name"
			}), qr.GetString("name"));
			GameObject gameObject = ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Themepoint"
			});
			SQLiteQuery query_Mandrake = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid = {0}", qr.GetInteger("mandrakeid")), false, new string[]
			{
				"name"
			});
			// Step moves to the first row. The query is released once the labels below are
			// written.
			query_Mandrake.Step();
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Title",
				"lbl_Desc"
			}), string.Format("{0}의", qr.GetString("name")));
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Mandrake",
				"lbl_Name"
			}), qr.GetString("name"));
			query_Mandrake.Release();
			for (int i = 0; i < 4; i++)
			{
				GameObject gameObject2 = ObjectFinder.Seek(gameObject, new string[]
				{
					string.Format("view_themepoint_{0}", i + 1)
				});
				view_ThemePoint component = gameObject2.GetComponent<view_ThemePoint>();
				int integer = qr.GetInteger(string.Format("eco_{0}_type", i + 1));
				int integer2 = qr.GetInteger(string.Format("eco_{0}_point", i + 1));
				// An eco slot stays visible only when its type has a row with is_enable = 'y'.
				// Otherwise the slot is hidden.
				SQLiteQuery query_Eco = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0} and is_enable = 'y'", integer), false, new string[]
				{
					"name"
				});

				if (query_Eco.Step())
				{
					gameObject2.SetActive(true);
					EcoInfo ecoPointByUid = EcoPointManager.GetEcoPointByUid(integer);
					// The requirement counts as met when the current amount is at least the
					// required point. For example, 3 against 5 is not enough.
					component.SetEnough(ecoPointByUid.m_Amount >= integer2);
					component.SetUid(integer);
					component.SetText(integer2.ToString());
				}
				else
				{
					gameObject2.SetActive(false);
				}

				// Each eco query is released within its own iteration, so none stays open across
				// the loop.
				query_Eco.Release();
			}

			this.SetThumbnail(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Building"
			}), arg_UID);
			// The building's tag_Item carries m_Uid for the store's click handlers.
			ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Building"
			}).GetComponent<tag_Item>().m_uid = this.m_Uid;
		});
	}

	private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
	{
		UISprite component = ObjectFinder.Seek(arg_Cell, new string[]
		{
			"img_Object"
		}).GetComponent<UISprite>();
		this.m_ResourcePool.SetSprite(component, AssetResourcePool.AtlasType.HOUSE, arg_Uid, true);
	}
}
