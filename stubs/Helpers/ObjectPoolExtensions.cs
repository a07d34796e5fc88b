// Stand-in for the object pool's extension methods: Recycle gives the object back to the pool; with no pool
// here, it is destroyed.
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void Recycle(this GameObject obj)
	{
		Object.Destroy(obj);
	}
}
