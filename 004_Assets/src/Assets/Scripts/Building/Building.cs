/*
 * Shared part of map decos and tiles. Derived classes find the handler and region checker children
 * and choose m_CurrentBehavior. Handler button names go through OnClick_Handler, either to the
 * current behaviour or to Rotate. Dragging moves the object by the raw delta, and releasing snaps
 * it to the nearest grid point through Reposition.
 */
using UnityEngine;

// 맵에 놓이는 장식, 타일의 공통 부분 (핸들러, 배치 영역, 방향, 맵 인덱스)
public abstract class Building : MonoBehaviour
{
	[HideInInspector]
	public GameObject m_go_Handler;
	[HideInInspector]
	public GameObject m_go_RegionChecker;

	public bh_Building m_CurrentBehavior;

	private int m_MapIndex = -1;
	public int prop_MapIndex
	{
		get { return m_MapIndex; }
		set { m_MapIndex = value; }
	}

	private bool m_Flipped;
	public bool prop_Flipped
	{
		get { return m_Flipped; }
		set { m_Flipped = value; }
	}

	// 한 칸짜리 기준; 크기가 있는 건물은 제 크기로 구한다.
	public virtual int GetMapIndex()
	{
		// Asks the region checker for a one by one cell; Deco overrides this with its own size.
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(1, 1);
	}

	public void ShowHandler(bool arg_Show)
	{
		m_go_Handler.SetActive(arg_Show);
	}

	public void ShowRegionChecker(bool arg_Show)
	{
		m_go_RegionChecker.GetComponent<RegionChecker>().Show(arg_Show);
	}

	public abstract void Rotate();

	public void Reposition()
	{
		float MapX = this.transform.localPosition.x;
		float MapY = this.transform.localPosition.y;
		// MapY is scaled by the tangent of a fixed angle into a combined grid term.
		float XYY = -MapY / Mathf.Tan(0.47123888f);

		float XxY;
		float YxY;
		// Both branches give XxY = (XYY + MapX) / 2 and YxY = (XYY - MapX) / 2.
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
		// The int cast truncates toward zero, so fractions between cells drop, and small negative
		// values become 0.
		int X = (int)(XxY / Mathf.Cos(0.47123888f) / 42.5f);
		int Y = (int)(YxY / Mathf.Cos(0.47123888f) / 42.5f);

		// Grid (X, Y) goes back to local space: X=1, Y=0 gives (38, -38), and X=0, Y=0 gives (0,
		// -19). The z value is kept.
		this.transform.localPosition = new Vector3(X * 38 - Y * 38, -(X * 19) - Y * 19 - 19, this.transform.localPosition.z);
	}

	#region Handler
	public void OnClick_Handler(string arg_SenderName)
	{
		// Names not listed here are ignored.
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
		// Snapping happens only on release, so the object follows the finger freely while
		// dragging.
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
