// Stand-in for UnityEngine's CircleCollider2D (headless): a circle of `radius` around the offset, scaled by
// the larger of its transform's x and y scale.
using System;

namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Shape2D WorldShape()
		{
			Vector2 c; Vector3 s; float cos, sin;
			Frame(out c, out s, out cos, out sin);
			return Shape2D.Circle(c, radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
		}
	}
}
