/*
 * Runs a wall-mounted dart shooter. Each Operate call spawns one "Dart" bullet at the trap, turns
 * it to the trap's facing and plays a firing sound. Trap fires once per trigger. FireAtIntervals,
 * when run as a coroutine, waits for level load and then fires once a second while the trap stays
 * functional.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DartTrap : ObjectReal {
	
	public DartTrap () {
	}

	protected override void Awake () {
		base.Awake ();
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		noInterest = true;
		attachedToWall = true;
		noWreckage = true;
		fireProof = true;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		OnFloor = true;
		noLight = true;
		fireProof = true;
		Networkinteractable = false;
		NetworkdamageThreshold = 15;
		NetworkcantMakeFollowersAttack = true;
	}

	protected override void Start () {
		base.Start ();
	}
	
	public override void Trap (Agent myAgent){
		base.Trap(myAgent);
		Operate(myAgent);
	}


	IEnumerator FireAtIntervals () {
		while (!gc.loadComplete) {
			yield return null;
		}
		while (functional) {
			Operate (null);
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// A destroyed trap does not fire. The rotation is 0 for north, 180 for south, 270 for east and
	/// 90 for west, and any other direction keeps the spawn rotation. The bullet is then moved 0.16
	/// backward along its own facing.
	/// </summary>
	public void Operate(Agent myAgent){
		if (!destroyed) {
			Bullet newBullet = gc.spawnerMain.SpawnBullet(tr.position, "Dart", this);
			switch (direction) {
			case "N":
				newBullet.tr.eulerAngles = new Vector3(0, 0, 0);
				break;
			case "S":
				newBullet.tr.eulerAngles = new Vector3(0, 0, 180);
				break;
			case "E":
				newBullet.tr.eulerAngles = new Vector3(0, 0, 270);
				break;
			case "W":
				newBullet.tr.eulerAngles = new Vector3(0, 0, 90);
				break;
			default:
				break;
			}
			newBullet.movement.MoveForwardTransform(-0.16f);
			gc.audioHandler.Play(this, "TranquilizerFire");
		}
	}
	
	void UNetVersion () {}
	
	public override bool OnSerialize (UnityEngine.Networking.NetworkWriter writer, bool forceAll) {
		bool wroteSomething = false;
		wroteSomething |= base.OnSerialize(writer, forceAll);
		return wroteSomething;
	}
	public override void OnDeserialize (UnityEngine.Networking.NetworkReader reader, bool initialState) {
		base.OnDeserialize(reader, initialState);
	}
}
