// 건물이 바라보는 방향 (FLIPPED: 좌우 반전)
public enum Side
{
	ORIGINAL,
	FLIPPED,
}
