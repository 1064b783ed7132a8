/*
 * One cell of the deco list. SetUid fills in the name, the Spine animation and the owned count.
 * Hover and click are forwarded to m_Contents with BuildingType.DECO and this UID. The animation
 * loads asynchronously, and its callback enables the collider and starts SetScale, which measures
 * the collider one frame later and fits the Spine object into a 70-unit height.
 */
using UnityEngine;
using System.Collections;

using Spine.Unity;


public class view_MapEditor_DecoUnit : view_MapEditor_Unit {
	//--------------------------------------------------------------------------------
	// 초기 설정
	//--------------------------------------------------------------------------------
	public override void SetUid(int arg_Uid) {
		base.SetUid(arg_Uid);

		// The name is re-read only when the stored UID differs. The animation and count are
		// refreshed on every call.
		if(m_Uid != arg_Uid) {
			m_Uid = arg_Uid;
			SetName();
		}

		SetAni();
		SetCount();
	}
	
	
	
	//--------------------------------------------------------------------------------
	// 툴팁 표시 / 숨기기
	//--------------------------------------------------------------------------------
	protected override void ShowTooltip() {
		m_Contents.ShowTooltip(BuildingType.DECO, m_Uid);
	}
	
	protected override void HideTooltip() {
		m_Contents.HideTooltip();
	}



	//--------------------------------------------------------------------------------
	// 아이템 클릭
	//--------------------------------------------------------------------------------
	protected override void Click() {
		m_Contents.GenerateItem(BuildingType.DECO, m_Uid);
	}



	//--------------------------------------------------------------------------------
	// 이름 설정
	//--------------------------------------------------------------------------------
	void SetName() {
		// 이름 읽기
		string name = dbwrapper_DecoSet.GetDecoName(m_Uid);
		
		// 이름 출력
		GameObject lbl_object = ObjectFinder.Seek(gameObject, "[name]", "lbl_name");
		lbl_object.GetComponent<UILabel>().text = name;
	}
	

	//--------------------------------------------------------------------------------
	// 갯수 설정
	//--------------------------------------------------------------------------------
	void SetCount() {
		// 갯수 읽기
		int count = InventoryManager.m_list_DecoInfo.Find(x=>x.m_UID==m_Uid).m_Count;
		
		// 갯수 표시
		GameObject lbl_count = ObjectFinder.Seek(gameObject, "[count]", "lbl_value");
		lbl_count.GetComponent<UILabel>().text = count.ToString();
	}



	//--------------------------------------------------------------------------------
	// 이미지 설정
	//--------------------------------------------------------------------------------
	void SetAni() {
		SQLiteQuery query = dbwrapper_DecoSet.GetSingleRecord(m_Uid, "name", "ani");
		
		int AniBundle, AniAssetBundleIndex;
		string BundleName, AssetName;

		query.Step();
		// The ani value holds two numbers joined by an underscore, a bundle number and an asset
		// index. For example, "12_3" gives bundle deco_12.unity3d and asset 12_obj_3_SkeletonData.
		AniBundle = int.Parse(query.GetString("ani").Split('_')[0]);
		AniAssetBundleIndex = int.Parse(query.GetString("ani").Split('_')[1]);

		BundleName = string.Format("deco_{0}.unity3d", AniBundle);
		AssetName = string.Format("{0}_obj_{1}_SkeletonData", AniBundle, AniAssetBundleIndex);

		SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<SkeletonAnimation>();
		// Clearing the data asset before the asynchronous load keeps the cell from showing the
		// previous UID's skeleton while the new one loads.
		sa.skeletonDataAsset = null;
		Undisposables.m_ResourcePool.SetDataAsset(sa, BundleName, AssetName, delegate {
			ObjectFinder.Seek(sa.gameObject, "collider").SetActive(true);
			// Unity cannot start a coroutine on an inactive object, so an inactive cell skips
			// scaling.
			if(gameObject.activeSelf)
				StartCoroutine(SetScale());
		});
	}

	IEnumerator SetScale() {
		// Waits one frame after the collider is enabled before reading its points.
		yield return null;
		GameObject sa = ObjectFinder.Seek(gameObject, "spine_obj");
		float maxTop = 0, maxBottom = 0;
		PolygonCollider2D collider = ObjectFinder.Seek(sa, "collider").GetComponent<PolygonCollider2D>();
		// maxTop and maxBottom start at 0, so the measured span always includes y = 0. For
		// example, points from y 10 to 90 measure 90, not 80.
		foreach(Vector2 vp in collider.points) {
			if(vp.y > maxTop) 
				maxTop = vp.y;
			if(vp.y < maxBottom) 
				maxBottom = vp.y;
		}
		
		float scale = maxTop - maxBottom;
		ObjectFinder.Seek(sa, "collider").SetActive(false);
		// Taller objects shrink uniformly to 70 units; a height of 140 gives a scale of 0.5.
		// Shorter objects keep a scale of 1, and both rest 35 units up.
		if(scale > 70) {
			sa.transform.localScale = new Vector2(70 / scale, 70 / scale);
			sa.transform.localPosition = new Vector3(0, 35, 0);
		} else {
			sa.transform.localScale = Vector2.one;
			sa.transform.localPosition = new Vector3(0, 35, 0);
		}
		// Points below zero lift the object by that depth; a maxBottom of -10 gives a y of 45.
		if (maxBottom < 0)
			sa.transform.localPosition = new Vector3(0, 35 - maxBottom, 0);
	}
}
