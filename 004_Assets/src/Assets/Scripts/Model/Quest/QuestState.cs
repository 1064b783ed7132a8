// 퀘스트 진행 상태
public enum QuestState
{
    NONE,
    NEW,
    RUN,
    PROGRESSING,
    CHECK,
    DONE
}
