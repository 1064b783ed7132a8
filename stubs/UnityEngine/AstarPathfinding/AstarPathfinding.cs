// Stand-in for A* Pathfinding Project (Aron Granberg): no navigation graph; Scan does nothing and a Seeker's path is the straight line from start to end.
using System.Collections.Generic;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public void Scan() { }
}

public class Seeker : MonoBehaviour
{
	public Pathfinding.Path StartPath(Vector3 start, Vector3 end, Pathfinding.OnPathDelegate callback)
	{
		var path = new Pathfinding.Path();
		path.vectorPath.Add(start);
		path.vectorPath.Add(end);
		if (callback != null)
			callback(path);
		return path;
	}
}

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
	}
}
