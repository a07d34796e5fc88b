/// <summary>
/// Configures a breakable crate that can be picked up but not interacted with, is treated as a
/// money-tier-1 chest, is shifted toward walls and can be destroyed for quests. Start also launches
/// RemoveUseObjectIfNoQuest as a coroutine, and any hit of 15 damage or more destroys it.
/// </summary>
public class Crate : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		this.shiftTowardWalls = true;
		this.chestMoneyTier = 1;
		this.chestReal = true;
		this.NetworkdamageThreshold = 15;
		this.destroyableForQuest = true;
		this.Networkinteractable = false;
		this.pickUppable = true;
		this.customShadow = true;
	}

	protected override void Start()
	{
		base.Start();
		base.StartCoroutine(this.RemoveUseObjectIfNoQuest());
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(global::UnityEngine.Networking.NetworkWriter writer, bool forceAll)
	{
		bool result = default(bool);
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(global::UnityEngine.Networking.NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
