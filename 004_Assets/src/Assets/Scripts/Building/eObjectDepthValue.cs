// 맵 오브젝트 정렬 순서의 기준값 (집, 공장, 장식 공통)
public enum eObjectDepthValue
{
	Base = 4500,
}
