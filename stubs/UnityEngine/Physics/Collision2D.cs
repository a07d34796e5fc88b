// Stand-in for UnityEngine's Collision2D (headless): what OnCollisionEnter2D/Stay2D/Exit2D receive.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;

		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
