using UnityEngine;

public class WholeBody : MonoBehaviour {
	
	//References
		public GameController gc; //Set by spawner
	public Agent agent; //Set by spawner

	public Item damagerItem;

	// Use this for initialization
	void Awake () {

	}

	public void FallOnGround() {
		//Damage the agent came from later...
		if (damagerItem == null) {
			agent.Damage(agent);
			
			gc.audioHandler.Play(agent, "ChargeLand");
		} else {
			agent.Damage(damagerItem);
			
			gc.audioHandler.Play(agent, "SlipLand");
		}
	}
	
	public void GetUpFromGround() {
		agent.Networktripped = false;
		
		//So speed can be regained
		agent.justGotUp = true;
		
		//No dashing etc... no spray because player is dead (don't need to do for player d/c since game resets)
		if (agent.isPlayer > 0) {
			// isPlayer is 1-based, so it is shifted to index the player array.
			gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] = 0;
		}
	}
}
