/*
 * A tile being placed or moved in the map editor. Awake finds the handler, region checker and
 * sprite children, and always uses bh_tile_SearchingGround as the behaviour. Initialize sets the
 * UID, clears the map index and sets a one by one region. It also loads the tile's sprite from the
 * TILE atlas. Rotate mirrors the sprite with FlipX instead of scaling.
 */
using UnityEngine;

/// <summary>
/// 맵 편집기에서 설치하거나 옮기는 중인 타일 한 칸. 동작은 bh_tile_SearchingGround 가 맡는다.
/// </summary>
public class Tile : Building
{
	[HideInInspector]
	public GameObject m_go_AniClip;

	// 연속 설치 시 다음 타일을 놓을 방향 (bh_tile_SearchingGround 의 방향 배열 인덱스)
	public int nextDirection;

	public bh_Building prop_CurrentBehavior
	{
		get { return m_CurrentBehavior; }
	}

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

	private void Awake()
	{
		m_go_Handler = ObjectFinder.Seek(this.gameObject, "Handler");
		m_go_RegionChecker = ObjectFinder.Seek(this.gameObject, "RegionChecker");
		m_go_AniClip = ObjectFinder.Seek(this.gameObject, "AniClip");

		// Tiles have no state table: this searching behaviour stays current for the tile's whole
		// life.
		m_CurrentBehavior = new bh_tile_SearchingGround(this.gameObject);
	}

	private void Update()
	{
		if (m_CurrentBehavior != null)
			m_CurrentBehavior.Update();
	}

	public void Initialize(int arg_UID)
	{
		m_UID = arg_UID;
		// -1 marks a tile that has no map index yet.
		prop_MapIndex = -1;

		// Every tile covers exactly one cell.
		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(1, 1);
		Undisposables.m_ResourcePool.SetTk2dSprite(m_go_AniClip.GetComponent<tk2dSprite>(), AssetResourcePool.AtlasType.TILE, arg_UID);
	}

	public override void Rotate()
	{
		prop_Flipped = !prop_Flipped;
		// FlipX leaves localScale at 1, so GetOccupiedIndices does not see the tile as flipped;
		// this does not matter for a one by one size.
		m_go_AniClip.GetComponent<tk2dSprite>().FlipX = prop_Flipped;
	}

	public int GetTileIndex()
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(1, 1);
	}
}
