using UnityEngine;

/// <summary>
/// Loading indicator를 담당함.
/// </summary>
public class LoadingIndicator 
{
    /// <summary>
    /// scene을 block함.
    /// </summary>
    public static void BlockScene()
    {
		ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator").SetActive(true);
    }

    /// <summary>
    /// scene의 block을 해제함.
    /// </summary>
    public static void UnblockScene()
    {
		ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingIndicator").SetActive(false);
    }

    private static int m_BlockCounter = 0;
}
