/*
 * Checks whether an attack order aimed at an agent or an object is allowed, and for a combine it
 * passes the order to the interactor's followers. TargetObject reads the target mode from
 * thisAgent's commander and screens the candidate by tag, relationship and object state. It then
 * walks gc.agentList to find the followers who should act. Agent targets are attacked only by
 * followers whose battle chance beats their flee chance, while object targets are attacked with no
 * such assessment.
 */
using UnityEngine;
using UnityEngine.Events;
using Pathfinding;

public class PlayfieldObjectInteractions
{
	#region Constructor

	public PlayfieldObjectInteractions ()
	{
	}

	#endregion
	#region Methods

	/// <summary>
	/// Returns true when otherObject is a valid attack target, whether or not any order went out.
	/// Returns false when there is no target, the target is disallowed, or the mode is not Attack
	/// or AllAttack.
	/// </summary>
	public bool TargetObject (PlayfieldObject playfieldObject, Agent interactingAgent, PlayfieldObject otherObject, string combineType)
	{
		Agent thisAgent = (Agent)playfieldObject;

		if (thisAgent.commander.target.targetType == "Attack" || thisAgent.commander.target.targetType == "AllAttack") {
			if (otherObject != null) {
				if (otherObject.CompareTag ("Agent")) {
					Agent otherAgent = (Agent)otherObject;

					// Targeting self or an invisible agent passes neither return below, so it ends
					// in the final return false.
					if (thisAgent != otherAgent && !otherAgent.invisible) {
						// This is thisAgent's relationship record toward otherAgent, and every
						// follower's battle and flee assessment below receives this same record.
						Relationship rel = thisAgent.relationships.RelDic [otherAgent.UID];
						if (thisAgent.relationships.GetRel (otherAgent) != "Aligned" && thisAgent.relationships.GetRel (otherAgent) != "LightAligned" && otherAgent.prisoner == 0 && !otherAgent.dead && thisAgent != otherAgent) {

							// Any other combineType only checks the target and returns the result
							// without giving orders.
							if (combineType == "Combine") {
								for (int i = 0; i < thisAgent.gc.agentList.Count; i++) {
									Agent listAgent = thisAgent.gc.agentList [i];

									// && binds tighter than ||, so a follower qualifies through
									// its employer or through its commander, each paired with its
									// own CanCommandAttack check.
									if (listAgent.employer != null && listAgent.employer == thisAgent.agentInteractions.interactor && (listAgent.CanCommandAttack (listAgent, listAgent.employer)) || listAgent.commander != null && listAgent.commander == thisAgent.agentInteractions.interactor && (listAgent.CanCommandAttack (listAgent, listAgent.commander))) {
										// Without allAttack, only thisAgent itself is ordered, and
										// only if it is one of the interactor's followers.
										if (thisAgent.agentInteractions.allAttack || listAgent == thisAgent) {
											int sizeANum = listAgent.relationships.GetTeamSize (false);
											int sizeBNum = otherAgent.relationships.GetTeamSize (false);

											// The follower's side is counted minus one and clamped
											// to 1..100, so a team size of 4 becomes 3 and a team
											// size of 1 stays 1.
											float battleChance = listAgent.relationships.AssessBattle (otherAgent, Mathf.Clamp (sizeANum - 1, 1, 100), sizeBNum, 2, 1f, rel);
											float fleeChance = listAgent.relationships.AssessFlee (otherAgent, Mathf.Clamp (sizeANum - 1, 1, 100), sizeBNum, 1f, 1f, rel);

											// A tie between the two chances counts as a refusal.
											if (battleChance > fleeChance) {
												listAgent.agentInteractions.Attack (listAgent, thisAgent.agentInteractions.interactor, otherAgent);
												thisAgent.agentInteractions.interactor.mainGUI.invInterface.HideTarget ();
											} else {
												listAgent.SayDialogue ("WontAttack");
											}
										}
									}
								}
							}

							return true;
						} else {
							return false;
						}
					}
				} else if (otherObject.CompareTag ("ObjectReal")) {
					ObjectReal objectReal = (ObjectReal)otherObject;

					// An object passes if it is unowned (ownerID 0), owned by someone else, or
					// from a different starting chunk than thisAgent.
					if (thisAgent.ownerID != objectReal.owner || thisAgent.startingChunk != objectReal.startingChunk || thisAgent.ownerID == 0) {
						if (objectReal.prisonObject == 0 && !objectReal.destroyed && !objectReal.destroying && objectReal.fire == null && !objectReal.notRealObject && !objectReal.OnFloor && objectReal.mouseable && !objectReal.cantBeDestroyed && !objectReal.cantMakeFollowersAttack) {
							if (combineType == "Combine") {
								// Attack takes objectReal.objectAgent as its target, so one is
								// spawned first when absent.
								if (objectReal.objectAgent == null) {
									objectReal.SpawnObjectAgent ();
								}

								for (int i = 0; i < thisAgent.gc.agentList.Count; i++) {
									Agent listAgent = thisAgent.gc.agentList [i];

									if (listAgent.employer != null && listAgent.employer == thisAgent.agentInteractions.interactor && (listAgent.CanCommandAttack (listAgent, listAgent.employer)) || listAgent.commander != null && listAgent.commander == thisAgent.agentInteractions.interactor && (listAgent.CanCommandAttack (listAgent, listAgent.commander))) {
										if (thisAgent.agentInteractions.allAttack || listAgent == thisAgent) {
											listAgent.agentInteractions.Attack (listAgent, thisAgent.agentInteractions.interactor, objectReal.objectAgent);
											thisAgent.agentInteractions.interactor.mainGUI.invInterface.HideTarget ();
										}
									}
								}
							}

							return true;
						}
					}

					return false;
				}
			}
		}

		return false;
	}
	#endregion
}
