/*
 * Fills the store's detail panel for one factory chosen in view_itemSelector_Store. ShowView reads
 * the selected ID, queries that factory's row and, inside the query block, decides the unlock
 * state. From that state it sets m_Type and m_Price to the normal or the unlock cost. It fills the
 * name, price label, thumbnail and up to eight product icons. Once the owned count reaches
 * maxcount, the purchase button is hidden and DisplayItemSelector gets false. Purchase forwards to
 * the store.
 */
using System;
using UnityEngine;

public class resolver_itemselector_store_Factory : Resolver
{
	public resolver_itemselector_store_Factory(GameObject arg_go_RootView) : base(arg_go_RootView)
	{
		m_go_MainView = ObjectFinder.Seek(m_go_RootView, new string[]
		{
			"view_Factory"
		});
		// The slot view's tag_Item carries the selected factory UID for the store's handlers.
		m_go_SlotView = ObjectFinder.Seek(m_go_MainView, new string[]
		{
			"view_Building"
		});
	}

	public override void HideUnusedCell()
	{
		base.HideUnusedCell();
	}

	public override void ShowView(bool arg_Flag)
	{
		if (!arg_Flag)
		{
			m_go_MainView.SetActive(false);
			return;
		}
		base.ShowView(arg_Flag);
		m_go_MainView.SetActive(arg_Flag);
		m_SelectedUID = m_go_RootView.GetComponent<view_itemSelector_Store>().prop_SelectedSetID;
		m_go_SlotView.GetComponent<tag_Item>().m_uid = m_SelectedUID;
		SQLiteQuery sqliteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", new object[]
		{
			m_SelectedUID
		}), false, new string[]
		{
			"uid",
			"name",
			"maxcount",
			"description",
			"isnew",
			"discount",
			"costtype",
			"cost",
			"costtype_unlock",
			"cost_unlock",
			"condition1",
			"condition2",
			"condition3",
			"buildtime",
			"productcount",
			"product_1_uid",
			"product_2_uid",
			"product_3_uid",
			"product_4_uid",
			"product_5_uid",
			"product_6_uid",
			"product_7_uid",
			"product_8_uid"
		});
		QueryBuilder.ConvinientBlock(sqliteQuery, delegate
		{
			// A factory counts as unlocked when its conditions pass or its UID is already in the
			// unlocked factory list.
			m_Unlocked = (ConditionChecker.Check(sqliteQuery) || InventoryManager.m_listUnlock_Factories.Contains(m_SelectedUID));
			// A locked factory exposes its unlock cost type and amount instead of the normal
			// purchase cost.
			m_Type = (m_Unlocked ? sqliteQuery.GetString("costtype") : sqliteQuery.GetString("costtype_unlock"));
			m_Price = (m_Unlocked ? sqliteQuery.GetInteger("cost") : sqliteQuery.GetInteger("cost_unlock"));
			if (!m_Unlocked)
			{
				// Only locked factories get the condition description written to the locker label.
				ObjectFinder.Seek(this.m_go_SlotView, new string[]
				{
					"view_Locker",
					"lbl_Normal"
				}).GetComponent<UILabel>().text = ConditionChecker.GetDescription(sqliteQuery);
			}
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Title",
				"lbl_Name"
			}), sqliteQuery.GetString("name"));
			// The button label always shows the normal cost, formatted with separators. For
			// example, 12500 becomes "12,500".
			UIHelper.SetLabelText(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"btn_Purchase",
				"lbl_Normal"
			}), sqliteQuery.GetInteger("cost").ToString("#,##0"));
			this.SetThumbnail(ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Building"
			}), sqliteQuery.GetInteger("uid"));
			Transform transform = ObjectFinder.Seek(this.m_go_MainView, new string[]
			{
				"view_Product"
			}).transform;
			int integer = sqliteQuery.GetInteger("productcount");
			// Layout runs first. The loop then turns on img_Resource for the first productcount
			// slots and takes sprites from product_1_uid, product_2_uid and so on.
			this.SetProductsPosition(integer, transform);
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject gameObject = ObjectFinder.Seek(transform.GetChild(i).gameObject, new string[]
				{
					"img_Resource"
				});
				if (i < integer)
				{
					gameObject.SetActive(true);
					int integer2 = sqliteQuery.GetInteger(string.Format("product_{0}_uid", i + 1));
					this.m_ResourcePool.SetSprite(gameObject.GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, integer2, false);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			// Once the owned amount reaches maxcount (for example 2 owned with maxcount 2), the
			// purchase button is hidden and the selector gets false.
			if (InventoryManager.GetObjectAmount(ItemCategory.FACTORY, this.m_SelectedUID) >= sqliteQuery.GetInteger("maxcount"))
			{
				this.DisplayItemSelector(this.m_go_MainView, sqliteQuery, false);
				ObjectFinder.Seek(this.m_go_MainView, new string[]
				{
					"btn_Purchase"
				}).SetActive(false);
			}
			else
			{
				ObjectFinder.Seek(this.m_go_MainView, new string[]
				{
					"btn_Purchase"
				}).SetActive(true);
				this.DisplayItemSelector(this.m_go_MainView, sqliteQuery, this.m_Unlocked);
			}
		});
	}

	public override void Purchase(GameObject arg_Sender)
	{
		m_Store.onclick_Purchase(arg_Sender);
	}

	/// <summary>
	/// Needs at least eight children: four in a top row and four in a bottom row, 80 apart. Row one
	/// has x = 120 - 80*(3 - i), which gives -120, -40, 40 and 120. It sits at y 40 when there are
	/// more than four products, otherwise at y 0. Row two uses the same x values at y -40.
	/// </summary>
	private void SetProductsPosition(int arg_Count, Transform arg_Parent)
	{
		for (int i = 0; i < 4; i++)
		{
			Transform child = arg_Parent.GetChild(i);
			child.gameObject.SetActive(i < arg_Count);
			child.transform.localPosition = new Vector2((float)(-(float)(80 * (3 - i)) + 120), (float)((arg_Count > 4) ? 40 : 0));
		}
		for (int j = 4; j < 8; j++)
		{
			Transform child2 = arg_Parent.GetChild(j);
			child2.gameObject.SetActive(j < arg_Count);
			child2.transform.localPosition = new Vector2((float)(-(float)(80 * (7 - j)) + 120), -40f);
		}
	}

	private void SetThumbnail(GameObject arg_Cell, int arg_Uid)
	{
		UISprite component = ObjectFinder.Seek(arg_Cell, new string[]
		{
			"img_Object"
		}).GetComponent<UISprite>();
		// The factory thumbnail comes from the FACTORY atlas, keyed by the factory UID.
		m_ResourcePool.SetSprite(component, AssetResourcePool.AtlasType.FACTORY, arg_Uid, true);
	}
}
