// Stand-in for the A* Pathfinding Project's Path and OnPathDelegate (headless): the result of a search that
// AstarPath runs for a Seeker; vectorPath runs from the start point to the end point around unwalkable cells.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
		public string errorLog = string.Empty;

		internal Vector3 startPoint;
		internal Vector3 endPoint;
		internal int enabledTags = -1;
		internal Seeker seeker;
		internal OnPathDelegate callback;
		internal bool done;

		public bool IsDone()
		{
			return done;
		}

		internal void Fail(string message)
		{
			error = true;
			errorLog = message;
			vectorPath.Clear();
		}
	}
}
