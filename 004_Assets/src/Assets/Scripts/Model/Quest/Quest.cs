using System.Collections.Generic;
using QuestType = VELROVIK.QuestTypes;

// 퀘스트 한 건 (강제/일반/이벤트)
public class Quest
{
    // 퀘스트 슬롯 수이자 완료 조건 칸 수 (condition_complete_1..4)
    public const int QUESTMAX = 4;

    public int m_uid;
    public int m_uid_Mandrake;
    public int m_InstantCash;
    public QuestType m_Type = QuestType.NORMAL;
    public QuestState m_State = QuestState.NONE;
    public bool m_CanCompleteWithCash;
    // 강제/이벤트 퀘스트가 수락을 기다리는 중
    public bool m_WaitingAcceptionForForcedQuest = true;
    // 조건별 상태 (-1 : 완료)
    public List<int> m_Conditionstate = new List<int>(new int[QUESTMAX]);
    public float m_PercentageOfQuestCompletion;
}
