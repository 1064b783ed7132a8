using UnityEngine;

/// <summary>
/// 건물 인벤토리 터치 테이블 Quests wrapper class
/// </summary>
public class dbwrapper_Quests
{
    public static void Initialize()
    {
    }
}
