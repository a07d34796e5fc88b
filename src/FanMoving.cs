/*
 * A fan that moves back and forth along one axis, starting southward. While it is active, Update
 * moves it 3 units per second in movementDirection. MyCollision is reached from both object and
 * wall collisions. It reverses that direction on walls or solid objects that are not on the floor,
 * and damages and knocks back agents that are not object agents.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FanMoving : ObjectReal
{
	/// <summary>
	/// Holds N, S, E or W. Any other value stops the fan, because Update then adds no movement and
	/// MyCollision never changes the value.
	/// </summary>
	private string movementDirection;

	public FanMoving()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.shiftTowardWalls = true;
		this.Networkinteractable = false;
		this.hazardType = "NoFlee";
		this.NetworkhazardDamage = 5;
		this.NetworkdamageThreshold = 30;
		this.noInterest = true;
		this.movingObject = true;
		this.movementDirection = "S";
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		this.MyCollision(collidingObject);
	}

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		this.MyCollision(null);
	}

	public void MyCollision(PlayfieldObject collidingObject)
	{
		bool flag = false;
		if (collidingObject == null)
		{
			// A null object stands for a wall, as passed in by ObjectCollideWall.
			flag = true;
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			ObjectReal objectReal = (ObjectReal)collidingObject;
			// Only real objects that are not on the floor turn the fan around.
			if (!objectReal.notRealObject && !objectReal.OnFloor)
			{
				flag = true;
			}
		}
		else if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			if (!agent.objectAgent)
			{
				agent.Damage(this);
				agent.movement.KnockBack(base.gameObject, 50f, this);
			}
		}
		if (flag)
		{
			if (this.movementDirection == "N")
			{
				this.movementDirection = "S";
			}
			else if (this.movementDirection == "S")
			{
				this.movementDirection = "N";
			}
			else if (this.movementDirection == "E")
			{
				this.movementDirection = "W";
			}
			else if (this.movementDirection == "W")
			{
				this.movementDirection = "E";
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	private void Update()
	{
		if (this.activeObject)
		{
			Vector2 a = new Vector2(0f, 0f);
			switch (this.movementDirection)
			{
			case "N":
				a += Vector2.up;
				break;
			case "S":
				a -= Vector2.up;
				break;
			case "E":
				a += Vector2.right;
				break;
			case "W":
				a -= Vector2.right;
				break;
			}
			// Translate moves in local space, so each second the fan moves 3 units along its own
			// axes.
			this.tr.Translate(a * Time.deltaTime * 3f);
			// Z is derived from y for depth: at y = 10, z = -2 + 10 * 100 / 100000 = -1.99.
			this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, -2f + this.tr.position.y * 100f / 100000f);
		}
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool result = false;
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
