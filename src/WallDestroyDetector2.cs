using UnityEngine;

/// <summary>
/// A smaller detector that sends its triggers to WallDestroyDetector.collided marked
/// isSmallerDetector. That flag is what lets it break walls by speed alone.
/// </summary>
public class WallDestroyDetector2 : MonoBehaviour {

	//This is the layer for the main destroy detector collider which is grossly larger than it needs to be. Thus, we're almost guarenteed collisions registered. Overshooting walls is still a problem, though with ghost enabled it's not game breaking.
	//One side is really large because the collider doesn't move (making for fewer possibilities of detecting springbacks), so we need this second one to fix that (2 scenarios where one catches only 50% of the other).
	//Placed in front with colliders. Only full on wallHackMode
		
	//References
	public GameController gc;
	public Agent agent;
	public Rigidbody2D rb;

	//This is sort of a hack to fix stuff that really couldn't be fixed - two agents overlapping on top of each other is a pain in the ass to handle and it's not worth doing at all since we gain little in the process. However, with this modification if an rigidbody had a varying size in the collider then everyone's happy! Not too inefficient at all (checking triggers in adjacent order won't slow it down)
	//Had to rewrite the code to just be either wall1, or wall2.
	public CircleCollider2D circleCollider;
	public WallDestroyDetector myWallDestroyDetector;
	
	// Use this for initialization
	void Awake () {
		//References
		gc = GameController.gameController;
		agent = transform.parent.GetComponent<Agent>();
		rb = GetComponent<Rigidbody2D>();
		circleCollider = GetComponent<CircleCollider2D>();
		// Throws if the parent has no child named "WallDestroyDetector".
		myWallDestroyDetector = transform.parent.transform.FindChild("WallDestroyDetector").GetComponent<WallDestroyDetector>();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		myWallDestroyDetector.GetComponent<WallDestroyDetector>().collided(other, false, true);
	}

	void OnTriggerStay2D(Collider2D other) {
		//Call again if done colliding..
		//staying is cross-compatible with just entering too
		
		//Call (no child6.1 -> Wall)
		if (agent.agentSpriteTransform.localScale.x != 3 || other.CompareTag("Wall")) {
			myWallDestroyDetector.GetComponent<WallDestroyDetector>().collided(other, false, true);
		}
	}

	void Start () {
	}
	
	void Update () {
	}	
}
