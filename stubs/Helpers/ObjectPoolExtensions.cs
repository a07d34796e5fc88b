// Stand-in for the object pool's extension methods: Recycle gives the object back to the pool, inactive;
// with no pool here, it is then destroyed.
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void Recycle(this GameObject obj)
	{
		obj.SetActive(false);
		Object.Destroy(obj);
	}
}
