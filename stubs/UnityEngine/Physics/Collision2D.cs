// Stand-in for UnityEngine's Collision2D (headless): what OnCollisionEnter2D/Stay2D/Exit2D receive.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];

		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Rigidbody2D otherRigidbody { get { return otherCollider == null ? null : otherCollider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
		public Collider2D collider;
		public Collider2D otherCollider;
	}
}
