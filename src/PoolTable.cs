/*
 * A pool table that bullets can pass through and that can be picked up. A single hit of 30 or more
 * destroys it, passing on the damager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PoolTable : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();

		noLight = true;
		bulletsCanPass = true;
		interactable = false;
		damageThreshold = 30;
		pickUppable = true;
		customShadow = true;
	}

   public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
