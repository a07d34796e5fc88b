// Stand-in for the A* Pathfinding Project's Seeker (headless): StartPath queues a search on AstarPath's grid
// graph; the searches queued run at the first Seeker or AstarPath Update of a frame (as the library answers
// a frame later) and each callback gets its Path. traversableTags is a bit mask of the node tags this seeker may walk on.
using UnityEngine;

namespace Pathfinding
{
	public class Seeker : MonoBehaviour
	{
		public int traversableTags = -1;
		public OnPathDelegate pathCallback;

		Path lastPath;

		public Path StartPath(Vector3 start, Vector3 end)
		{
			return StartPath(start, end, null);
		}

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			Path p = new Path();
			p.startPoint = start;
			p.endPoint = end;
			p.enabledTags = traversableTags;
			p.seeker = this;
			p.callback = callback ?? pathCallback;
			lastPath = p;
			AstarPath.QueuePath(p);
			return p;
		}

		public bool IsDone()
		{
			return lastPath == null || lastPath.done;
		}

		void Update()
		{
			AstarPath.ProcessQueuedPathsThisFrame();
		}
	}
}
