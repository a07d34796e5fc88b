using UnityEngine;

public class MeleeContainer : MonoBehaviour {

	public Melee melee;

	// Use this for initialization
	void Start () {
	
		//get a reference to this containers melee script

		melee = this.transform.GetChild(0).transform.GetChild(0).GetComponent<Melee>();
	}

	public void stopMeleeAnim () {
	
		// A successful backstab keeps invisibility; it is only cleared otherwise.
		if(melee.successfullyBackstabbed){
			//if we successfully pulled off a backstab, we want to remain invisible until we move and lose that stealth
		} else {
			//melee is now over, we can remove any Invisble Limited statuses
			melee.agent.statusEffects.RemoveInvisibleLimited();
		}


		//melee is now over, set our hitbox to be inactive
		melee.meleeHitbox.SetDisabled();
       
		
	}

	public void SetCanDamage () {
		melee.canDamage = true;
	}

	/// <summary>
	/// Ending the damage window also lets the agent move and clears specialLunge, so a lunge never
	/// outlives its damage frames.
	/// </summary>
	public void SetCantDamage () {
		melee.canDamage = false;
		melee.canMove = true;
		melee.specialLunge = false;
	}

	public void SetCanAttackAgain () {
		// Zeroing the weapon cooldown lets the next attack start without waiting.
		melee.agent.weaponCooldown = 0;
		melee.canAttackAgain = true;
	}


	public void SetCanMove () {
		melee.canMove = true;
	}


}
