using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The swing of fists and melee weapons, and the arm motion of a throw. Sits on the "Melee" object
/// of the agent sprite (MeleeContainer/MeleeContainer2/Melee, with MeleeArm1 (holding the
/// MeleeHitbox) and MeleeArm2). A swing turns the MeleeContainer toward the aim and runs the
/// swing's timeline, which in the game's animation calls MeleeContainer's events: the damage window
/// (SetCanDamage ... SetCantDamage) during which the hitbox collider is on and MeleeHitbox hits what
/// it touches, then SetCanAttackAgain and stopMeleeAnim, which ends the swing through
/// MeleeHitbox.SetDisabled (and starts a swing queued with didAttackAgain). It is a PlayfieldObject
/// so the hit objects can be damaged "by" it (FindDamage reads invItem and agent).
/// </summary>
public class Melee : PlayfieldObject
{
	public Agent agent;
	public InvItem invItem;
	public MeleeContainer meleeContainer;
	public MeleeHitbox meleeHitbox;
	public Transform meleeContainerTr;
	public Transform meleeContainer2Tr;
	public Transform hitParticlesTr;
	public BoxCollider2D boxCollider2D;
	public tk2dSprite arm1Sprite;
	public tk2dSprite arm2Sprite;
	public tk2dSprite meleeSprite;
	public Renderer arm1SpriteRenderer;
	public Renderer arm2SpriteRenderer;
	public Renderer meleeSpriteRenderer;
	public Renderer meshRendererMelee;
	public Renderer realArm2;
	public Material arm1Off;
	public Material arm2Off;
	public Material meleeOff;
	public GameObject particles;
	public PlayfieldObject attackObject;
	public Vector3 attackPosition;
	public List<Vector3> attackPositionList = new List<Vector3>();
	public List<GameObject> recentFakeHitObjects = new List<GameObject>();
	public List<float> recentFakeHitObjectTimers = new List<float>();
	public bool attackAnimPlaying;
	public bool canDamage;
	public bool canMove = true;
	public bool canAttackAgain = true;
	public bool didAttackAgain;
	public bool didAttackAgainSpecial;
	public bool depletedDuringThisAttack;
	public bool fakeHitAgent;
	public bool specialLunge;
	public bool chargingSpecialCharge;
	public bool chargingSpecialLunge;
	public bool successfullyBackstabbed;
	public bool throwAnimPlaying;
	int swingNum;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Melee";
		objectName = "Melee";
		interactable = false;
		mouseable = false;
		agent = GetComponentInParent<Agent>();
		meleeContainer = GetComponentInParent<MeleeContainer>();
		meleeContainer2Tr = tr.parent != null ? tr.parent : tr;
		meleeContainerTr = meleeContainer != null ? meleeContainer.transform : meleeContainer2Tr.parent != null ? meleeContainer2Tr.parent : meleeContainer2Tr;
		meleeHitbox = GetComponentInChildren<MeleeHitbox>();
		Transform arm1 = tr.Find("MeleeArm1");
		Transform arm2 = tr.Find("MeleeArm2");
		arm1Sprite = arm1 != null ? arm1.GetComponent<tk2dSprite>() : null;
		arm2Sprite = arm2 != null ? arm2.GetComponent<tk2dSprite>() : null;
		if (meleeHitbox != null)
		{
			meleeSprite = meleeHitbox.GetComponent<tk2dSprite>();
			boxCollider2D = meleeHitbox.GetComponent<BoxCollider2D>();
			hitParticlesTr = meleeHitbox.transform;
		}
		Transform particlesTr = tr.Find("HitParticles");
		if (particlesTr != null)
		{
			hitParticlesTr = particlesTr;
		}
		if (hitParticlesTr == null)
		{
			hitParticlesTr = tr;
		}
		arm1SpriteRenderer = arm1Sprite != null ? arm1Sprite.GetComponent<Renderer>() : null;
		arm2SpriteRenderer = arm2Sprite != null ? arm2Sprite.GetComponent<Renderer>() : null;
		meleeSpriteRenderer = meleeSprite != null ? meleeSprite.GetComponent<Renderer>() : null;
		meshRendererMelee = meleeSpriteRenderer;
		if (meshRendererMelee == null)
		{
			meshRendererMelee = GetComponent<Renderer>();
		}
		if (meshRendererMelee == null)
		{
			meshRendererMelee = gameObject.AddComponent<MeshRenderer>();
		}
		arm1Off = arm1SpriteRenderer != null ? arm1SpriteRenderer.sharedMaterial : null;
		arm2Off = arm2SpriteRenderer != null ? arm2SpriteRenderer.sharedMaterial : null;
		meleeOff = meleeSpriteRenderer != null ? meleeSpriteRenderer.sharedMaterial : null;
		if (boxCollider2D != null)
		{
			boxCollider2D.isTrigger = true;
			boxCollider2D.enabled = false;
		}
	}

	void Start()
	{
		if (agent == null)
		{
			agent = GetComponentInParent<Agent>();
		}
		if (agent != null && agent.agentHitboxScript != null && agent.agentHitboxScript.arm2 != null)
		{
			realArm2 = agent.agentHitboxScript.arm2.GetComponent<Renderer>();
		}
		if (realArm2 == null)
		{
			realArm2 = arm2SpriteRenderer != null ? arm2SpriteRenderer : meshRendererMelee;
		}
		HideMelee();
	}

	InvItem FindWeapon(bool specialAbility)
	{
		if (agent == null || agent.inventory == null)
		{
			return null;
		}
		InvItem weapon = specialAbility ? agent.inventory.equippedSpecialAbility : agent.inventory.equippedWeapon;
		if (weapon == null || string.IsNullOrEmpty(weapon.invItemName))
		{
			weapon = agent.inventory.fist;
		}
		return weapon;
	}

	/// <summary>
	/// The attack press for a melee weapon (player input, a lunge). Guns and thrown weapons go to Gun.
	/// A press during a swing is kept for when the swing may be followed.
	/// </summary>
	public void CheckAttack(bool specialAbility)
	{
		if (!enabled || agent == null || agent.dead || agent.ghost || agent.knockedOut || agent.frozen || !agent.agentActive)
		{
			return;
		}
		InvItem weapon = FindWeapon(specialAbility);
		if (weapon == null)
		{
			return;
		}
		if (weapon.itemType == "WeaponProjectile" || weapon.itemType == "WeaponThrown")
		{
			agent.gun.CheckAttack(specialAbility);
			return;
		}
		if (agent.isPlayer > 0 && agent.mainGUI != null && agent.mainGUI.showingTarget)
		{
			return;
		}
		if (attackAnimPlaying)
		{
			if (canAttackAgain)
			{
				didAttackAgain = true;
				didAttackAgainSpecial = specialAbility;
			}
			return;
		}
		if (agent.weaponCooldown > 0f || throwAnimPlaying)
		{
			return;
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			attackObject = null;
		}
		Attack(specialAbility);
	}

	/// <summary>
	/// An AI (or a cinematic) swings at target.
	/// </summary>
	public void Attack(PlayfieldObject target)
	{
		attackObject = target;
		if (attackAnimPlaying)
		{
			return;
		}
		Attack(false);
	}

	/// <summary>
	/// Starts a swing with the equipped weapon (or the special ability's), toward the aim.
	/// </summary>
	public void Attack(bool specialAbility)
	{
		if (agent == null || agent.dead || !enabled)
		{
			return;
		}
		didAttackAgain = false;
		didAttackAgainSpecial = false;
		invItem = FindWeapon(specialAbility);
		if (invItem == null || invItem.itemType == "WeaponProjectile" || invItem.itemType == "WeaponThrown")
		{
			return;
		}
		attackAnimPlaying = true;
		canAttackAgain = false;
		canDamage = false;
		depletedDuringThisAttack = false;
		fakeHitAgent = false;
		successfullyBackstabbed = false;
		swingNum++;
		Vector3 aimPos = agent.gun.FindAimPosition();
		if (attackObject != null && !(agent.isPlayer > 0 && agent.localPlayer))
		{
			aimPos = attackObject.tr.position;
		}
		float angle = agent.gun.AngleTo(aimPos);
		meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, angle);
		meleeContainer2Tr.localRotation = Quaternion.identity;
		if (agent.isPlayer == 0 || !agent.localPlayer)
		{
			agent.tr.rotation = Quaternion.Euler(0f, 0f, angle);
		}
		agent.gun.HideGun();
		ShowMelee();
		// A backstab: swinging unseen at someone who isn't facing this way.
		PlayfieldObject victim = attackObject;
		if (victim is Agent && agent.invisible)
		{
			Agent victimAgent = (Agent)victim;
			successfullyBackstabbed = !victimAgent.movement.HasLOSObjectBehind(agent);
		}
		if (specialLunge)
		{
			canMove = false;
			agent.movement.KnockForward(meleeContainerTr.rotation, 250f, true);
		}
		else if (attackObject != null && (agent.isPlayer == 0 || agent.outOfControl))
		{
			// An AI swings from a distance (Combat: up to 2.4 at a player) and is carried to its
			// target by a push forward, shorter than a lunge's.
			agent.movement.KnockForward(meleeContainerTr.rotation, 150f, true);
		}
		float swingTime = FindSwingTime(invItem);
		agent.weaponCooldown = swingTime;
		gc.audioHandler.Play(agent, invItem.invItemName == "Fist" ? "Punch" : "MeleeAttack");
		if (gc.multiplayerMode && (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0)))
		{
			agent.objectMult.MultAttackMelee(attackObject, specialAbility);
		}
		StartCoroutine(Swing(swingNum, swingTime));
	}

	/// <summary>
	/// Seconds a swing takes: fists are quick, heavy weapons slow; FastMelee shortens it.
	/// </summary>
	public float FindSwingTime(InvItem weapon)
	{
		float swingTime = 0.35f;
		if (weapon.invItemName == "Fist")
		{
			swingTime = 0.25f;
		}
		else if (weapon.invItemName == "Sledgehammer" || weapon.invItemName == "Axe" || weapon.invItemName == "Chainsaw")
		{
			swingTime = 0.45f;
		}
		if (agent.statusEffects.hasTrait("FastMelee"))
		{
			swingTime *= 0.75f;
		}
		return swingTime;
	}

	/// <summary>
	/// The swing's timeline: a short wind-up, the damage window with the hitbox on while the weapon
	/// sweeps across the aim, then recovery and the end of the swing.
	/// </summary>
	IEnumerator Swing(int mySwing, float swingTime)
	{
		float windUp = swingTime * 0.15f;
		float damageTime = specialLunge ? swingTime * 0.8f : swingTime * 0.45f;
		yield return new WaitForSeconds(windUp);
		if (mySwing != swingNum || !attackAnimPlaying)
		{
			yield break;
		}
		if (meleeContainer != null)
		{
			meleeContainer.SetCanDamage();
		}
		else
		{
			canDamage = true;
		}
		if (boxCollider2D != null)
		{
			boxCollider2D.enabled = true;
		}
		float t = 0f;
		while (t < damageTime)
		{
			t += Time.deltaTime;
			meleeContainer2Tr.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(50f, -50f, Mathf.Clamp01(t / damageTime)));
			yield return null;
			if (mySwing != swingNum || !attackAnimPlaying)
			{
				yield break;
			}
		}
		meleeContainer2Tr.localRotation = Quaternion.identity;
		if (meleeContainer != null)
		{
			meleeContainer.SetCantDamage();
		}
		else
		{
			canDamage = false;
			canMove = true;
			specialLunge = false;
		}
		if (boxCollider2D != null)
		{
			boxCollider2D.enabled = false;
		}
		// Halfway through the recovery a press is kept for the next swing.
		float recovery = Mathf.Max(0f, swingTime - windUp - damageTime);
		yield return new WaitForSeconds(recovery * 0.5f);
		if (mySwing != swingNum || !attackAnimPlaying)
		{
			yield break;
		}
		if (meleeContainer != null)
		{
			meleeContainer.SetCanAttackAgain();
		}
		else
		{
			canAttackAgain = true;
		}
		yield return new WaitForSeconds(recovery * 0.5f);
		if (mySwing != swingNum || !attackAnimPlaying)
		{
			yield break;
		}
		if (meleeContainer != null)
		{
			meleeContainer.stopMeleeAnim();
		}
		else if (meleeHitbox != null)
		{
			meleeHitbox.SetDisabled();
		}
	}

	void ShowMelee()
	{
		if (meleeSprite != null && invItem != null && invItem.invItemName != "Fist" && !string.IsNullOrEmpty(invItem.spriteName))
		{
			meleeSprite.SetSprite(meleeSprite.GetSpriteIdByName(invItem.spriteName));
		}
		if (meshRendererMelee != null)
		{
			meshRendererMelee.enabled = invItem == null || invItem.invItemName != "Fist";
		}
		if (arm1SpriteRenderer != null)
		{
			arm1SpriteRenderer.enabled = true;
		}
		if (arm2SpriteRenderer != null)
		{
			arm2SpriteRenderer.enabled = true;
		}
		if (agent.agentHitboxScript != null)
		{
			SetArms(false);
		}
	}

	void SetArms(bool on)
	{
		if (agent.agentHitboxScript.arm1 != null && agent.agentHitboxScript.arm1.GetComponent<Renderer>() != null)
		{
			agent.agentHitboxScript.arm1.GetComponent<Renderer>().enabled = on;
		}
		if (agent.agentHitboxScript.arm2 != null && agent.agentHitboxScript.arm2.GetComponent<Renderer>() != null)
		{
			agent.agentHitboxScript.arm2.GetComponent<Renderer>().enabled = on;
		}
	}

	/// <summary>
	/// Puts the swinging arms and weapon away.
	/// </summary>
	public void HideMelee()
	{
		if (meshRendererMelee != null)
		{
			meshRendererMelee.enabled = false;
		}
		if (meleeSpriteRenderer != null)
		{
			meleeSpriteRenderer.enabled = false;
		}
		if (arm1SpriteRenderer != null)
		{
			arm1SpriteRenderer.enabled = false;
		}
		if (arm2SpriteRenderer != null)
		{
			arm2SpriteRenderer.enabled = false;
		}
		if (meleeContainer2Tr != null)
		{
			meleeContainer2Tr.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// The arm motion of a throw, toward the aim (InvDatabase spawns and launches the item).
	/// </summary>
	public void Throw()
	{
		if (agent == null || attackAnimPlaying)
		{
			return;
		}
		Vector3 aimPos = agent.gun.FindAimPosition();
		if (attackObject != null && !(agent.isPlayer > 0 && agent.localPlayer))
		{
			aimPos = attackObject.tr.position;
		}
		meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, agent.gun.AngleTo(aimPos));
		StartCoroutine(ThrowAnim());
	}

	/// <summary>
	/// A throw of thisItem; with others in the game it is also sent to them (ObjectMult.ThrowItem):
	/// the server's own throws and a client's throws, not the ones the network told about.
	/// </summary>
	public void Throw(bool destroyAllItem, InvItem thisItem)
	{
		Throw();
		if (gc.multiplayerMode && thisItem != null && (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0)))
		{
			agent.objectMult.ThrowItem(attackObject, destroyAllItem && thisItem.invItemCount <= 0, thisItem);
		}
	}

	IEnumerator ThrowAnim()
	{
		throwAnimPlaying = true;
		agent.gun.HideGun();
		if (arm1SpriteRenderer != null)
		{
			arm1SpriteRenderer.enabled = true;
		}
		if (arm2SpriteRenderer != null)
		{
			arm2SpriteRenderer.enabled = true;
		}
		if (agent.agentHitboxScript != null)
		{
			SetArms(false);
		}
		yield return new WaitForSeconds(0.2f);
		throwAnimPlaying = false;
		if (!attackAnimPlaying)
		{
			HideMelee();
			if (agent.agentHitboxScript != null && !agent.dead && (agent.inventory.equippedWeapon == null || agent.inventory.equippedWeapon.itemType != "WeaponProjectile"))
			{
				SetArms(true);
			}
		}
	}

	void OnDisable()
	{
		// A disabled swing (death, knock-out) ends at once.
		if (attackAnimPlaying && meleeHitbox != null && agent != null && agent.inventory != null)
		{
			meleeHitbox.SetDisabled();
		}
		if (boxCollider2D != null)
		{
			boxCollider2D.enabled = false;
		}
		canDamage = false;
		canMove = true;
		throwAnimPlaying = false;
	}
}
