// Stand-in for UnityEngine's PhysicsMaterial2D (headless): bounciness, used when a body is stopped by
// another collider (the larger of the two colliders' values).
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
		public float bounciness;
	}
}
