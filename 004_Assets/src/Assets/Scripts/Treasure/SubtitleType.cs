// 탐험 기록 줄의 종류 (view_TreasureStage)
public enum SubtitleType
{
	NONE,
	SYSTEM,		// 체크포인트 설명
	REWARD,		// 획득 보상
	SCRIPT,		// 맨드레이크 대사
}
