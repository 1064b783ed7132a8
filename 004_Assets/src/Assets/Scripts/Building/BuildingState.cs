// 장식/타일의 상태 (설치 위치를 찾는 중, 맵에 설치됨)
public enum BuildingState
{
	NORMAL,
	SEARCHING_GROUND,
}
