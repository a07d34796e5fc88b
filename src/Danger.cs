using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DangerRel
{
    public Danger myDanger;
    public bool seen;
}

public class Danger : MonoBehaviour 
{
	public GameController gc;
	public Transform tr;
    public GameObject go;
	public ObjectReal objectReal;
	public Agent agent;
	public Item item;
	public float timer = -1;
	
	public PlayfieldObject playfieldObject;
	public string dangerType;
	public string dangerSize;
	public bool noFlee;
	public bool avoidInCombat;
    public int dangerHate;
    public int prison;
	public int startingChunk;

	//These shouldn't be hugely important to save, we can assume they'll get remade within time or regathered
	public List<GameObject> objectList = new List<GameObject> (); //This holds a list of all of the objects associated with ME
	public List<Agent> dangerTargets = new List<Agent>();
	public List<Collider2D> colliderList = new List<Collider2D>(); //This holds a list of all of the colliders the danger is near

	void OnEnable()
	{
		// Registers with the game controller every time the object is enabled, including when it
		// comes back from the pool. DestroyMe removes it again.
		gc.dangerList.Add(this);

        //Reset all variables so there's no pooled oddities
        dangerType = string.Empty;
        noFlee = false;
        avoidInCombat = true;
        dangerHate = 0;
        prison = 0;
		startingChunk = 0;
        timer = -1;
        objectList.Clear();
        playfieldObject = null;
        objectReal = null;
        agent = null;
        item = null;
		dangerTargets.Clear();
        colliderList.Clear();
	}

	/// <summary>
	/// Passes true so the object is not recycled again while it is already being disabled.
	/// </summary>
	void OnDisable()
	{        
        DestroyMe(true);
	}

	// Use this for initialization
	void Awake ()
	{
		gc = GameController.gameController;
		tr = GetComponent<Transform>();
        go = gameObject;
	}
	
	//Empty Start
	void Start() {}

	void OnTriggerEnter2D (Collider2D other)
	{
		EnterRange(other);
	}

	public void EnterRange(Collider2D myCollider)
	{
		//Note any game objects that are entering the range of a danger we're associated with
		if (myCollider.CompareTag ("AgentSprite")) {
			// On a multiplayer client this returns early, so only the server or a single-player
			// game keeps danger lists.
			if ( gc.multiplayerMode && !gc.serverPlayer ) return;
			Agent agent = myCollider.transform.parent.GetComponent<Agent>();
			// The Contains check stops one agent being added twice when it re-enters range. The
			// DangerRel is added only inside this check too.
			if (!agent.dangers.Contains(this)) {
				agent.dangers.Add (this);
                colliderList.Add(myCollider);
                DangerRel d = new DangerRel();
                d.myDanger = this;
                agent.dangerRels.Add(d);

				if ( dangerType == "Major" || dangerType == "Hole" ) {
					if ( !agent.dangersAvoid.Contains( this ) ) {
						agent.dangersAvoid.Add( this );
					}
				}

				if ( dangerType == "Major" || dangerType == "Hole" ) {
					if (!objectList.Contains (myCollider.gameObject)) {
						objectList.Add (myCollider.gameObject);
					}
				}

                if (dangerType == "FireSpewer")
                {
					agent.tempRun = true;
				}
			}
		} else if (myCollider.CompareTag ("ObjectReal")) {
			if ( gc.multiplayerMode && !gc.serverPlayer ) return;
			// Objects are tracked only when this danger has a playfieldObject with a Rigidbody,
			// and only while that body moves at 10 units per second or less.
			if ( playfieldObject.rb != null && !objectList.Contains( myCollider.gameObject) ) {
				if ( playfieldObject.rb.velocity.magnitude <= 10 ) {
					objectList.Add( myCollider.gameObject);
                    colliderList.Add(myCollider);
					// Ownership is checked only for Major dangers that belong to an agent.
					if ( this.agent != null && dangerType == "Major" ) {
						gc.OwnCheck( this.agent, myCollider.gameObject, "Normal", 0 );
					}
				}
			}
		}
	}

	//Empty OnTriggerStay
	void OnTriggerStay2D (Collider2D other) {}

	void OnTriggerExit2D (Collider2D other)
	{
		//Note any game objects that leave the range of a danger we're associated with
		if (other.CompareTag ("AgentSprite")) {
			// This has no multiplayer guard, unlike EnterRange. On clients the removals simply
			// find nothing to remove.
			Agent agent = other.transform.parent.GetComponent<Agent>();
			if (agent.dangers.Contains(this))
				agent.dangers.Remove (this);
			if (agent.dangersAvoid.Contains(this))
				agent.dangersAvoid.Remove (this);
            colliderList.Remove(other);
            for (int i = agent.dangerRels.Count - 1; i >= 0; i--)
            {
                if (agent.dangerRels[i].myDanger == this)
                    agent.dangerRels.RemoveAt(i);
            }
            // Clears both tempRun, which is set on entry, and tempDontMove.
            if (dangerType == "FireSpewer")
            {
				agent.tempDontMove = false;
				agent.tempRun = false;
			}
		} else if (other.CompareTag ("ObjectReal")) {
            colliderList.Remove(other);
		}
	}

	/// <summary>
	/// When noRecycle is true, references are cleaned up but the GameObject is left alone.
	/// </summary>
	public void DestroyMe(bool noRecycle)
	{
		gc.dangerList.Remove(this);
		//Now clean up any refs to ME from ALL agents!
		for ( int i = 0; i < gc.agentList.Count; i++ ) {
			Agent agent = gc.agentList[i];
			if ( agent.dangers.Contains(this) )
				agent.dangers.Remove( this );
			if ( agent.dangersAvoid.Contains(this) )
				agent.dangersAvoid.Remove( this );

            // The break right after Remove is needed, because carrying on with the foreach after
            // changing the list would throw. Only the first matching DangerRel is removed.
            foreach (DangerRel d in agent.dangerRels)
            {
                if (d.myDanger == this)
                {
                    agent.dangerRels.Remove(d);
                    break;
			    }
            }
		}

        // The back-reference is cleared only if it still points at this danger, so a newer danger
        // on the same object is not lost.
        if ((playfieldObject != null) && (playfieldObject.danger == this))
        {
            playfieldObject.danger = null;
        }

        if (!noRecycle)
        {
            go.Recycle();
        }
	}

	// Update is called once per frame
	void Update ()
	{
		//Check if we have a timer left
		if ( timer > 0 ) {
			timer -= Time.deltaTime;
			if ( timer <= 0 ) {
				// Recycles the object, which disables it, so OnDisable calls DestroyMe(true) a
				// second time; that pass finds nothing left to remove.
				DestroyMe(false);
			}
		}
	}
}
