/*
 * A floor mine that arms on any collision. It plays an arming sound, starts a 2-second timer and
 * shows a countdown, then destroys itself when the timer runs out. Whether it ends by timer or by
 * heavy damage, the server spawns an explosion at its position, passing along the saved damager
 * when there is one.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mine : ObjectReal
{
	public int state;
	public Fire myFire;
	public bool setOff;
	PlayfieldObject savedDamagerObject;

	protected override void Awake()
	{
		base.Awake();
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		noLight = true;
		fireProof = true;
		damageAccumulates = false;
		noShadow = true;
		electronic = true;
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		savedDamagerObject = damagerObject;
		base.DestroyMe(damagerObject);
	}

	public override void DestroyMe3()
	{
		if (gc.serverPlayer)
		{
		    gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal");
		}
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);

		// setOff arms the mine only once; later collisions do nothing.
		if (!setOff)
		{
			gc.audioHandler.Play(this, "ArmedMine");
			setOff = true;
			timer = 2;
			timeCountdownClock = (int)timer;


			// Countdown shows 2 at 0.01 s and 1 at 1.01 s, at which point the clock reaches 0 and
			// is cancelled. Detonation itself happens in Update.
			InvokeRepeating("Countdown", 0.01f, 1.0f);
		}
    }

	public void Countdown()
	{
		string timerString = timeCountdownClock + string.Empty;

		if (timeCountdownClock > 0)
		{
			gc.spawnerMain.SpawnStatusText(this, "NPCHealthDown", timerString);
		}

		timeCountdownClock--;

		if (timeCountdownClock == 0 || destroyed == true)
		{
			CancelInvoke();
		}
	}

	void Update()
	{
		if (timer > 0)
		{
			timer -= Time.deltaTime;

			// Once timer is at or below 0 it is never decremented again, so the mine is destroyed
			// here only once.
			if (timer <= 0)
			{
				DestroyMe(savedDamagerObject);
			}
		}
	}
}
