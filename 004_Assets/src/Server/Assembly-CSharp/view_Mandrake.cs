/*
 * Fills a scrolling grid of plant-book entries, one per row of the Mandrake_PlantBook table, and
 * marks which ones the player owns. Awake reads the row count and sizes the wrap content's index
 * range. OpenMandrake registers CreateMandrake as the item callback, so each recycled row object
 * is refilled when it scrolls into view. CreateMandrake maps a row index to 1-based uids, names
 * each slot after its uid, and fills owned slots from UserInfoManager.m_MandList and the house
 * tables. OnClickMandrake reads the uid back from the slot name, clears its new mark in
 * UserInfoManager.m_NewMandList and opens a detail view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_Mandrake : MonoBehaviour
{
	public UIWrapContent m_wcontent_This;

	/// <summary>
	/// Row number derived from realIndex, counted upward from 0 at the top row.
	/// </summary>
	private int Count;

	/// <summary>
	/// Total plant-book rows; uids above this get their slot hidden.
	/// </summary>
	private int m_MaxCount;

	/// <summary>
	/// Slot's new-entry badge; reassigned for every slot filled.
	/// </summary>
	private GameObject img_Icon;

	private AssetBundleManager m_AssetManager;

	private AssetResourcePool m_ResourcePool;
	private void Awake()
	{
		this.m_AssetManager = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		this.m_ResourcePool = Undisposables.m_ResourcePool;
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", "1=1", false, new string[]
		{
			"count(uid) count"
		});
		queryResult.Step();
		this.m_MaxCount = queryResult.GetInteger("count");
		// Rows run from 0 down to minIndex. With 23 entries this gives -4, so five rows cover uids
		// 1 to 25.
		this.m_wcontent_This.minIndex = -(queryResult.GetInteger("count") / 5);
		// Sorting by HouseId once keeps the owned list in uid order for the per-slot scan.
		UserInfoManager.m_MandList.Sort((HouseInfo s1, HouseInfo s2) => s1.HouseId.CompareTo(s2.HouseId));
	}
	public void OpenMandrake()
	{
		this.m_wcontent_This.onInitializeItem = new UIWrapContent.OnInitializeItem(this.CreateMandrake);
		// Resetting positions makes the wrap content call the new callback for every visible row.
		this.m_wcontent_This.ResetChildPositions();
	}
	public void CreateMandrake(GameObject arg_This, int wrapIndex, int realIndex)
	{
		// realIndex is 0 or negative here because minIndex is negative, so negating it yields the
		// row number.
		this.Count = realIndex;
		if (this.Count != 0)
		{
			this.Count = -this.Count;
		}
		GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[]
		{
			string.Format("row{0}", wrapIndex)
		});
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			// Uids are 1-based and row-major. With 5 children, row 3's first slot is 3*5+1 = 16.
			int num = this.Count * gameObject.transform.childCount + (i + 1);
			// Slots past the last uid are hidden, such as uids 24 and 25 when there are 23
			// entries.
			if (num < this.m_MaxCount + 1)
			{
				if (!gameObject.transform.GetChild(i).gameObject.activeSelf)
				{
					gameObject.transform.GetChild(i).gameObject.SetActive(true);
				}
				SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", string.Format("uid='{0}'", num), false, new string[]
				{
					"*"
				});
				queryResult.Step();
				// The slot name carries the uid that OnClickMandrake parses back.
				gameObject.transform.GetChild(i).gameObject.name = queryResult.GetInteger("uid").ToString();
				gameObject.transform.GetChild(i).gameObject.GetComponent<UIButton>().enabled = false;
				GameObject gameObject2 = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"img_Mand"
				});
				this.img_Icon = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"img_Icon"
				});
				GameObject gameObject3 = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"lbl_Nick"
				});
				GameObject gameObject4 = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"img_Empty"
				});
				GameObject gameObject5 = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"[group_rank]"
				});
				GameObject gameObject6 = ObjectFinder.Seek(gameObject.transform.GetChild(i).gameObject, new string[]
				{
					"[group_class]"
				});
				// Each slot starts in the unowned state: empty image, placeholder label, no rank
				// or class, button disabled. Reused objects need this reset.
				gameObject4.SetActive(true);
				gameObject2.SetActive(false);
				this.img_Icon.SetActive(false);
				gameObject5.SetActive(false);
				gameObject6.SetActive(false);
				gameObject3.GetComponent<UILabel>().text = TextConvertor.Load(1807);
				// Linear scan; the first matching HouseId switches the slot to the owned state and
				// stops the loop.
				for (int j = 0; j < UserInfoManager.m_MandList.Count; j++)
				{
					if (UserInfoManager.m_MandList[j].HouseId == num)
					{
						// Only entries that are also in the new list show the badge.
						if (UserInfoManager.m_NewMandList.Exists((HouseInfo x) => x.HouseId == num))
						{
							this.img_Icon.SetActive(true);
							this.img_Icon.GetComponent<UISprite>().alpha = 1f;
						}
						gameObject4.SetActive(false);
						gameObject5.SetActive(true);
						gameObject6.SetActive(true);
						SQLiteQuery queryResult2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", string.Format("uid = {0} and ismaxlevel = 'Yes'", UserInfoManager.m_MandList[j].HouseId), false, new string[]
						{
							"*"
						});
						queryResult2.Step();
						gameObject.transform.GetChild(i).gameObject.GetComponent<UIButton>().enabled = true;
						gameObject2.SetActive(true);
						// The face sprite and name come from the plant-book row, and the grade and
						// class come from the player's house record.
						this.m_ResourcePool.SetSprite(gameObject2.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE, queryResult.GetInteger("mandrakeid"), false);
						gameObject3.GetComponent<UILabel>().text = queryResult.GetString("mand_name");
						queryResult2.Release();
						queryResult2 = dbwrapper_House.GetQR_HouseInfo(UserInfoManager.m_MandList[j].HouseId, new string[]
						{
							"mandrake_grade",
							"mandrake_class"
						});
						queryResult2.Step();
						int integer = queryResult2.GetInteger("mandrake_class");
						ObjectFinder.Seek(gameObject6, new string[]
						{
							"img_icon"
						}).GetComponent<UISprite>().spriteName = ((integer == 1) ? "icon_mandrake_n" : "icon_mandrake_r");
						int integer2 = queryResult2.GetInteger("mandrake_grade");
						// Visible stars are centred at 14-unit spacing. For grade 3, posX is
						// -28+7*2 = -14, so the stars sit at -14, 0 and 14, and stars 4 and 5 are
						// hidden.
						int posX = -28 + 7 * (5 - integer2);
						for (int k = 0; k < 5; k++)
						{
							gameObject5.transform.GetChild(k).gameObject.SetActive(k < integer2);
							gameObject5.transform.GetChild(k).localPosition = new Vector2((float)(posX + 14 * k), 0f);
							gameObject5.transform.GetChild(k).GetComponent<UISprite>().spriteName = ((integer == 2) ? "icon_rank_star_small" : "icon_rank_star02_small");
						}
						queryResult2.Release();
						break;
					}
					else
					{
						// Runs for owned entries scanned before a match and keeps the face and
						// badge hidden.
						gameObject2.SetActive(false);
						this.img_Icon.SetActive(false);
					}
				}
				queryResult.Release();
			}
			else
			{
				gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	public void OnClickMandrake(GameObject obj)
	{
		// Only owned slots have their UIButton enabled by CreateMandrake, so the name here is a
		// uid that CreateMandrake wrote.
		int uid = int.Parse(obj.name);
		if (UserInfoManager.m_NewMandList.Exists((HouseInfo x) => x.HouseId == uid))
		{
			HouseInfo item = UserInfoManager.m_NewMandList.Find((HouseInfo x) => x.HouseId == uid);
			UserInfoManager.m_NewMandList.Remove(item);
			ObjectFinder.Seek(obj, new string[]
			{
				"img_Icon"
			}).SetActive(false);
			// Once no new entries remain, the plant book's first tab marker is turned off.
			if (UserInfoManager.m_NewMandList.Count == 0)
			{
				ObjectFinder.Seek(GameObject.Find("UI"), new string[]
				{
					"rootview_PlantBook(Clone)"
				}).GetComponent<rootview_PlantBook>().m_TabState[0].SetActive(false);
			}
		}
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrake_PlantBook", "uid = " + uid, false, new string[]
		{
			"*"
		});
		queryResult.Step();
		// The detail view is parented under the plant book root and receives the open query for
		// this uid.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/view_MandrakeDetail"));
		gameObject.transform.parent = ObjectFinder.Seek(GameObject.Find("UI"), new string[]
		{
			"rootview_PlantBook(Clone)"
		}).transform;
		gameObject.GetComponent<view_MandrakeDetail>().OpenMandrakeDetail(queryResult);
	}
}
