using UnityEngine;

/// <summary>
/// State of the town screen.
/// </summary>
public class SystemStatus
{
	// the map editor is open (UI/rootview_MapEditor shown)
	public static bool IsEditMode()
	{
		GameObject editor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor");
		return editor != null && editor.activeSelf;
	}
}
