using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named look-ups in the GameObject tree.
/// Seek(name) finds an active object anywhere and keeps it in the lookup table;
/// Seek(root, path...) walks down from root, each name being searched among the descendants (inactive ones too).
/// </summary>
public static class ObjectFinder
{
	// name -> object found by the global look-up
	static Dictionary<string, GameObject> m_dic_LookupTable = new Dictionary<string, GameObject>();

	public static GameObject Seek(string arg_Name)
	{
		GameObject found;
		if (m_dic_LookupTable.TryGetValue(arg_Name, out found) && found)
			return found;

		found = GameObject.Find(arg_Name);
		if (found != null)
			m_dic_LookupTable[arg_Name] = found;
		else
			m_dic_LookupTable.Remove(arg_Name);
		return found;
	}

	public static GameObject Seek(this GameObject arg_Root, params string[] arg_Path)
	{
		if (arg_Root == null)
			return null;

		Transform current = arg_Root.transform;
		if (arg_Path != null)
		{
			for (int i = 0; i < arg_Path.Length && current != null; i++)
				current = SeekDescendant(current, arg_Path[i]);
		}
		return current != null ? current.gameObject : null;
	}

	// root views kept in the scene under "UI"
	public enum RootViewName
	{
		rootview_Dialog,
	}

	public static GameObject SeekRootView(RootViewName arg_Name)
	{
		return Seek(Seek("UI"), arg_Name.ToString());
	}

	// objects of a scene that is gone must not be served again
	public static void ClearObjectLookupTable()
	{
		m_dic_LookupTable.Clear();
	}

	// breadth first: the nearest descendant with the name
	static Transform SeekDescendant(Transform arg_Parent, string arg_Name)
	{
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(arg_Parent);
		while (queue.Count > 0)
		{
			Transform node = queue.Dequeue();
			for (int i = 0; i < node.childCount; i++)
			{
				Transform child = node.GetChild(i);
				if (child.name == arg_Name)
					return child;
				queue.Enqueue(child);
			}
		}
		return null;
	}
}
