/*
 * Shows one owned house in the map editor list: a "Lv.N name" label, class icon and grade stars,
 * the building's Spine skeleton or a tent, the mandrake face, and an alert when eco points fall
 * short. When m_Uid differs from the new uid after the base call, SetUid looks up the house in the
 * inventory, then rebuilds the name and rank. It then always reloads the animation and rechecks
 * eco points. SetName and ChangeAni read info, so they depend on the lookup having found the house
 * for the current uid.
 */
using UnityEngine;
using Spine.Unity;

public class view_MapEditor_HouseUnit : view_MapEditor_Unit
{
	/// <summary>
	/// Inventory entry for m_Uid, found in SetUid by matching HouseId; supplies Level and
	/// IsBuilded.
	/// </summary>
	private HouseInfo info;
	
	public override void SetUid(int arg_Uid)
	{
		base.SetUid(arg_Uid);
		
		if(m_Uid != arg_Uid)
		{
			m_Uid = arg_Uid;
			info = InventoryManager.m_list_HouseInfo.Find(x => x.HouseId == m_Uid);
			
			SetName();
			Rank();
		}
		
		ChangeAni ();
		CheckEco ();
	}

	protected override void ShowTooltip()
	{
		m_Contents.ShowTooltip(BuildingType.HOUSE, m_Uid);
	}
	
	protected override void HideTooltip()
	{
		m_Contents.HideTooltip();
	}

	protected override void Click()
	{
		m_Contents.GenerateItem (BuildingType.HOUSE, m_Uid);
	}

	private void SetName()
	{
		GameObject obj = ObjectFinder.Seek(base.gameObject, new string[]{
			"[name]",
			"lbl_name"
		});

		obj.GetComponent<UILabel> ().text = string.Format ("Lv.{0} {1}", info.Level, dbwrapper_House.GetHouseName (m_Uid));
	}
	
	private void ChangeAni()
	{
		// 오브젝트 번호에 못미치면 가장 높은 단계 가져오는 쿼리
		SQLiteQuery query = LocalDBManager.GetQueryResult (
			QueryBuilder.Style.SELECT, "HouseConstructing",
			string.Format ("uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", m_Uid, info.Level), false,
			new string[]{"respath"});
		// The subquery picks the highest construction level not above the house level. For
		// example, rows at levels 1, 5 and 10 with house level 7 give level 5's respath.
		query.Step ();
		
		// An unbuilt house uses tent_0 in place of respath. Either way, the bundle is the name
		// plus .unity3d and the skeleton data is the name plus _SkeletonData.
		string filename = info.IsBuilded == true?query.GetString ("respath"):"tent_0";
		filename = filename + ".unity3d";
		
		string dataname = info.IsBuilded == true?query.GetString ("respath"):"tent_0";
		dataname = dataname + "_SkeletonData";
		
		SkeletonAnimation sa = ObjectFinder.Seek(base.gameObject, new string[]{"spine_obj"}).GetComponent<SkeletonAnimation>();
		sa.skeletonDataAsset = null;
		Undisposables.m_ResourcePool.SetDataAsset(sa, filename, dataname, delegate {});
		
		GameObject obj_mandrake = ObjectFinder.Seek(base.gameObject, new string[]{
			"[mand]"
		});
		
		UISprite img_mand = ObjectFinder.Seek(obj_mandrake, new string[]{
			"img_icon"
		}).GetComponent<UISprite> ();
		
		// The mandrake face sprite comes from the MAND_FACE atlas, using the mandrake id stored
		// for this house.
		m_ResourcePool.SetSprite(img_mand, AssetResourcePool.AtlasType.MAND_FACE, dbwrapper_House.GetMandrakeId(m_Uid), false);
		
	}
	
	private void CheckEco()
	{
		bool bEco = true;
		
		SQLiteQuery query = LocalDBManager.GetQueryResult (
			QueryBuilder.Style.SELECT, "Houses",
			string.Format ("uid={0}", m_Uid), false,
			new string[]{"eco_1_type", "eco_1_point", "eco_2_type", "eco_2_point", "eco_3_type", "eco_3_point", "eco_4_type", "eco_4_point"});

		query.Step ();
		
		// A house has four eco slots. A slot counts only if its type is nonzero and the Eco table
		// has an enabled row for that type. Any counted slot whose current eco points are below
		// its point value turns the alert on.
		for(int i = 0; i < 4; i++)
		{
			int type = query.GetInteger (string.Format ("eco_{0}_type", i+1));
			int amount = query.GetInteger (string.Format ("eco_{0}_point", i + 1));
			
			SQLiteQuery qr_chk = LocalDBManager.GetQueryResult (
				QueryBuilder.Style.SELECT, "Eco",
				string.Format ("uid={0} and is_enable = 'y'", type), false,
				new string[]{"name"});

			bool isEco = false;
			if(qr_chk.Step ())
			{
				isEco = true;
				qr_chk.Release();	
			}
			
			if(type != 0 && isEco)
			{
				bool chkEnough = EcoPointManager.GetEcoPointByUid (type).m_Amount >= amount;
				if(chkEnough == false)
					bEco = false;
			}
		}
		
		query.Release ();
		
		ObjectFinder.Seek (base.gameObject, new string[]{"[eco_alert]"}).SetActive (!bEco);
	}

	private void Rank()
	{
		GameObject obj_Rank = ObjectFinder.Seek(base.gameObject, new string[]{
			"[rank]"
		});

		GameObject obj_mandrake = ObjectFinder.Seek(base.gameObject, new string[]{
			"[mand]"
		});

		obj_Rank.SetActive(true);

		SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo (m_Uid, new string[]{
			"mandrake_grade", "mandrake_class"
		});

		qr.Step ();

		// grade holds mandrake_class, which picks the n or r icon and the star sprite. ship holds
		// mandrake_grade, which is the number of stars shown.
		int grade = qr.GetInteger ("mandrake_class");
		int ship = qr.GetInteger ("mandrake_grade");

		qr.Release ();

		ObjectFinder.Seek (obj_mandrake, new string[]{"rank"}).GetComponent<UISprite> ().spriteName 
			= grade == 1 ? "icon_mandrake_n" : "icon_mandrake_r";

		// Stars sit 14 apart and are centered by shifting 7 per missing star. ship 3 gives x of
		// -14, 0 and 14; ship 2 gives -7 and 7; ship 1 gives 0.
		int v = -14 + 7 * (3 - ship);

		for(int i = 0; i < 3; i++)
		{
			obj_Rank.transform.GetChild (i).gameObject.SetActive (i < ship);
			obj_Rank.transform.GetChild (i).localPosition = new UnityEngine.Vector2(v + 14 * i, 0);
			obj_Rank.transform.GetChild (i).GetComponent<UISprite>().spriteName 
				= grade == 2 ? "icon_rank_star" : "icon_rank_star02";
		}
	}
}
