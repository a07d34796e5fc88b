// Stand-in for UnityEngine's RaycastHit2D (headless): the result of a Physics2D cast; true as a bool when
// it hit a collider.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;
		public float fraction;

		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
}
