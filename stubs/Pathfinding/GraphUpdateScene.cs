// Stand-in for the A* Pathfinding Project's GraphUpdateScene (headless): Apply updates the grid nodes under
// this object's collider (or renderer, or its position): walkability is checked again from the colliders
// there (updatePhysics, with the penalty reset to 0 first), then penaltyDelta is added and, if modifyTag,
// the tag set to setTag. The defaults are those the game's calls rely on: physics update on, applied on
// Start and again after each Scan.
using UnityEngine;

namespace Pathfinding
{
	public class GraphUpdateScene : MonoBehaviour
	{
		public int penaltyDelta;
		public bool modifyTag;
		public int setTag;
		public bool updatePhysics = true;
		public bool resetPenaltyOnPhysics = true;
		public bool applyOnStart = true;
		public bool applyOnScan = true;

		void Start()
		{
			if (applyOnStart)
			{
				Apply();
			}
		}

		public Bounds GetBounds()
		{
			Collider2D col = GetComponent<Collider2D>();
			if (col != null)
			{
				return col.bounds;
			}
			Renderer rend = GetComponent<Renderer>();
			if (rend != null)
			{
				return rend.bounds;
			}
			return new Bounds(transform.position, Vector3.zero);
		}

		public void Apply()
		{
			AstarPath astar = AstarPath.active;
			if (astar != null)
			{
				astar.UpdateArea(GetBounds(), updatePhysics, updatePhysics && resetPenaltyOnPhysics, penaltyDelta, modifyTag, setTag);
			}
		}
	}
}
