/// <summary>
/// 맵 편집기에서 다루는 건물 종류. 순서는 툴팁의 자식 순서(GetChild((int)type))와 같다.
/// </summary>
public enum BuildingType
{
	HOUSE,
	FACTORY,
	DECO,
	TILE,
	TOWNHALL,
}
