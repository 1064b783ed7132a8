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

	private bh_Building m_CurrentBehavior;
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
		prop_MapIndex = -1;

		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(1, 1);
		Undisposables.m_ResourcePool.SetTk2dSprite(m_go_AniClip.GetComponent<tk2dSprite>(), AssetResourcePool.AtlasType.TILE, arg_UID);
	}

	public void Rotate()
	{
		prop_Flipped = !prop_Flipped;
		m_go_AniClip.GetComponent<tk2dSprite>().FlipX = prop_Flipped;
	}

	public int GetTileIndex()
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(1, 1);
	}

	public override int GetMapIndex()
	{
		return GetTileIndex();
	}

	public void Reposition()
	{
		float MapX = this.transform.localPosition.x;
		float MapY = this.transform.localPosition.y;
		float XYY = -MapY / Mathf.Tan(0.47123888f);

		float XxY;
		float YxY;
		if (MapX < 0)
		{
			XxY = (XYY - -MapX) / 2f;
			YxY = (XYY + -MapX) / 2f;
		}
		else
		{
			XxY = (XYY + MapX) / 2f;
			YxY = (XYY - MapX) / 2f;
		}
		int X = (int)(XxY / Mathf.Cos(0.47123888f) / 42.5f);
		int Y = (int)(YxY / Mathf.Cos(0.47123888f) / 42.5f);

		this.transform.localPosition = new Vector3(X * 38 - Y * 38, -(X * 19) - Y * 19 - 19, this.transform.localPosition.z);
	}

	#region Handler
	public void OnClick_Handler(string arg_SenderName)
	{
		switch (arg_SenderName)
		{
			case "[btn_confirm]":
				m_CurrentBehavior.onclick_handler_OK();
				break;
			case "[btn_cancel]":
				m_CurrentBehavior.onclick_handler_Cancel();
				break;
			case "[btn_rotate]":
				Rotate();
				break;
			case "btn_Inventory":
				m_CurrentBehavior.onclick_handler_Inventory();
				break;
			case "btn_Sell":
				m_CurrentBehavior.onclick_handler_Sell();
				break;
		}
	}

	public void OnPress_Move(bool arg_IsDown)
	{
		if (!arg_IsDown)
		{
			this.Reposition();
		}
	}

	public void OnDrag_Move(Vector2 arg_Delta)
	{
		Vector3 t_LocalPos = this.transform.localPosition;
		this.transform.localPosition = new Vector3(t_LocalPos.x + arg_Delta.x, t_LocalPos.y + arg_Delta.y, t_LocalPos.z);
	}
	#endregion
}
