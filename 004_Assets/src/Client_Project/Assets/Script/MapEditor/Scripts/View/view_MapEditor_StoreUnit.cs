/*
 * Fills one map-editor store cell for a house, factory, decoration or tile set. Show stores the
 * uid, resets the shared name and count labels, then calls that type's animation, name and price
 * setters. Spine skeletons load through the shared resource pool into spine_obj, while tiles show
 * an atlas sprite under [group_tile]. Refresh later redraws only the decoration count and price.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class view_MapEditor_StoreUnit : MonoBehaviour
{
	private BuildingType m_Type;
	/// <summary>
	/// Uid from the last Show; Refresh and the helpers that read m_Uid instead of their argument
	/// depend on it.
	/// </summary>
	private int m_Uid;
	
	public void Show(BuildingType arg_Type, int arg_Uid)
	{
		m_Type = arg_Type;
		m_Uid = arg_Uid;
		
		// On every call the name returns to its single-line spot and the count label is hidden, so
		// a reused cell drops any decoration layout; SetCount_Deco sets them again for
		// decorations.
		ObjectFinder.Seek (base.gameObject, new string[]{
			"[group_object]", "lbl_name"
		}).transform.localPosition = new Vector2 (10.0f, 50.0f);

		ObjectFinder.Seek (base.gameObject, new string[]{
			"[group_object]", "lbl_value"
		}).SetActive (false);
		
		switch(arg_Type)
		{
		case BuildingType.HOUSE:
			ChangeAni_House(arg_Uid);
			SetName_House(arg_Uid);
			SetPrice_House(arg_Uid);
			break;

		case BuildingType.FACTORY:
			ChangeAni_Factory(arg_Uid);
			SetName_Factory(arg_Uid);
			SetPrice_Factory(arg_Uid);
			break;
			
		case BuildingType.DECO:
			ChangeAni_Deco(arg_Uid);
			SetName_Deco(arg_Uid);
			SetPrice_Deco(arg_Uid);
			SetCount_Deco(arg_Uid);
			break;
			
		case BuildingType.TILE:
			// A tile uid is first mapped to its set id, and both the sprite and the name are
			// looked up by that set id.
			int setId = dbwrapper_TileSet.GetSetID(arg_Uid);
			ChangeAni_Tile (setId);
			SetName_Tile (setId);
			break;
		}
	}

	/// <summary>
	/// Redraws only the decoration count and price from the uid saved by Show; names and animations
	/// are left as they are.
	/// </summary>
	public void Refresh()
	{
		SetCount_Deco(m_Uid);
		SetPrice_Deco (m_Uid);
	}

	#region House
	
	private void SetName_House(int arg_Uid)
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "lbl_name"
		}).GetComponent<UILabel>().text = dbwrapper_House.GetHouseName(arg_Uid);
	}

	private void SetPrice_House(int arg_Uid)
	{
		// The "#,##0" format adds group separators and no decimals, so 12500 shows as 12,500.
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "[cost]", "lbl_value"
		}).GetComponent<UILabel>().text = dbwrapper_House.GetHouseSetsPrice(arg_Uid).ToString("#,##0");
	}

	#endregion

	#region Factory
	
	private void SetName_Factory(int arg_Uid)
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "lbl_name"
		}).GetComponent<UILabel>().text = DBWrapper.GetFactoryName(arg_Uid);
	}

	private void SetPrice_Factory(int arg_Uid)
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "[cost]", "lbl_value"
		}).GetComponent<UILabel>().text = DBWrapper.GetFactoryPrice(arg_Uid).ToString("#,##0");

		UISprite img_Icon = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "[cost]", "img_icon"
		}).GetComponent<UISprite>();

		img_Icon.spriteName = DBWrapper.GetFactoryPriceType(m_Uid) == CostType.COIN ? "icon_coin" : "icon_star";
	}

	#endregion
	
	#region Deco
	
	private void SetName_Deco(int arg_Uid)
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "lbl_name"
		}).GetComponent<UILabel>().text = dbwrapper_DecoSet.GetDecoName(arg_Uid);
	}

	private void SetPrice_Deco(int arg_Uid)
	{
		CostType costType = dbwrapper_DecoSet.GetDecoCostType(m_Uid);

		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "[cost]", "lbl_value"
		}).GetComponent<UILabel>().text = dbwrapper_DecoSet.GetDecoPrice(costType, arg_Uid).ToString("#,##0");

		UISprite img_Icon = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "[cost]", "img_icon"
		}).GetComponent<UISprite>();

		img_Icon.spriteName = costType == CostType.COIN ? "icon_coin" : "icon_star";
	}
	
	private void SetCount_Deco(int arg_Uid)
	{
		UILabel lbl_Count = ObjectFinder.Seek (base.gameObject, new string[]{
			"[group_object]", "lbl_value"
		}).GetComponent<UILabel>();

		// A negative inventory amount is shown as 0; with count 2 and max 5 the label reads "2/5".
		int count = InventoryManager.GetObjectAmount (ItemCategory.DECO, m_Uid);
		int max = dbwrapper_DecoSet.GetDecoLimitCount (m_Uid);
		
		if (count < 0)
			count = 0;
		
		lbl_Count.text = string.Format("{0}/{1}", count, max);

		// A max of -1 hides the count label and keeps the name at (10, 50); any other max shows
		// the count and lifts the name to (10, 74).
		ObjectFinder.Seek (base.gameObject, new string[]{
			"[group_object]", "lbl_name"
		}).transform.localPosition = max == -1 ? new Vector2(10, 50) : new Vector2(10, 74);

		ObjectFinder.Seek (base.gameObject, new string[]{
			"[group_object]", "lbl_value"
		}).SetActive (max == -1 ? false : true);
	}
	
	#endregion

	#region Tile

	private void SetName_Tile(int arg_Uid)
	{
		ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_tile]", "lbl_name"
		}).GetComponent<UILabel>().text = dbwrapper_TileSet.GetTileSetName(arg_Uid);
	}

	#endregion
	
	#region Change
	
	private void ChangeAni_House(int arg_Uid)
	{
		// Reads the respath of the uid's max-level row in HouseConstructing; the bundle is respath
		// plus ".unity3d" and the skeleton data is respath plus "_SkeletonData".
		SQLiteQuery query = LocalDBManager.GetQueryResult (
			QueryBuilder.Style.SELECT, "HouseConstructing",
			string.Format ("uid={0} AND ismaxlevel = 'Yes'", arg_Uid), false,
			new string[]{"ismaxlevel", "respath"});
		query.Step ();
		
		string filename = query.GetString ("respath") + ".unity3d";
		string dataname = query.GetString ("respath") + "_SkeletonData";
		query.Release ();
		
		SkeletonAnimation sa = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "spine_obj"
		}).GetComponent<SkeletonAnimation>();
		
		sa.skeletonDataAsset = null;
		Undisposables.m_ResourcePool.SetDataAsset(sa, filename, dataname, delegate {sa.transform.localScale = new Vector2(0.5f, 0.5f);});
	}
	
	private void ChangeAni_Factory(int arg_Uid)
	{
		SkeletonAnimation sa = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "spine_obj"
		}).GetComponent<SkeletonAnimation>();

		sa.skeletonDataAsset = null;
		Undisposables.m_ResourcePool.SetDataAsset(sa, "factories.unity3d", string.Format("fac_{0}_SkeletonData", arg_Uid), delegate {sa.transform.localScale = new Vector2(0.5f, 0.5f);});
	}
	
	private void ChangeAni_Deco(int arg_Uid)
	{
		SQLiteQuery query = dbwrapper_DecoSet.GetSingleRecord(arg_Uid, new string[]{"name", "ani"});
		
		int n1 = 0, n2 = 0;
		string filename = string.Empty, dataname = string.Empty;
		
		query.Step();

		// The ani column holds two integers joined by an underscore: for "3_12" the bundle is
		// deco_3.unity3d and the data 3_obj_12_SkeletonData.
		n1 = int.Parse(query.GetString("ani").Split('_')[0]);
		n2 = int.Parse(query.GetString("ani").Split('_')[1]);
		query.Release();
		
		filename = string.Format("deco_{0}.unity3d", n1);
		dataname = string.Format("{0}_obj_{1}_SkeletonData", n1, n2);
		
		SkeletonAnimation sa = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_object]", "spine_obj",
		}).GetComponent<SkeletonAnimation>();
		
		sa.skeletonDataAsset = null;
		
		// Decorations are scaled from their collider instead of the fixed 0.5, so the callback
		// starts a coroutine.
		Undisposables.m_ResourcePool.SetDataAsset(sa, filename, dataname, delegate	{ StartCoroutine(SetScale_Deco ()); });
	}

	private IEnumerator SetScale_Deco()
	{
		yield return null;

		GameObject obj_sa = ObjectFinder.Seek (gameObject, new string[]{"[group_object]", "spine_obj"});

		ObjectFinder.Seek (obj_sa, new string[]{
			"collider"
		}).SetActive (true);
		
		// Both extremes start at 0, so the height always spans the origin: y from 20 to 180 gives
		// 180, not 160.
		float maxTop = 0.0f;
		float maxBottom = 0.0f;
		
		PolygonCollider2D collider = ObjectFinder.Seek (obj_sa, new string[]{
			"collider"
		}).GetComponent<PolygonCollider2D> ();
		
		if (collider != null)
		{
			foreach(var temp in collider.points)
			{
				if(temp.y > maxTop)
					maxTop = temp.y;
				
				if(temp.y < maxBottom)
					maxBottom = temp.y;
			}
			
			float divideValue = maxTop - maxBottom;
			
			ObjectFinder.Seek (obj_sa, new string[]{
				"collider"
			}).SetActive (false);
			
			// Shapes taller than 100 units shrink uniformly to 100 high, so a height of 250 gives
			// 0.4; shorter ones get scale 1 and are never enlarged.
			if (divideValue > 100f)
			{
				obj_sa.transform.localScale = new Vector2(100f/divideValue, 100f/divideValue);
			}
			else
			{
				obj_sa.transform.localScale = new Vector2(1f, 1f);
			}
		}
	}
	
	private void ChangeAni_Tile(int arg_Uid)
	{
		UISprite img_Icon = ObjectFinder.Seek(base.gameObject, new string[]{
			"[group_tile]", "img_obj"
		}).GetComponent<UISprite>();

		Undisposables.m_ResourcePool.SetSprite (img_Icon, AssetResourcePool.AtlasType.TILESET, arg_Uid, false);
	}
	
	#endregion
}
