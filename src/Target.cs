using UnityEngine;

// The invisible target for enemies to chase or interact with
public class Target : MonoBehaviour {
	public Transform tr;
	public Movement movement;
	public float curTargetDistance;
	public float curTargetDistanceItem;
	public float targetOffset;
	public float magnitude;
	public PlayfieldObject playfieldObject;
	public string targetType; // for agent target stuff, a priority or negative

	void Awake () {
		tr = transform;
		movement = GetComponent <Movement> ();
	}

	void Start () {

	}

	public bool AttackTowardTarget () {
		// Attacking toward the target holds only when magnitude is positive.
		if (magnitude > 0) {
			return true;
		}
		return false;
	}
}
