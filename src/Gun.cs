using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The agent's ranged attack. Sits on the "Gun" object of the agent sprite
/// (GunContainer/GunContainer2/Gun, with the children GunArm1, GunArm2 and GunSprite). CheckAttack is
/// the attack press (player input, Combat, special abilities): guns fire through Shoot, thrown
/// weapons go through InvDatabase.ThrowWeapon, melee weapons are handed to Melee. Each shot spends one
/// unit of the weapon's count (its ammo) and sets agent.weaponCooldown by the weapon's rate; the
/// bullets come from SpawnerMain.SpawnBullet and fly toward the aim: the mouse (keyboard players), the
/// target (gamepad players), the attack object or position (remote shooters) or the opponent (AI).
/// While a gun is equipped its sprite and arms show and follow the aim.
/// </summary>
public class Gun : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public Transform tr;
	public Transform gunContainerTr;
	public tk2dSprite arm1Sprite;
	public tk2dSprite arm2Sprite;
	public tk2dSprite gunSprite;
	public Renderer arm1SpriteRenderer;
	public Renderer arm2SpriteRenderer;
	public Renderer gunSpriteRenderer;
	public Renderer meshRenderer;
	public Material arm1Off;
	public Material arm2Off;
	public Material gunOff;
	public GameObject thrownItemTarget;
	public List<int> bulletNetIDList = new List<int>();
	public bool showingGun;
	public float aimAngle;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		agent = GetComponentInParent<Agent>();
		Transform container = tr.parent;
		while (container != null && container.name != "GunContainer")
		{
			container = container.parent;
		}
		gunContainerTr = container != null ? container : tr;
		arm1Sprite = FindSprite("GunArm1");
		arm2Sprite = FindSprite("GunArm2");
		gunSprite = FindSprite("GunSprite");
		arm1SpriteRenderer = RendererOf(arm1Sprite);
		arm2SpriteRenderer = RendererOf(arm2Sprite);
		gunSpriteRenderer = RendererOf(gunSprite);
		meshRenderer = GetComponent<Renderer>();
		if (meshRenderer == null)
		{
			meshRenderer = gunSpriteRenderer;
		}
		if (meshRenderer == null)
		{
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
		}
		arm1Off = arm1SpriteRenderer != null ? arm1SpriteRenderer.sharedMaterial : null;
		arm2Off = arm2SpriteRenderer != null ? arm2SpriteRenderer.sharedMaterial : null;
		gunOff = gunSpriteRenderer != null ? gunSpriteRenderer.sharedMaterial : null;
		Transform throwTarget = tr.Find("ThrownItemTarget");
		if (throwTarget != null)
		{
			thrownItemTarget = throwTarget.gameObject;
		}
	}

	void Start()
	{
		if (agent == null)
		{
			agent = GetComponentInParent<Agent>();
		}
		HideGun();
	}

	tk2dSprite FindSprite(string childName)
	{
		Transform child = tr.Find(childName);
		return child != null ? child.GetComponent<tk2dSprite>() : null;
	}

	static Renderer RendererOf(Component component)
	{
		return component != null ? component.GetComponent<Renderer>() : null;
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
			return null;
		}
		return weapon;
	}

	/// <summary>
	/// The attack press for the equipped weapon (or the special ability's item).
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
		if (weapon.itemType != "WeaponProjectile" && weapon.itemType != "WeaponThrown")
		{
			agent.melee.CheckAttack(specialAbility);
			return;
		}
		// A player picking a target with the cursor uses the press for that.
		if (agent.isPlayer > 0 && agent.mainGUI != null && agent.mainGUI.showingTarget)
		{
			return;
		}
		if (agent.weaponCooldown > 0f || agent.melee.attackAnimPlaying)
		{
			return;
		}
		if (weapon.itemType == "WeaponProjectile" && agent.statusEffects.hasTrait("CantUseGuns"))
		{
			agent.SayDialogue("CantUseGuns");
			return;
		}
		if (weapon.itemType == "WeaponThrown")
		{
			if (weapon.invItemCount <= 0)
			{
				return;
			}
			agent.weaponCooldown = 0.4f;
			FaceAim();
			agent.inventory.ThrowWeapon(false, specialAbility, 0f, string.Empty);
			gc.audioHandler.Play(agent, "Throw");
			return;
		}
		if (weapon.invItemCount <= 0)
		{
			agent.weaponCooldown = 0.3f;
			gc.audioHandler.Play(agent, "AmmoOut");
			if (agent.isPlayer > 0)
			{
				gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", weapon.invItemRealName);
			}
			else
			{
				agent.inventory.ChooseWeapon();
			}
			return;
		}
		Shoot(specialAbility);
	}

	/// <summary>
	/// Fires shortly after being asked, so a follower's shots don't come the frame it sees its
	/// target. Repeated asks are held back by the weapon cooldown.
	/// </summary>
	public IEnumerator CheckAttackDelay()
	{
		yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		CheckAttack(false);
	}

	public void Shoot(bool specialAbility)
	{
		Shoot(specialAbility, -1, bulletNetIDList.Count == 0);
	}

	/// <summary>
	/// A shot told by the network (a remote shooter's): bulletNetID names the bullet on both sides.
	/// </summary>
	public void Shoot(bool specialAbility, int bulletNetID)
	{
		Shoot(specialAbility, bulletNetID, false);
	}

	void Shoot(bool specialAbility, int bulletNetID, bool tellOthers)
	{
		InvItem weapon = FindWeapon(specialAbility);
		if (weapon == null || agent.dead)
		{
			return;
		}
		string bulletType = FindBulletType(weapon);
		int bulletCount = bulletType == "Shotgun" ? 3 : 1;
		List<Bullet> bullets = new List<Bullet>();
		for (int i = 0; i < bulletCount; i++)
		{
			Vector3 aimPos;
			if (i < agent.melee.attackPositionList.Count)
			{
				aimPos = agent.melee.attackPositionList[i];
			}
			else
			{
				aimPos = FindAimPosition();
			}
			float angle = AngleTo(aimPos);
			if (bulletCount > 1 && agent.melee.attackPositionList.Count == 0)
			{
				angle += (i - 1) * 10f;
			}
			if (i == 0)
			{
				SetAim(angle);
			}
			int netID = bulletNetID;
			if (i < bulletNetIDList.Count)
			{
				netID = bulletNetIDList[i];
			}
			Bullet bullet = gc.spawnerMain.SpawnBullet(agent.tr.position, bulletType, agent, netID);
			bullet.agent = agent;
			bullet.gun = weapon;
			bullet.cameFromWeapon = weapon.invItemName;
			bullet.tr.rotation = Quaternion.Euler(0f, 0f, angle - 90f);
			bullet.movement.MoveForwardTransform(0.32f);
			if (weapon.invItemName == "WaterPistol" && weapon.contents != null && weapon.contents.Count > 0)
			{
				bullet.statusEffect = weapon.contents[0];
			}
			else if (!string.IsNullOrEmpty(weapon.statusEffect) && weapon.statusEffect != "-")
			{
				bullet.statusEffect = weapon.statusEffect;
			}
			if (bullet.particles == null && (bulletType == "Fire" || bulletType == "LeafBlower" || bulletType == "GhostBlaster"))
			{
				GameObject particles = gc.spawnerMain.SpawnParticleEffect(bulletType + "Bullet", bullet.tr.position, angle - 90f);
				if (particles != null)
				{
					if (particles.GetComponent<ParticleSystem>() == null)
					{
						particles.AddComponent<ParticleSystem>();
					}
					particles.transform.SetParent(bullet.tr);
					bullet.particles = particles;
				}
			}
			bullets.Add(bullet);
		}
		SpendAmmo(weapon);
		agent.weaponCooldown = FindWeaponCooldown(weapon);
		gc.audioHandler.Play(agent, weapon.invItemName + "Fire");
		Noise noise = gc.spawnerMain.SpawnNoise(agent.tr.position, weapon.nonLethal ? 0f : 2f, agent, "Normal", agent);
		if (noise != null)
		{
			noise.bulletMadeNoise = !weapon.nonLethal;
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			gc.ScreenShake(0.1f, weapon.nonLethal ? 20f : 60f, Vector2.zero, agent);
		}
		if (tellOthers && gc.multiplayerMode && (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0)))
		{
			if (bullets.Count == 3)
			{
				agent.objectMult.MultAttackProjectileMore(agent.melee.attackObject, bullets, specialAbility);
			}
			else
			{
				agent.objectMult.MultAttackProjectile(agent.melee.attackObject, bullets[0], specialAbility);
			}
		}
	}

	void SpendAmmo(InvItem weapon)
	{
		if (weapon.invItemName.EndsWith("Inf"))
		{
			return;
		}
		if (weapon.invItemCount <= 1)
		{
			gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", weapon.invItemRealName);
			gc.audioHandler.Play(agent, "AmmoOut");
			agent.inventory.SubtractFromItemCount(weapon, 1);
			agent.inventory.ChooseWeapon();
		}
		else
		{
			agent.inventory.SubtractFromItemCount(weapon, 1);
		}
	}

	/// <summary>
	/// The kind of bullet a weapon fires (the types Bullet.SetupBullet knows).
	/// </summary>
	public static string FindBulletType(InvItem weapon)
	{
		switch (weapon.invItemName)
		{
		case "Shotgun":
			return "Shotgun";
		case "Flamethrower":
			return "Fire";
		case "RocketLauncher":
		case "RocketLauncherInf":
			return "Rocket";
		case "TranquilizerGun":
			return "Tranquilizer";
		case "ShrinkRay":
			return "Shrink";
		case "FreezeRay":
			return "FreezeRay";
		case "WaterPistol":
			return "WaterPistol";
		case "LeafBlower":
			return "LeafBlower";
		case "GhostBlaster":
			return "GhostBlaster";
		default:
			return "Normal";
		}
	}

	/// <summary>
	/// Seconds between shots: sprays and beams fire every frame or two, rapid-fire guns ten times a
	/// second, slow guns wait longer. FastShooting-style traits aside, that is the weapon's rate.
	/// </summary>
	public float FindWeaponCooldown(InvItem weapon)
	{
		float cooldown;
		switch (weapon.invItemName)
		{
		case "Flamethrower":
		case "GhostBlaster":
			cooldown = 0.05f;
			break;
		case "Shotgun":
			cooldown = 0.6f;
			break;
		case "SniperRifle":
		case "RocketLauncher":
		case "RocketLauncherInf":
			cooldown = 1f;
			break;
		case "TranquilizerGun":
		case "FreezeRay":
		case "ShrinkRay":
			cooldown = 0.5f;
			break;
		default:
			cooldown = weapon.rapidFire ? 0.1f : 0.3f;
			break;
		}
		if (agent.statusEffects.hasTrait("IncreasedRateOfFire"))
		{
			cooldown *= 0.75f;
		}
		return cooldown;
	}

	/// <summary>
	/// Where this agent is aiming now: a local player at the mouse (keyboard) or its target
	/// (gamepad); an AI on the server at its opponent; a remote attacker at the attack object or
	/// position it sent. Otherwise straight ahead.
	/// </summary>
	public Vector3 FindAimPosition()
	{
		Vector3 myPos = agent.tr.position;
		Melee melee = agent.melee;
		if (agent.isPlayer > 0 && agent.localPlayer && !agent.outOfControl)
		{
			if (agent.controllerType == "Keyboard" && agent.agentCamera != null && agent.agentCamera.actualCamera != null)
			{
				return agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
			}
			if (agent.target != null && agent.target.AttackTowardTarget())
			{
				return agent.target.tr.position;
			}
			return myPos + Quaternion.Euler(0f, 0f, FindWeaponAngleGamepad()) * Vector3.right;
		}
		if (agent.isPlayer == 0 && gc.serverPlayer && agent.opponent != null)
		{
			return agent.opponent.tr.position;
		}
		if (melee != null && melee.attackObject != null)
		{
			return melee.attackObject.tr.position;
		}
		if (melee != null && melee.attackPosition != Vector3.zero)
		{
			return melee.attackPosition;
		}
		return myPos + agent.tr.right;
	}

	public float AngleTo(Vector3 pos)
	{
		Vector2 dir = pos - agent.tr.position;
		if (dir.sqrMagnitude < 0.0001f)
		{
			return agent.tr.eulerAngles.z;
		}
		return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The angle (0 = east) a gamepad player's weapon points when there is no target to aim at: the
	/// way the gun points, or the agent faces.
	/// </summary>
	public float FindWeaponAngleGamepad()
	{
		if (showingGun && gunContainerTr != null && gunContainerTr != tr)
		{
			return gunContainerTr.eulerAngles.z;
		}
		return agent.tr.eulerAngles.z;
	}

	void FaceAim()
	{
		SetAim(AngleTo(FindAimPosition()));
	}

	void SetAim(float angle)
	{
		aimAngle = angle;
		if (gunContainerTr != null && gunContainerTr != tr)
		{
			gunContainerTr.rotation = Quaternion.Euler(0f, 0f, angle);
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			agent.tr.rotation = Quaternion.Euler(0f, 0f, angle);
		}
	}

	void Update()
	{
		if (agent == null || agent.inventory == null)
		{
			return;
		}
		InvItem weapon = agent.inventory.equippedWeapon;
		bool show = weapon != null && weapon.itemType == "WeaponProjectile" && !agent.dead && !agent.ghost && !agent.disappeared && !agent.melee.attackAnimPlaying;
		if (show && !showingGun)
		{
			ShowGun(weapon);
		}
		else if (!show && showingGun)
		{
			HideGun();
			if (!agent.dead && agent.agentHitboxScript != null && !agent.melee.attackAnimPlaying)
			{
				SetRendererEnabled(agent.agentHitboxScript.arm1, true);
				SetRendererEnabled(agent.agentHitboxScript.arm2, true);
			}
		}
		if (showingGun && agent.isPlayer > 0 && agent.localPlayer)
		{
			FaceAim();
		}
		else if (showingGun && agent.opponent != null && agent.isPlayer == 0)
		{
			SetAim(AngleTo(agent.opponent.tr.position));
		}
	}

	void ShowGun(InvItem weapon)
	{
		showingGun = true;
		if (gunSprite != null && !string.IsNullOrEmpty(weapon.spriteName))
		{
			gunSprite.SetSprite(gunSprite.GetSpriteIdByName(weapon.spriteName));
		}
		SetRendererEnabled(meshRenderer, true);
		SetRendererEnabled(gunSpriteRenderer, true);
		SetRendererEnabled(arm1SpriteRenderer, true);
		SetRendererEnabled(arm2SpriteRenderer, true);
		if (agent.agentHitboxScript != null)
		{
			SetRendererEnabled(agent.agentHitboxScript.arm1, false);
			SetRendererEnabled(agent.agentHitboxScript.arm2, false);
		}
	}

	/// <summary>
	/// Puts the gun and its arms away (the agent's own arms are its sprite's business).
	/// </summary>
	public void HideGun()
	{
		showingGun = false;
		SetRendererEnabled(meshRenderer, false);
		SetRendererEnabled(gunSpriteRenderer, false);
		SetRendererEnabled(arm1SpriteRenderer, false);
		SetRendererEnabled(arm2SpriteRenderer, false);
		if (thrownItemTarget != null)
		{
			thrownItemTarget.SetActive(false);
		}
	}

	static void SetRendererEnabled(Component component, bool on)
	{
		if (component == null)
		{
			return;
		}
		Renderer renderer = component as Renderer;
		if (renderer == null)
		{
			renderer = component.GetComponent<Renderer>();
		}
		if (renderer != null)
		{
			renderer.enabled = on;
		}
	}
}
