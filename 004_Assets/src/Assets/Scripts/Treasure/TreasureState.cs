// 보물섬 상태
public enum TreasureState
{
	UNKNOWN,
	LOCKED,			// 잠긴 필드
	AVAILABLE,		// 도전 가능
	EXPLORING,		// 탐험 중
	COMPLETED,		// 탐험 완료 (보상 수령 전)
	FULL,			// 도전 횟수를 다 씀
	UNAVAILABLE,	// 조건 미달
}
