/*
 * Hides this object each time it is enabled unless the ActiveContents row for ContentName has
 * active 'y'; with no such row, active stays false and the object is hidden.
 */
using UnityEngine;

public class ActiveContents : MonoBehaviour
{
	public string ContentName;
	bool active;
	// Use this for initialization
	void Awake ()
	{
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ActiveContents",
		                                                  string.Format("content = '{0}'", (ContentName ?? string.Empty).Replace("'", "''")), false, "active");
		if (query.Step())
		{
			active = query.GetString ("active").Equals("y");
			query.Release();
		}
	}

	void OnEnable ()
	{
		if (!active)
			gameObject.SetActive (false);
	}
}
