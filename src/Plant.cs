/*
 * A plant that shifts toward walls, has a custom shadow and can be picked up. Any single hit of 5
 * or more destroys it, passing on the damager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Plant : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();

		shiftTowardWalls = true;
		noLight = true;
		interactable = false;
		damageThreshold = 5;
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
