// Stand-in for UnityEngine's PhysicsMaterial2D (headless): friction and bounciness; bounciness is used
// when a body is stopped by another collider.
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
		public float bounciness;

		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }
	}
}
