// 마을회관 레벨 한 단계의 변화 (innerpopup_TownhallLevelContents)
public class TownhallLevelInfo
{
	public enum Type
	{
		BUILDING,	// 건물 모습이 바뀜
		TILE,		// 맵 크기가 늘어남
	}

	public int m_Level;
	public Type m_Type;
	public string m_AniName;
	public string m_MapSize;
	public string m_AddedMapSize;
	public int m_State;			// -1 : 지난 단계, 0 : 다음 목표, 1 : 이후 단계
}
