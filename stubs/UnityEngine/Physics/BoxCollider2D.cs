// Stand-in for UnityEngine's BoxCollider2D (headless): a box of `size` around the offset, scaled and
// rotated (about z) with its transform.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Shape2D WorldShape()
		{
			Vector2 c; Vector3 s; float cos, sin;
			Frame(out c, out s, out cos, out sin);
			return Shape2D.Box(c, size.x * s.x * 0.5f, size.y * s.y * 0.5f, cos, sin);
		}
	}
}
