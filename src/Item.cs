using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// An item lying in the world (or flying after a throw). Its invItem says what it is; interacting
/// with it picks it up. A thrown item sits on layer 19 until it slows down, and hurts what it hits.
/// </summary>
public class Item : PlayfieldObject
{
	public int itemID;
	public InvItem invItem;
	public Agent owner;
	public Agent thrower;
	public Agent throwerReal;
	public int startingOwner;
	public int prisonObject;
	public bool important;
	public bool beingThrown;
	public bool canHitOwner = true;
	public bool cantPickUp;
	public bool thrownAsWeapon;
	public PlayfieldObject source;
	public PlayfieldObject itemObject;
	public Explosion containerExplosion;
	public string wallType;

	// components
	public Movement movement;
	public Collider2D myCollider2D;
	public ItemHitbox itemHitbox;
	public tk2dSprite itemImageReal;

	int restingLayer;

	[SyncVar] public string itemName;
	[SyncVar] public bool justSpilled;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Item";
		itemID = gc.itemCount++;
		gc.itemDic[itemID] = this;
		gc.itemList.Add(this);
		movement = GetComponent<Movement>();
		myCollider2D = GetComponent<CircleCollider2D>();
		if (myCollider2D == null)
		{
			myCollider2D = GetComponent<Collider2D>();
		}
		itemHitbox = GetComponentInChildren<ItemHitbox>();
		itemImageReal = spr;
		restingLayer = go.layer == 19 ? 0 : go.layer;
		StartCoroutine(SetupAfterSpawn());
	}

	/// <summary>
	/// Runs a frame after spawning, once the spawner has handed over the invItem (subclasses such
	/// as Key have their own Start, so this is not done there).
	/// </summary>
	IEnumerator SetupAfterSpawn()
	{
		yield return null;
		if (gc.multiplayerMode && GetComponent<NetworkIdentity>() != null)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
		}
		if (invItem == null && !string.IsNullOrEmpty(itemName))
		{
			invItem = new InvItem();
			invItem.invItemName = itemName;
			invItem.invItemCount = 1;
			invItem.SetupDetails(false);
		}
		if (invItem != null)
		{
			if (string.IsNullOrEmpty(itemName) && gc.serverPlayer)
			{
				NetworkitemName = invItem.invItemName;
			}
			if (string.IsNullOrEmpty(objectName))
			{
				NetworkobjectName = invItem.invItemName;
			}
			if (itemImageReal != null && invItem.invItemName != "Wreckage" && !string.IsNullOrEmpty(invItem.spriteName))
			{
				itemImageReal.SetSprite(invItem.spriteName);
			}
		}
		if (transform.parent == null && gc.itemsNest != null)
		{
			transform.SetParent(gc.itemsNest.transform);
		}
	}

	/// <summary>
	/// A thrown item lands once it has slowed down: it leaves layer 19 and can hit its owner again.
	/// </summary>
	void FixedUpdate()
	{
		if (beingThrown && rb != null && rb.velocity.magnitude < 0.5f)
		{
			Land();
		}
	}

	void Land()
	{
		// A thrown grenade goes off where it comes down: Grenade a normal blast, GrenadeEMP and
		// GrenadeDizzy their own kinds. A thrown incendiary item sets a fire there.
		if (beingThrown && invItem != null && invItem.invItemName.StartsWith("Grenade") && gc.serverPlayer)
		{
			gc.spawnerMain.SpawnExplosion(this, tr.position, invItem.invItemName == "Grenade" ? "Normal" : invItem.invItemName.Substring(7));
			DestroyMe();
		}
		else if (beingThrown && invItem != null && invItem.incendiaryDamage > 0 && gc.serverPlayer)
		{
			gc.spawnerMain.SpawnFire(this, tr.position);
			DestroyMe();
		}
		beingThrown = false;
		thrownAsWeapon = false;
		canHitOwner = true;
		go.layer = restingLayer;
		if (itemObject == null)
		{
			mouseable = true;
		}
	}

	/// <summary>
	/// A flying item that meets an agent hurts it and knocks it back, then drops.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		HitAgent(other.collider);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		HitAgent(other);
	}

	void HitAgent(Collider2D other)
	{
		if (!beingThrown || go.layer != 19 || invItem == null || (gc.multiplayerMode && !gc.serverPlayer))
		{
			return;
		}
		Agent hitAgent = null;
		if (other.CompareTag("Agent"))
		{
			hitAgent = other.GetComponent<Agent>();
		}
		else if (other.CompareTag("AgentSprite") && other.transform.parent != null)
		{
			hitAgent = other.transform.parent.GetComponent<Agent>();
		}
		if (hitAgent == null || hitAgent.dead || hitAgent.ghost)
		{
			return;
		}
		if (hitAgent == thrower && !canHitOwner)
		{
			return;
		}
		if (rb.velocity.magnitude > 2f && invItem.throwDamage > 0)
		{
			hitAgent.lastHitByAgent = thrower;
			hitAgent.Damage(this);
			hitAgent.movement.KnockBack(go, rb.velocity.magnitude / 4f * 100f, this);
			gc.audioHandler.Play(hitAgent, "ItemHitItem");
			if (thrower != null)
			{
				gc.OwnCheck(thrower, hitAgent.go, "Normal", 1);
			}
		}
		rb.velocity = rb.velocity * 0.2f;
		Land();
	}

	/// <summary>
	/// Sets up a throw of a thrown weapon (a knife, a shuriken...): it keeps flying edge first and
	/// cannot be picked out of the air.
	/// </summary>
	public void ThrowAsWeapon()
	{
		thrownAsWeapon = true;
		beingThrown = true;
		mouseable = false;
		if (rb != null)
		{
			rb.angularVelocity = 0f;
		}
	}

	public void SetCantPickUp(bool cantPickUp)
	{
		this.cantPickUp = cantPickUp;
		Networkinteractable = !cantPickUp;
	}

	/// <summary>
	/// After an agent drops an item on purpose: a trap item (one that reacts when touched) is set
	/// and blames its dropper.
	/// </summary>
	public void ActionsAfterDrop()
	{
		NetworkjustSpilled = false;
		if (invItem != null && invItem.reactOnTouch)
		{
			thrower = owner;
			throwerReal = owner;
			canHitOwner = false;
		}
		gc.audioHandler.Play(this, "DropItem");
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		PickUp(agent);
		StopInteraction();
	}

	/// <summary>
	/// Something touches this item. An agent setting off a trap item is hurt or tripped by it; an
	/// agent touching money picks it up.
	/// </summary>
	public void TouchMe(PlayfieldObject touchingObject)
	{
		if (invItem == null || touchingObject == null)
		{
			return;
		}
		Agent touchingAgent = touchingObject as Agent;
		if (touchingAgent == null || touchingAgent.dead)
		{
			return;
		}
		if (invItem.reactOnTouch)
		{
			if (touchingAgent == thrower && !canHitOwner)
			{
				return;
			}
			if (invItem.touchDamage > 0)
			{
				touchingAgent.lastHitByAgent = thrower;
				touchingAgent.statusEffects.ChangeHealth(-invItem.touchDamage, this);
			}
			if (!string.IsNullOrEmpty(invItem.statusEffect))
			{
				touchingAgent.statusEffects.AddStatusEffect(invItem.statusEffect, true, thrower);
			}
			if (invItem.invItemName == "BananaPeel")
			{
				touchingAgent.Trip();
			}
			gc.audioHandler.Play(touchingAgent, "Trip");
			DestroyMe();
		}
		else if (invItem.invItemName == "Money" && touchingAgent.isPlayer > 0 && !beingThrown)
		{
			PickUp(touchingAgent);
		}
	}

	/// <summary>
	/// The agent takes the item into its inventory (when it has room); taking someone's
	/// property is noticed by its owners.
	/// </summary>
	public bool PickUp(Agent agent)
	{
		if (invItem == null || agent == null || agent.dead || cantPickUp || this == null)
		{
			return false;
		}
		if (itemObject != null || invItem.itemType == "NonItem")
		{
			return false;
		}
		if (!agent.inventory.hasEmptySlotForItem(invItem))
		{
			if (agent.isPlayer > 0)
			{
				agent.inventory.PlayerFullResponse(agent);
			}
			return false;
		}
		invItem.ShowPickingUpText(agent);
		InvItem added = agent.inventory.AddItem(invItem);
		if (startingOwner != 0 && added != null)
		{
			gc.OwnCheck(agent, go, "Normal", 0);
		}
		if (gc.serverPlayer)
		{
			DestroyMe();
		}
		return true;
	}

	/// <summary>
	/// Uses the item where it lies, for the agent interacting with it.
	/// </summary>
	public virtual void UseItem()
	{
		Agent user = interactingAgent != null ? interactingAgent : owner;
		if (invItem == null || user == null)
		{
			return;
		}
		invItem.agent = user;
		invItem.database = user.inventory;
		invItem.UseItem();
		if (invItem.invItemCount <= 0)
		{
			DestroyMe();
		}
	}

	/// <summary>
	/// A flying item stopped by something solid drops; an explosion or fire destroys breakable
	/// wreckage.
	/// </summary>
	public override void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		base.Damage(damagerObject, fromClient);
		if (damagerObject == null)
		{
			if (rb != null)
			{
				rb.velocity = rb.velocity * 0.2f;
			}
			Land();
			return;
		}
		if (invItem != null && invItem.invItemName == "Wreckage" && (damagerObject is Explosion || damagerObject is Fire))
		{
			DestroyMe();
		}
	}

	void UNetVersion()
	{
	}

	public string NetworkitemName
	{
		get { return itemName; }
		set { SetSyncVar(value, ref itemName, 1u << 10); }
	}

	public bool NetworkjustSpilled
	{
		get { return justSpilled; }
		set { SetSyncVar(value, ref justSpilled, 1u << 11); }
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool wroteBase = base.OnSerialize(writer, forceAll);
		if (forceAll)
		{
			writer.Write(itemName);
			writer.Write(justSpilled);
			return true;
		}
		writer.WritePackedUInt32(syncVarDirtyBits);
		bool wrote = false;
		if ((syncVarDirtyBits & (1u << 10)) != 0)
		{
			writer.Write(itemName);
			wrote = true;
		}
		if ((syncVarDirtyBits & (1u << 11)) != 0)
		{
			writer.Write(justSpilled);
			wrote = true;
		}
		return wrote | wroteBase;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		if (initialState)
		{
			itemName = reader.ReadString();
			justSpilled = reader.ReadBoolean();
			return;
		}
		uint dirty = reader.ReadPackedUInt32();
		if ((dirty & (1u << 10)) != 0)
		{
			itemName = reader.ReadString();
		}
		if ((dirty & (1u << 11)) != 0)
		{
			justSpilled = reader.ReadBoolean();
		}
	}
}
