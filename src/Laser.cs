/*
 * A laser beam segment that lies on the floor, sized to match its emitter's direction, and reports
 * agents, thrown items and melee swings that cross it to that emitter. Awake makes the segment a
 * passive object and sets up its line light. Start then shapes the colliders. Trigger entries go
 * through TripLaser, which filters what crossed and, in multiplayer, which machine reports it,
 * before calling the emitter's TripLaser.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Laser : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		// Bullets pass through the segment, and it can't be clicked, lit, wrecked or burned; the
		// light uses lineLight on a LightSprite expected among the children.
		this.OnFloor = true;
		this.Networkinteractable = false;
		this.bulletsCanPass = true;
		this.mouseable = false;
		this.noInterest = true;
		this.noLight = true;
		this.noWreckage = true;
		this.damageAccumulates = false;
		this.fireProof = true;
		this.laserLightSprite = base.GetComponentInChildren<Light2D.LightSprite>();
		this.laserLightSprite.Sprite = this.lineLight;
		this.noDestroySound = true;
		this.collidersDontDisappear = true;
	}

	protected override void Start()
	{
		base.Start();
		this.spr.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.normalObjectShaderMaterial;
		this.defaultShader = this.gc.normalShader;
		// N and S beams run vertically: the hitbox is rotated 90 degrees so its 1 by 0.16 box
		// stands upright, and the collider is given the upright size 0.16 by 1 directly. E and W
		// keep both boxes horizontal.
		if (this.laserEmitter.direction == "N" || this.laserEmitter.direction == "S")
		{
			this.objectHitbox.transform.eulerAngles = new Vector3(this.objectHitbox.transform.eulerAngles.x, this.objectHitbox.transform.eulerAngles.y, this.objectHitbox.transform.eulerAngles.z + 90f);
			this.objectCollider.size = new Vector2(0.16f, 1f);
			this.objectCollider.offset = new Vector2(0f, 0f);
			this.objectHitbox.size = new Vector2(1f, 0.16f);
			this.objectHitbox.offset = new Vector2(0f, 0f);
		}
		else
		{
			this.objectCollider.size = new Vector2(1f, 0.16f);
			this.objectCollider.offset = new Vector2(0f, 0f);
			this.objectHitbox.size = new Vector2(1f, 0.16f);
			this.objectHitbox.offset = new Vector2(0f, 0f);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		this.TripLaser(other);
	}

	public void TripLaser(Collider2D other)
	{
		if (other.CompareTag("Agent"))
		{
			Agent component = other.GetComponent<Agent>();
			// In multiplayer, the server reports non-player agents and its own local player, while
			// each client reports only its local player.
			if (this.gc.multiplayerMode)
			{
				if (this.gc.serverPlayer && component.isPlayer != 0 && !component.localPlayer)
				{
					return;
				}
				if (!this.gc.serverPlayer && !component.localPlayer)
				{
					return;
				}
			}
			// Ghosts, object agents, holograms and agents with IgnoreLasers pass without tripping
			// the laser.
			if (!component.ghost && !component.objectAgent && !component.hologram && !component.statusEffects.hasTrait("IgnoreLasers"))
			{
				this.laserEmitter.TripLaser(component);
			}
		}
		else if (other.CompareTag("Item"))
		{
			// Items are only checked on the server or in single-player, and trip the laser on
			// behalf of the item's owner.
			if (this.gc.multiplayerMode && !this.gc.serverPlayer)
			{
				return;
			}
			this.laserEmitter.TripLaser(other.GetComponent<Item>().owner);
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.ThrowItemAtTarget();
			}
		}
		else if (other.CompareTag("MeleeHitbox"))
		{
			Agent agent = other.GetComponent<MeleeHitbox>().myMelee.agent;
			if (this.gc.multiplayerMode)
			{
				if (this.gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					return;
				}
				if (!this.gc.serverPlayer && !agent.localPlayer)
				{
					return;
				}
			}
			// A melee swing only trips the laser when its agent has line of sight to this segment.
			if (!agent.ghost && !agent.statusEffects.hasTrait("IgnoreLasers") && agent.movement.HasLOSObjectNormal(this))
			{
				this.laserEmitter.TripLaser(other.transform.parent.GetComponentInParent<Melee>().agent);
			}
		}
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// The segment adds no data of its own, so the result is whatever the base object reports.
		bool flag = false;
		bool result = base.OnSerialize(writer, forceAll);
		return flag || result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}

	public LaserEmitter laserEmitter;

	public LaserEmitter laserEmitter2;

	public Light2D.LightSprite laserLightSprite;

	public Sprite lineLight;
}
