/*
 * Acts as the level's lift. On the server it registers itself as gc.elevatorUp when its starting
 * chunk has shape 11, and as gc.elevatorDown otherwise. Interacting on level 0 opens character
 * selection. On other levels, the shape 11 elevator hands the agent to the exit point's TryToExit,
 * and any other elevator only speaks a refusal line. The interaction ends in every case.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Elevator : ObjectReal
{
	public Elevator()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.colliderSize = "Wide";
		this.damageAccumulates = false;
		// It can't be destroyed, but DamagedObject compares each single hit against this threshold
		// of 30, and a hit at or above it makes the elevator non-functional.
		this.NetworkdamageThreshold = 30;
		this.cantBeDestroyed = true;
		this.fireProof = true;
		this.customShadow = true;
	}

	protected override void Start()
	{
		base.Start();
		if (this.gc.serverPlayer)
		{
			if (this.startingChunkReal.shape == 11)
			{
				this.gc.elevatorUp = this;
			}
			else
			{
				this.gc.elevatorDown = this;
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (this.gc.sessionDataBig.curLevel == 0)
		{
			this.gc.mainGUI.ShowCharacterSelect();
		}
		else if (this.startingChunkReal.shape == 11)
		{
			this.gc.exitPoint.TryToExit(this.interactingAgent);
		}
		else
		{
			this.interactingAgent.SayDialogue("ElevatorWontGoDown");
		}
		this.StopInteraction();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.buttons.Add("Floor 2");
		this.buttons.Add("Floor 3");
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		// Every button, including the two floor labels added above, just ends the interaction.
		switch (buttonText)
		{
		case "Read Email":
			Debug.Log("Reading email");
			this.StopInteraction();
			break;
		default:
			this.StopInteraction();
			break;
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.Networkfunctional = false;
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
