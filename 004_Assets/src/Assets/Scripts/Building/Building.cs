using UnityEngine;

// 맵에 놓이는 장식, 타일의 공통 부분 (핸들러, 배치 영역, 방향, 맵 인덱스)
public class Building : MonoBehaviour
{
	[HideInInspector]
	public GameObject m_go_Handler;
	[HideInInspector]
	public GameObject m_go_RegionChecker;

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
}
