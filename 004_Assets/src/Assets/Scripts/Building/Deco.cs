/*
 * Places a deco on the map and tracks its state. Awake finds the child objects and builds the two
 * behaviours. Update forwards each frame to the current one. Initialize puts the deco in
 * SEARCHING_GROUND, reads its size and spine asset from the DB by UID, and snaps it to the grid.
 * Load turns it into a placed deco: it switches to NORMAL, hides the handler and region display,
 * and sets the draw order. The "WxH" size drives both the region checker and the land collider,
 * and SortBuilding derives the draw order from that collider.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 맵 위의 데코. 상태(설치 중/설치 완료)에 따라 bh_deco_* 가 동작한다.
/// </summary>
public class Deco : Building
{
	[HideInInspector]
	public GameObject m_go_AniClip;
	[HideInInspector]
	public GameObject m_go_LandCollider;
	[HideInInspector]
	public GameObject m_go_MainCollider;
	[HideInInspector]
	public Vector2 m_OriginPos;

	public BuildingState m_CurrentState;

	private Dictionary<BuildingState, bh_Building> m_dic_States;

	private int m_UID;
	public int prop_UID
	{
		get { return m_UID; }
	}

	private int m_StorageKey;
	public int prop_StorageKey
	{
		get { return m_StorageKey; }
		set { m_StorageKey = value; }
	}

	private bool m_FlippedBeforeChanged;
	public bool prop_FlippedBeforeChanged
	{
		get { return m_FlippedBeforeChanged; }
		set { m_FlippedBeforeChanged = value; }
	}

	/// <summary>
	/// Stays one by one until SetSize reads the DB size.
	/// </summary>
	private int m_Width = 1;
	private int m_Height = 1;

	private void Awake()
	{
		m_go_Handler = ObjectFinder.Seek(this.gameObject, "Handler");
		m_go_RegionChecker = ObjectFinder.Seek(this.gameObject, "RegionChecker");
		m_go_LandCollider = ObjectFinder.Seek(this.gameObject, "LandCollider");
		m_go_AniClip = ObjectFinder.Seek(this.gameObject, "AniClip");
		// The main collider sits under AniClip, so it flips along with the animation in Rotate.
		m_go_MainCollider = ObjectFinder.Seek(m_go_AniClip, "MainCollider");

		m_dic_States = new Dictionary<BuildingState, bh_Building>();
		// Only these two states have entries; ChangeState with any other key would throw
		// KeyNotFoundException.
		m_dic_States.Add(BuildingState.SEARCHING_GROUND, new bh_deco_SearchingGround(this.gameObject));
		m_dic_States.Add(BuildingState.NORMAL, new bh_deco_Normal(this.gameObject));
	}

	private void Update()
	{
		if (m_CurrentBehavior != null)
			m_CurrentBehavior.Update();
	}

	/// <summary>
	/// 설치할 데코로 초기화. arg_IsUpgrade 이면 핸들러와 영역 표시를 바로 띄운다.
	/// </summary>
	public void Initialize(int arg_UID, bool isUpgrade = false)
	{
		// The state is set first so that the searching behaviour is current before the asset and
		// position are prepared.
		ChangeState(BuildingState.SEARCHING_GROUND);

		// SetSize and LoadAsset both read m_UID, so it must be assigned before they run.
		m_UID = arg_UID;
		SetSize();
		LoadAsset();
		Reposition();

		if (isUpgrade)
		{
			ShowHandler(true);
			ShowRegionChecker(true);
		}
	}

	/// <summary>
	/// 맵에 놓인 데코로 전환.
	/// </summary>
	public void Load()
	{
		ChangeState(BuildingState.NORMAL);
		ShowHandler(false);
		ShowRegionChecker(false);
		SortBuilding();
	}

	public void ChangeState(BuildingState arg_State)
	{
		m_CurrentBehavior = m_dic_States[arg_State];
		m_CurrentState = arg_State;
	}

	public override void Rotate()
	{
		prop_Flipped = !prop_Flipped;
		// Negative x scale mirrors the animation; GetOccupiedIndices reads this sign to swap width
		// and height.
		m_go_AniClip.transform.localScale = new Vector3(prop_Flipped ? -1 : 1, 1, 1);
	}

	public void SortBuilding()
	{
		BoxCollider2D land_collider = m_go_LandCollider.GetComponent<BoxCollider2D>();
		// A land collider at y=-100 with offset y 0 gives -(int)(-100)*10 = 1000, so decos lower
		// on screen get higher orders.
		int order = -(int)((land_collider.transform.position.y + land_collider.offset.y * 0.75f)) * 10;

		// A base of 4500 is added: the example order of 1000 becomes sortingOrder 5500.
		m_go_AniClip.GetComponent<Renderer>().sortingOrder = order + (int)eObjectDepthValue.Base;
		// The collider's z is the negative order, so a deco drawn in front has a smaller z.
		m_go_MainCollider.transform.localPosition = new Vector3(0, 0, -order);
	}

	public void RefreshMainCollider()
	{
		BoundingBoxFollower follower = m_go_MainCollider.GetComponent<BoundingBoxFollower>();
		foreach (KeyValuePair<Spine.BoundingBoxAttachment, string> pair in follower.attachmentNameTable)
		{
			// The indexer throws if an attachment has no collider entry.
			follower.colliderTable[pair.Key].enabled = true;
		}
	}

	public Vector2 GetPosition(int arg_TileIndex)
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetBuildingPosition(arg_TileIndex, m_Width, m_Height, prop_Flipped);
	}

	public int GetTileIndex()
	{
		// Returns -1 when the deco's grid position falls outside the map.
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_Width, m_Height);
	}

	public override int GetMapIndex()
	{
		return GetTileIndex();
	}

	#region Handler
	public void OnClick_MainCollider()
	{
		m_CurrentBehavior.onclick_MainCollider();
	}
	#endregion

	/// <summary>
	/// Decos.size ("2x2") 로 크기를 정한다.
	/// </summary>
	private void SetSize()
	{
		string sizeStr = dbwrapper_DecoSet.GetDecoSize(m_UID);
		// "2x2" gives width 2, height 2. A string without 'x' or with non-numbers makes Split or
		// int.Parse throw.
		m_Width = int.Parse(sizeStr.Split('x')[0]);
		m_Height = int.Parse(sizeStr.Split('x')[1]);

		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(m_Width, m_Height);

		BoxCollider2D landCol = m_go_LandCollider.GetComponent<BoxCollider2D>();
		// For 2x2 the collider becomes 100 by 100 with offset (25, 25), so it grows from the base
		// cell instead of around the centre.
		landCol.size = new Vector2(m_Width * 50, m_Height * 50);
		landCol.offset = new Vector2((landCol.size.x - 50) / 2, (landCol.size.y - 50) / 2);
	}

	/// <summary>
	/// Decos.ani ("{set}_{obj}") 의 스파인 데이터를 붙인다.
	/// </summary>
	private void LoadAsset()
	{
		SQLiteQuery qr = dbwrapper_DecoSet.GetSingleRecord(m_UID, "ani");
		// With no row the asset is not loaded, and AniClip stays as it was.
		if (!qr.Step())
		{
			qr.Release();
			return;
		}
		string ani = qr.GetString("ani");
		qr.Release();

		// "3_12" gives set 3 and obj 12, which loads "3_obj_12_SkeletonData" from bundle
		// "deco_3.unity3d".
		int set = int.Parse(ani.Split('_')[0]);
		int obj = int.Parse(ani.Split('_')[1]);

		SkeletonAnimation skelAnim = m_go_AniClip.GetComponent<SkeletonAnimation>();
		Undisposables.m_ResourcePool.SetDataAsset(skelAnim, string.Format("deco_{0}.unity3d", set), string.Format("{0}_obj_{1}_SkeletonData", set, obj), delegate()
		{
			skelAnim.loop = true;
			skelAnim.AnimationName = "animation";
			skelAnim.gameObject.SetActive(true);
		});
	}
}
