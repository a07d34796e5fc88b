/*
 * Turns a held special-ability button into a charge or a lunge once it has been held long enough,
 * and cleans up when the button is released. It also counts down the equipped ability's recharge
 * once per second, runs per-frame timers and the escape from a bite, and applies and expires one
 * status effect per second in MakeStatusEffectGoAway. The recharge loop and the status-effect
 * ticks are coroutines on this component. startedRechargeSpecialAbility keeps the recharge loop to
 * a single instance. Player-indexed arrays are read at isPlayer - 1, so those paths need isPlayer
 * to be 1 or more.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class StatusEffects : MonoBehaviour {

	// POWERS

	public void HeldSpecialAbility () {
		// Ghost agents skip every ability. Each branch compares this player's held time, at slot
		// isPlayer - 1, against that ability's threshold.
		if (!agent.ghost) {
				
			if (agent.specialAbility == "Charge") {
				// Past 0.7 the charge launches. Resetting the held time to 0 keeps the next call
				// from launching again while the button is still down. Clearing
				// chargingSpecialCharge ends the wind-up on the melee side.
				if (gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] > 0.7f) {
                    gc.audioHandler.Play(agent, "ChargeLaunch");
					agent.wallDestroyDetector.EnableIfPossible ();
					agent.movement.StartChargingForward ();
					agent.melee.chargingSpecialCharge = false;
					gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] = 0;
				} else {
					if (agent.controllerType == "Keyboard") { // just for viewing it on the movement
						// Below the threshold, a keyboard player keeps turning toward the mouse,
						// so the aim shows before launch.
						agent.movement.RotateToMouseOffset (agent.agentCamera.actualCamera);
					}
				}
			}

			if (agent.specialAbility == "Lunge") {
				// The lunge is fired through the melee attack check with specialLunge set. The
				// prepare sound is swapped for the swing sound at that moment.
				if (gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] > 0.7f) {
					agent.melee.specialLunge = true;
					agent.melee.chargingSpecialLunge = false;
					agent.melee.CheckAttack (false);
					gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] = 0;
                    gc.audioHandler.Stop(agent, "LungePrepare");
                    gc.audioHandler.Play(agent, "LungeSwing");
				}
			}

			if (agent.specialAbility == "WerewolfLunge") {
				// Same steps as the plain lunge, but with a shorter 0.3 threshold, so it fires
				// sooner.
				if (gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] > 0.3f) {
					agent.melee.specialLunge = true;
					agent.melee.chargingSpecialLunge = false;
					agent.melee.CheckAttack (false);
					gc.playerControl.pressedSpecialAbilityTime[agent.isPlayer - 1] = 0;
                    gc.audioHandler.Stop(agent, "LungePrepare");
                    gc.audioHandler.Play(agent, "LungeSwing");
				}
			}
		}
	}

	public void ReleasedSpecialAbility () {
		// On release the wind-up flag is always cleared. Sound and facing cleanup run only if the
		// ability did not already fire.
		if (!agent.ghost) {
			if (agent.specialAbility == "Charge") {
				agent.melee.chargingSpecialCharge = false;
				// If the charge never launched, the prepare sound stops. A keyboard player's body
				// is then turned to the melee facing, which had been following the mouse.
				if (!agent.chargingForward) {
                    gc.audioHandler.Stop(agent, "ChargePrepare");
					if (agent.controllerType == "Keyboard") { // just for viewing it on the movement
						agent.tr.eulerAngles = agent.melee.tr.eulerAngles;
					}
				}
			}
			if (agent.specialAbility == "Lunge") {
				agent.melee.chargingSpecialLunge = false;
				// A lunge that did not fire has its prepare sound faded out rather than stopped.
				if (!agent.melee.specialLunge) {
                    gc.audioHandler.Fade(agent, "LungePrepare");
					if (agent.controllerType == "Keyboard") { // just for viewing it on the movement
						agent.tr.eulerAngles = agent.melee.tr.eulerAngles;
					}
				}
			}
			if (agent.specialAbility == "WerewolfLunge") {
				agent.melee.chargingSpecialLunge = false;
				if (!agent.melee.specialLunge) {
                    gc.audioHandler.Fade(agent, "LungePrepare");
					if (agent.controllerType == "Keyboard") { // just for viewing it on the movement
						agent.tr.eulerAngles = agent.melee.tr.eulerAngles;
					}
				}
			}
		}
	}

	public void RechargeSpecialAbilityImmediate () {
		// invItemCount works as the remaining recharge count, lowered by one per second in
		// RechargeSpecialAbility2, so setting it to 0 makes the ability ready at once. This path
		// gives no "Recharged" text or sound, because that loop only gives them when it makes the
		// last decrement itself.
		if (rechargesSpecialAbility) {
			if (agent.inventory.equippedSpecialAbility != null) {
				agent.inventory.equippedSpecialAbility.invItemCount = 0;
			}
		}
	}

	public void RechargeSpecialAbility (string abilityName) {
		// The coroutine sets startedRechargeSpecialAbility and nothing here clears it, so repeated
		// calls do not start a second loop.
		if (!startedRechargeSpecialAbility) {
			StartCoroutine (RechargeSpecialAbility2 (abilityName));
		}
	}

	IEnumerator RechargeSpecialAbility2 (string abilityName) {
		// doStop is not changed inside the loop, so polling continues until the coroutine is
		// stopped.
		bool doStop = false;
		startedRechargeSpecialAbility = true;
		// Setting this enables RechargeSpecialAbilityImmediate.
		rechargesSpecialAbility = true;
		do {
			bool waited = false;
			if (agent.inventory.equippedSpecialAbility != null) {
				// For these four item names, a positive count drops by one per second. Example: a
				// count of 3 reaches 0 after about three seconds, and then the "Recharged" text
				// and sound play.
				if (agent.inventory.equippedSpecialAbility.invItemName == "ChloroformHankie") {
					if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
						waited = true;
						yield return new WaitForSeconds (1f);
						// The count is checked again after the wait because it may have been set
						// to 0 meanwhile, for example by RechargeSpecialAbilityImmediate; without
						// this check it would drop to -1.
						if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
							agent.inventory.equippedSpecialAbility.invItemCount--;
							if (agent.inventory.equippedSpecialAbility.invItemCount == 0) {
								CreateBuffText ("Recharged");
                                gc.audioHandler.Play(agent, "Recharge");
							}
						}
					}
				} else if (agent.inventory.equippedSpecialAbility.invItemName == "InvisibleLimitedItem") {
					if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
						waited = true;
						yield return new WaitForSeconds (1f);
						if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
							agent.inventory.equippedSpecialAbility.invItemCount--;
							if (agent.inventory.equippedSpecialAbility.invItemCount == 0) {
								CreateBuffText ("Recharged");
                                gc.audioHandler.Play(agent, "Recharge");
							}
						}
					}
				} else if (agent.inventory.equippedSpecialAbility.invItemName == "StealingGlove") {
					if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
						waited = true;
						yield return new WaitForSeconds (1f);
						if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
							agent.inventory.equippedSpecialAbility.invItemCount--;
							if (agent.inventory.equippedSpecialAbility.invItemCount == 0) {
								CreateBuffText ("Recharged");
                                gc.audioHandler.Play(agent, "Recharge");
							}
						}
					}
				} else if (agent.inventory.equippedSpecialAbility.invItemName == "WerewolfTransform") {
					if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
						waited = true;
						yield return new WaitForSeconds (1f);
						if (agent.inventory.equippedSpecialAbility.invItemCount > 0) {
							agent.inventory.equippedSpecialAbility.invItemCount--;
							if (agent.inventory.equippedSpecialAbility.invItemCount == 0) {
								CreateBuffText ("Recharged");
                                gc.audioHandler.Play(agent, "Recharge");
								// Only the werewolf transform also makes its buff-display slot
								// usable again once it has recharged.
								agent.inventory.buffDisplay.specialAbilitySlot.MakeUsable ();
							}
						}
					}
				} else {
					// Any other equipped item is polled every 0.1 seconds. waited stays false
					// here, so an extra frame yield follows.
					yield return new WaitForSeconds (0.1f);
				}
			}
			// When nothing was waited on (no ability, a count already at 0, or another item), one
			// frame is yielded so the loop cannot run again within the same frame.
			if (!waited) {
				yield return null;
			}
		} while (!doStop);
	}


	// Update is called once per frame
	void Update () {
		//  Timer for attacks
		agent.killedByAgentIndirect = null;
		// attackCooldown counts down by frame time while it is positive and may end slightly below
		// 0.
		if (agent.attackCooldown > 0) {
			agent.attackCooldown -= Time.deltaTime;
		}
		// deadTime grows only while it is below 8; the last frame can push it a little past 8.
		if (agent.dead && agent.deadTime < 8) {
			agent.deadTime += Time.deltaTime;
		}

		// A local player being bitten breaks free by pressing any of these buttons. Both ends of
		// the link are cleared, so the biter also lets go.
		if (agent.bitingAgent && agent.localPlayer) {
			Rewired.Player rewiredPlayer = gc.playerControl.rewiredPlayer[agent.isPlayer - 1];
			if (rewiredPlayer.GetButtonDown (gc.playerControl.attackStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.interactStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.cancelStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.inventoryStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.questsStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.statsStr[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown (gc.playerControl.selectLeftStr[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown (gc.playerControl.selectRightStr[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown (gc.playerControl.selectUpStr[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown (gc.playerControl.selectDownStr[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.item1Str[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.item2Str[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.item3Str[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.item4Str[agent.isPlayer - 1])
			    || rewiredPlayer.GetButtonDown (gc.playerControl.item5Str[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown (gc.playerControl.useHealthStr[agent.isPlayer - 1])
				|| rewiredPlayer.GetButtonDown ("TeleportToObjective")) {
				agent.bitingAgent.gettingBitByAgent = null;
				agent.bitingAgent = null;
			}
		}

		if (agent.isPlayer > 0) {
			// Only player agents track the time since they were last damaged.
			timeSinceLastDamaged += Time.deltaTime;
		}
	}

	IEnumerator Dead () {
		// After 0.3 seconds, a dead player is flagged through Networkdead and the level restart is
		// requested; other agents do nothing here.
		yield return new WaitForSeconds (0.3f);
		if (agent.isPlayer > 0) {
			agent.Networkdead = true;
			gc.loadLevel.RestartGame (1);

		}
	}



	IEnumerator MakeStatusEffectGoAway (StatusEffect myStatusEffect) {
		// myWaitTime is the number of seconds between ticks. updateStatusEffect is true only on
		// the first pass. removedStatusEffect is handed to RemoveStatusEffect at the end.
		float myWaitTime = 1;
		bool updateStatusEffect = true;
		bool removedStatusEffect = true;
		bool sendMessage = true;
		// In multiplayer, the server skips remote players and a client skips every agent that is
		// not local. So the server ticks non-players and its own player, while a client ticks only
		// its local agents.
		if (gc.multiplayerMode) {
			if ((gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
			    || (!gc.serverPlayer && !agent.localPlayer)) {
				sendMessage = false;
			}
		}
		if (sendMessage) {
			// && binds tighter than ||, so the loop also continues while the agent is in a hole or
			// teleporting, whatever time remains, and the body skips those passes, which freezes
			// the timer. Otherwise the loop runs while time remains, the effect is still listed
			// and the agent has not disappeared.
			while (myStatusEffect.curTime > 0 && StatusEffectList.Contains (myStatusEffect) && (!agent.disappeared || agent.fellInHole || agent.teleporting) || (agent.fellInHole || agent.teleporting)) {
				// Ticks also wait until the level has finished loading.
				if (!agent.fellInHole && !agent.teleporting && gc.loadComplete) {
					if (!myStatusEffect.infiniteTime) {
						// Each tick removes 1 from curTime, whatever the wait between ticks;
						// infinite effects keep their time.
						myStatusEffect.prevTime = myStatusEffect.curTime;
						myStatusEffect.curTime -= 1;
					}

					if (myStatusEffect.statusEffectName == "OnFire") {
						// The causing agent is recorded as last hitter and killer before the
						// damage, so a death on this tick is credited to it.
						agent.lastHitByAgent = myStatusEffect.causingAgent;
						agent.justHitByAgent2 = myStatusEffect.causingAgent;
						agent.deathMethod = "Fire";
						if (myStatusEffect.causingAgent != null) {
							agent.deathKiller = myStatusEffect.causingAgent.agentName;
						}
						ChangeHealth (-5);
					}

					if (myStatusEffect.statusEffectName == "Poisoned") {
						agent.lastHitByAgent = myStatusEffect.causingAgent;
						agent.justHitByAgent2 = myStatusEffect.causingAgent;
						agent.deathMethod = "Poison";
						if (myStatusEffect.causingAgent != null) {
							agent.deathKiller = myStatusEffect.causingAgent.agentName;
						}
						ChangeHealth (-2);
					}

					if (myStatusEffect.statusEffectName == "RegenerateHealth") {
						ChangeHealth (2);
					}

					// tranqTime counts ticks. The countdown 10 - tranqTime shows only for
					// tranqTime 1 to 9, that is 9 down to 1. Starting from 0, the eleventh tick
					// finds 10, shows nothing and raises it to 11, which triggers the knockout
					// below in the same tick.
					if (myStatusEffect.statusEffectName == "Tranquilized") {
						if (agent.tranqTime != 0 && agent.tranqTime != 10) {
							gc.spawnerMain.SpawnStatusText (agent, "Buff", "" + (10 - agent.tranqTime));
						}
						agent.tranqTime++;
					}

					if (myStatusEffect.statusEffectName == "Withdrawal") {
						// Withdrawal ticks every 2 seconds and costs 1 health per tick, but not on
						// the first pass and not while health is 5 or less.
						myWaitTime = 2;						
						if (agent.health > 5 && !updateStatusEffect) {
							agent.deathMethod = "Withdrawal";
							ChangeHealth (-1);
						}
					}

					if (myStatusEffect.statusEffectName == "FeelingGood") {
						// FeelingGood is removed at the end with removedStatusEffect set to false.
						removedStatusEffect = false;
					}

					// This runs on every tick of any effect, so the knockout happens as soon as
					// tranqTime reaches 11. Invincible blocks it and leaves tranqTime at 11, so it
					// fires on a later tick once Invincible is gone. A knockout deals -200 health
					// and resets tranqTime. Unless the agent is Aligned or Submissive toward the
					// tranquilizer, it now hates that agent.
					if (agent.tranqTime == 11 && !agent.statusEffects.hasStatusEffect ("Invincible")) {
						agent.NetworkknockedOut = true;
						gc.tileInfo.DirtyWalls ();
						agent.lastHitByAgent = agent.tranqer;
						agent.justHitByAgent2 = agent.tranqer;
						agent.healthBeforeKnockout = agent.health;
						agent.deathMethod = "Tranquilized";
						if (agent.tranqer != null) {
							agent.deathKiller = agent.tranqer.agentName;
						}
						ChangeHealth (-200);
						agent.tranqTime = 0;

						string myRelationship = agent.relationships.GetRel (agent.tranqer);
						if (myRelationship != "Aligned" && myRelationship != "Submissive") {
							agent.relationships.SetRel (agent.tranqer, "Hateful");
							agent.relationships.SetRelHate (agent.tranqer, 5);
						}
					}
				}
				// Local players with a timed effect get their displayed text refreshed on every
				// pass, frozen passes included.
				if (agent.isPlayer > 0 && agent.localPlayer && !myStatusEffect.infiniteTime) {
					myStatusEffectDisplay.RefreshStatusEffectText ();
				}
				updateStatusEffect = false;
				// updateStatusEffect is cleared before the wait, so later passes count as repeats.
				yield return new WaitForSeconds (myWaitTime);
			}
			if (!myStatusEffect.infiniteTime) {
				// A finite effect is removed when the loop ends, unless the agent disappeared
				// without falling or teleporting.
				if (!agent.disappeared || agent.fellInHole || agent.teleporting) {
					// not if the agent turned off
					RemoveStatusEffect (myStatusEffect.statusEffectName, removedStatusEffect);
				}
			}
		}
	}
}
