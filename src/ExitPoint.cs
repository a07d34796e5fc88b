/*
 * Moves a player off the current floor. Awake registers it as gc.exitPoint and disables its box
 * collider; Elevator.Interact calls TryToExit on it, and collisions with agents call the same
 * method. TryToExit refuses until the floor's quests are complete, unless debug mode is on. On
 * level 6 it marks the game ended and kills the player agent. Otherwise it hides and freezes the
 * player at this point and sends its followers along or lets them go. It then shows the stats
 * screen once every player is done, or hands the camera to the other player through SwitchCamera.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class ExitPoint : ObjectReal
{
	public ExitPoint()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.Networkinteractable = false;
		this.mouseable = false;
		this.gc.exitPoint = this;
		base.GetComponent<BoxCollider2D>().enabled = false;
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent"))
		{
			this.TryToExit((Agent)collidingObject);
		}
	}

	public void TryToExit(Agent myAgent)
	{
		// Only living agents with isPlayer above zero can exit; all others are ignored.
		if (myAgent.isPlayer > 0 && !myAgent.dead)
		{
			if (!this.gc.quests.floorComplete && !this.gc.debugMode)
			{
				myAgent.SayDialogue("ElevatorWontGoUp");
			}
			else if (this.gc.sessionDataBig.curLevel == 6)
			{
				this.gc.menuGUI.endedGame = true;
				this.gc.menuGUI.demoOver = true;
				this.gc.playerAgent.Suicide();
			}
			else
			{
				if (myAgent.possessing)
				{
					// Possession is ended before leaving, passing the player's Depossessor item.
					myAgent.statusEffects.Depossess(myAgent.inventory.FindItem("Depossessor"), false);
				}
				myAgent.mainGUI.HideEverything();
				myAgent.statusEffects.RechargeSpecialAbilityImmediate();
				myAgent.statusEffects.RemoveAllStatusEffectsNotBetweenLevels();
				this.gc.spawnerMain.SpawnParticleEffect("Spawn", myAgent.tr.position, 0f);
				this.gc.audioHandler.Play(myAgent, "Spawn");
				// The player is moved onto the exit point, keeping its own z, and its collider is
				// disabled while it waits.
				myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, myAgent.tr.position.z);
				myAgent.GetComponent<CircleCollider2D>().enabled = false;
				myAgent.statusEffects.Disappear();
				myAgent.fakeDead = true;
				myAgent.stopTime = true;
				// Followers whose employer is this player go along if they can cross levels. The
				// rest say CantCome and are let go.
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					if (agent != myAgent && agent.employer == myAgent)
					{
						if (agent.canGoBetweenLevels)
						{
							agent.wantsToExit = true;
						}
						else
						{
							agent.SayDialogue("CantCome");
							agent.agentInteractions.LetGo(agent, agent.employer);
						}
					}
				}
				// In single player the level ends at once for this player. In coop or multiplayer
				// it ends only if the partner is already dead, a ghost or finished, and is not
				// teleporting or falling in a hole.
				if (!this.gc.coopMode && !this.gc.multiplayerMode)
				{
					myAgent.finishedLevel = true;
					myAgent.finishedLevelImmediate = true;
					this.gc.finishedLevelPlayer = myAgent;
					base.StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
				}
				else if (myAgent.isPlayer == 1)
				{
					if (this.gc.playerAgent2.dead || this.gc.playerAgent2.ghost || this.gc.playerAgent2.finishedLevel)
					{
						if (!this.gc.playerAgent2.teleporting && !this.gc.playerAgent2.fellInHole)
						{
							myAgent.finishedLevel = true;
							myAgent.finishedLevelImmediate = true;
							this.gc.finishedLevelPlayer = myAgent;
							// A ghost partner is also hidden and frozen, and both stats screens
							// start together.
							if (this.gc.playerAgent2.ghost)
							{
								this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.gc.playerAgent2.tr.position, 0f);
								this.gc.audioHandler.Play(this.gc.playerAgent2, "Spawn");
								myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, myAgent.tr.position.z);
								this.gc.playerAgent2.GetComponent<CircleCollider2D>().enabled = false;
								this.gc.playerAgent2.statusEffects.Disappear();
								this.gc.playerAgent2.stopTime = true;
							}
							base.StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
							base.StartCoroutine(this.gc.playerAgent2.mainGUI.ShowStatsScreenDelayed());
						}
						else
						{
							// If the partner is mid-teleport or falling, the camera passes to the
							// partner instead.
							base.StartCoroutine(this.SwitchCamera(myAgent));
						}
					}
					else
					{
						base.StartCoroutine(this.SwitchCamera(myAgent));
					}
				}
				else if (myAgent.isPlayer == 2)
				{
					if (this.gc.playerAgent.dead || this.gc.playerAgent.ghost || this.gc.playerAgent.finishedLevel)
					{
						if (!this.gc.playerAgent.teleporting && !this.gc.playerAgent.fellInHole)
						{
							myAgent.finishedLevel = true;
							myAgent.finishedLevelImmediate = true;
							this.gc.finishedLevelPlayer = myAgent;
							if (this.gc.playerAgent.ghost)
							{
								this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.gc.playerAgent.tr.position, 0f);
								this.gc.audioHandler.Play(this.gc.playerAgent, "Spawn");
								myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, myAgent.tr.position.z);
								this.gc.playerAgent.GetComponent<CircleCollider2D>().enabled = false;
								this.gc.playerAgent.statusEffects.Disappear();
								this.gc.playerAgent.stopTime = true;
							}
							base.StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
							base.StartCoroutine(this.gc.playerAgent.mainGUI.ShowStatsScreenDelayed());
						}
						else
						{
							base.StartCoroutine(this.SwitchCamera(myAgent));
						}
					}
					else
					{
						base.StartCoroutine(this.SwitchCamera(myAgent));
					}
				}
			}
		}
	}

	private IEnumerator SwitchCamera(Agent myAgent)
	{
		// finishedLevelImmediate is set at once. finishedLevel and finishedLevelPlayer are set
		// only after one second, when the camera moves to the other player.
		myAgent.finishedLevelImmediate = true;
		yield return new WaitForSeconds(1f);
		myAgent.finishedLevel = true;
		this.gc.finishedLevelPlayer = myAgent;
		if (myAgent.isPlayer == 1)
		{
			this.gc.cameraScript.playerAgent = this.gc.playerAgent2;
		}
		else if (myAgent.isPlayer == 2)
		{
			this.gc.cameraScript.playerAgent = this.gc.playerAgent;
		}
		yield break;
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
