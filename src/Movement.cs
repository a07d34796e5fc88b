/*
 * Moves, turns and pushes a game object through its Transform and Rigidbody2D, and answers
 * line-of-sight, shot-line and aim-target questions for the Agent on the same object. Angles are
 * measured about the z axis. A bare atan2 angle points the local right axis at a target, and that
 * is the facing the view-cone checks measure against. Forward movement, throws and most impulses
 * run along local up, which is why the "Offset" variants subtract 90 degrees. The knockback
 * methods briefly rotate the transform to derive a push direction and then restore the starting
 * rotation. FixedUpdate drives dizzy and local-player walking each physics step, and LateUpdate
 * records the position that other objects read in KnockBackItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

// Contains method for moving the Unity Transform and rotating
// for the game objects.
public class Movement : MonoBehaviour 
{
	/// <summary>
	/// Cached in Awake from the static GameController; it supplies the agent and object lists,
	/// player input state and the server flag.
	/// </summary>
	private GameController gc;

	// Target to rotate towards
    private Vector2 target;
	private Vector3 target2;

	/// <summary>
	/// Position at the end of the last frame, written in LateUpdate. Other instances read it in
	/// KnockBackItem to find where a moving item came from.
	/// </summary>
	private Vector2 prevPosition;
	
	// The game object that this object will rotate towards
	private GameObject objectTarget;

	/// <summary>
	/// Cached in Awake. agent stays null on objects without an Agent, so every method that reads
	/// agent fields (view cones, LOS range, charging, player movement) needs one.
	/// </summary>
	private PlayfieldObject playfieldObject;
	private Agent agent;
	private PathfindingAI pathfindingAI;
	private Rigidbody2D rb;
	private Transform tr;
	private CircleCollider2D myCircleCollider;
	/// <summary>
	/// Layer masks for the ray and line casts. myLayerMask feeds the multi-hit raycasts that are
	/// then filtered by tag, while the ItemsCanPass, Efficient, AllObjects and AllObjectsAndDoors
	/// masks feed linecasts and alternate raycasts.
	/// </summary>
	public LayerMask myLayerMask;
	public LayerMask myLayerMaskItemsCanPass;
	public LayerMask myLayerMaskEfficient;
	public LayerMask myLayerMaskShotLine;
	public LayerMask myLayerMaskAimTarget;
	public LayerMask myLayerMaskAllObjects;
	public LayerMask myLayerMaskAllObjectsAndDoors;
	/// <summary>
	/// Scratch field that every raycast loop overwrites with the collider of the hit being
	/// inspected.
	/// </summary>
	private Collider2D myCollider;
	/// <summary>
	/// BouncyPhysics and KnockBackAfter swap these onto the circle collider.
	/// </summary>
	public PhysicsMaterial2D normalPhysics;
    public PhysicsMaterial2D bouncyPhysics;

	/// <summary>
	/// Physics steps left before DizzyMovement picks a new direction. EWDizzyDir and NSDizzyDir are
	/// the x and y components of that direction.
	/// </summary>
	public float dizzyCountdown;
	public float EWDizzyDir;
	public float NSDizzyDir;
	/// <summary>
	/// One result buffer shared by every RaycastNonAlloc call in this component. It holds 100 hits,
	/// and further hits along a ray are not returned. Each query finishes reading it before the
	/// next query overwrites it.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;
	/// <summary>
	/// Tags compared with CompareTag to classify what a raycast hit.
	/// </summary>
	private string tagWall = "Wall";
	private string tagObjectReal = "ObjectReal";
	private string tagAgentSprite = "AgentSprite";
	private string tagDangerDetector = "DangerDetector";
	/// <summary>
	/// Static, so shared by every Movement: it keeps the last five spill angles, and Spill never
	/// reuses one of them, so consecutive spills from any object use distinct angles.
	/// </summary>
	public static List<int> recentlySpilledAngles = new List<int>();
	
	// Use this for initialization
	void Awake () 
	{
		// Caches components once, so the per-step methods avoid repeated GetComponent calls.
		// Components an object lacks are left null.
		gc = GameController.gameController;
		rb = GetComponent<Rigidbody2D>();
		tr = transform;
		myCircleCollider = GetComponent<CircleCollider2D> ();
		hitsAlloc = new RaycastHit2D[100];
		playfieldObject = GetComponent<PlayfieldObject> ();
		agent = GetComponent<Agent>();
	}
	
	void Start() {
	}

	/// <summary>
	/// Turns local right toward objectTarget, then moves along local up at a constant 30 units per
	/// second through MoveForwardAtSpeed.
	/// </summary>
	public void MoveNormal(int speed, tk2dCamera myCamera) {
		RotateToObject(objectTarget);
		MoveForwardAtSpeed(30);
	}
	
	// Sets the position of the Game Object's transform
	public void SetPositionTransform(int x, int y) 
	{
		// Writes the Transform directly, which teleports the object and skips the physics step.
		// The Vector2 conversion sets z to 0.
		Vector2 pos = new Vector2(x, y);
		tr.position = pos;
	}
	public void SetPositionRigidBody(int x, int y) {
		Vector2 pos = new Vector2(x, y);
		// Rigidbody2D.MovePosition moves the body during the next physics step rather than at
		// once.
		rb.MovePosition(pos);
	}

	// Sets position to another game object's transform's position
	public void SetPositionToObject(GameObject otherObject){
		// Copies only x and y, so this object keeps its own z and its draw depth.
		tr.position = new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, transform.position.z);
	}
	
	public void SetPositionToMouse(tk2dCamera myCamera) 
	{
		// The mouse point is converted through the tk2d camera, and then z is forced to -1.
		tr.position = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 newPos = new Vector3(tr.position.x, tr.position.y, -1);
		tr.position = newPos;
	}
	
	public float GetDistance(GameObject object1, GameObject object2) 
	{
		// Vector2.Distance drops z, so only planar distance counts.
		return Vector2.Distance(object1.transform.position, object2.transform.position );
	}
	public float GetDistanceMouse(GameObject object1, tk2dCamera myCamera) 
	{
		return Vector2.Distance(object1.transform.position, myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition));
	}

	public void MoveForwardRBExact(float distance) {
		// Rotating Vector3.up by the current z angle gives the local up axis. At 90 degrees it is
		// (-1, 0), so a distance of 2 moves the body by (-2, 0). The step is not scaled by time.
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
		Vector2 towards = rot.normalized * distance;

		rb.MovePosition(rb.position+towards);
	}
	public void MoveForwardRBExactOffset(float distance) {
		// Same as above but along local right. At 90 degrees that axis is (0, 1).
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
		Vector2 towards = rot.normalized * distance;

		rb.MovePosition(rb.position+towards);
	}

	public void MoveForwardTransform(float distance) {
		// Translate in Space.Self also moves along local up, but it sets the Transform directly
		// instead of going through the rigidbody.
		tr.Translate(Vector2.up * distance, Space.Self);
	}

	
	// Moves the game object forward at a certain speed
	public void MoveForwardAtSpeed(int speed) 
	{
		// The step is scaled by Time.deltaTime. A speed of 30 with a 0.02 s step moves 0.6 units
		// per call.
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
		Vector2 towards = rot.normalized * speed;

		rb.MovePosition(rb.position+towards*Time.deltaTime);
	}
	
	// Rotates to target object
	public void RotateToObject(GameObject otherObject)
	{
		RotateToObject(otherObject.transform);
	}
	
	public void RotateToObject(PlayfieldObject otherObject)
	{
		RotateToObject(otherObject.tr);
	}

	public void RotateToObject(Transform otherObjectTr)
	{
		// atan2 of the difference gives the angle at which local right points at the target. A
		// target at (0, 5) seen from (0, 0) gives 90 degrees. If both positions coincide the
		// vector is zero and the angle becomes 0.
		Vector3 v3Dif = otherObjectTr.position-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(0,0,fAngle);
	}
	public void RotateToObjectOffset(GameObject otherObject)
	{
		Vector3 v3Dif = otherObject.transform.position-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		// Subtracting 90 points local up at the object instead, which is the axis MoveForward,
		// Throw and Spill push along.
		tr.rotation = Quaternion.Euler(0,0,fAngle - 90f);
	}
	public void RotateAwayObjectOffset(GameObject otherObject)
	{
		Vector3 v3Dif = otherObject.transform.position-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		// Subtracting 270, the same as adding 90, points local up straight away from the object.
		tr.rotation = Quaternion.Euler(0,0,fAngle - 270f);
	}
	public void RotateToPosition(Vector3 pos)
	{
		Vector3 v3Dif = pos-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(0,0,fAngle);
	}
	public void RotateToPositionOffset(Vector3 pos)
	{
		Vector3 v3Dif = pos-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(0,0,fAngle - 90f);
	}
	public void RotateToMouse(tk2dCamera myCamera)
	{
		// This version subtracts 90, so local up faces the cursor.
		Vector3 v3Dif = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition)-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(0,0,fAngle - 90f);
	}
	public void RotateToMouseOffset(tk2dCamera myCamera)
	{
		// With no offset, local right faces the cursor, which is the facing the view-cone checks
		// use. StartChargingForward calls this for keyboard players.
		Vector3 v3Dif = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition)-tr.position;
		v3Dif.Normalize();
		float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(0,0,fAngle);
	}

	public void RotateToAngle(float angle) {
		// MoveRotation turns the body during the physics step. RotateToAngleTransform below sets
		// the Transform immediately.
		rb.MoveRotation(angle);
	}
	public void RotateToAngleTransform(float angle) {
		tr.rotation = Quaternion.Euler(0,0,angle);
	}

	/// <summary>
	/// Turns this transform so local up leads a moving Agent target. It solves |d + v t| = s t for
	/// the bullet travel time t, where d is the offset from myAgent to the target, v is the
	/// target's velocity and s is bullet.speed. This expands to a t² + b t + c = 0 below. Targets
	/// not tagged Agent are aimed at directly.
	/// </summary>
	public void AutoAim(Agent myAgent, PlayfieldObject target, Bullet bullet) {
		Vector2 anticipatedPosition;

		if (target.CompareTag("Agent")) {
			// Time needed to reach the target
			float velX = target.rb.velocity.x;
			float velY = target.rb.velocity.y;
			float velS = bullet.speed;

			// Any squared term that comes out NaN is replaced with 0 before it is used.
			float velX2 = velX * velX;
			if (float.IsNaN(velX2)) {
				velX2 = 0;
			}
			float velY2 = velY * velY;
			if (float.IsNaN(velY2)) {
				velY2 = 0;
			}
			float velS2 = velS * velS;
			if (float.IsNaN(velS2)) {
				velS2 = 0;
			}
			
			// a is |v|² - s², so it is negative whenever the bullet is faster than the target.
			float a = velX2 + velY2 - velS2;

			// Now 'b'
			float b = 2f * 
				(velX * (target.tr.position.x - myAgent.tr.position.x) + 
				velY * (target.tr.position.y - myAgent.tr.position.y));

			// And finally 'c'
			float posX = (target.tr.position.x - myAgent.tr.position.x) * (target.tr.position.x - myAgent.tr.position.x);
			if (float.IsNaN(posX)) {
				posX = 0;
			}
			float posY = (target.tr.position.y - myAgent.tr.position.y) * (target.tr.position.y - myAgent.tr.position.y);
			if (float.IsNaN(posY)) {
				posY = 0;
			}
			float c = posX + posY;

			float b2 = b * b;
			if (float.IsNaN(b2)) {
				b2 = 0;
			}
			
			// These will get the square root of expression "b*b-4*a*c", and (-b+-sqr)/2*a, ((-b-sqr)/2*a) is timing.
			float undersqRoot = b2 - 4 * a * c;
			// A negative discriminant means no interception time exists, and the rotation is left
			// unchanged.
			if (undersqRoot >= 0) {

				// Worked example: the target is 10 units to the right, standing still, and bullet
				// speed is 5. Then a = -25, b = 0, c = 100, the discriminant is 10000 and sqr is
				// 100.
				float sqr = Mathf.Sqrt(undersqRoot);
				if (float.IsNaN(sqr)) {
					sqr = 0;
				}

				// Let's set our answers 
				float valueOne = (-b + sqr ) / (2 * a); 
				// In the example valueOne = 100 / -50 = -2 and valueTwo = -100 / -50 = 2.
				float valueTwo = (-b - sqr ) / (2 * a); 

				// We'll check for some arbitrary conditions to never allow a null value.
				float t = 0;
				// The smallest positive root wins, so the example picks t = 2. If neither root is
				// positive, t stays 0 and the target's current position is used.
				if(valueOne < valueTwo && valueOne > 0) {
					t = valueOne; // Time to reach the target based on precise conditions, option #1
				} else if(valueTwo < valueOne && valueTwo > 0) {
					t = valueTwo; // Time to reach the target based on precise conditions, option #2
				} else if(valueOne > 0) {
					t = valueOne; // Time to reach the target based on precise conditions, as a fail-safe
				} else if(valueTwo > 0) {
					t = valueTwo; // Time to reach the target based on precise conditions, as a fail-safe
				}

				// Now, we'll set a vector2 using the timing 't' to where our target will be in accordance to the shooter.
				float posx = (t * (velX) + target.tr.position.x);
				float posy = (t * (velY) + target.tr.position.y);
				anticipatedPosition = new Vector2(posx, posy);

				Vector3 v3Dif = new Vector3(anticipatedPosition.x, anticipatedPosition.y, tr.position.z)-tr.position;
				v3Dif.Normalize();
				
				// Because myAgent is passed as originalAgent, HasLOSPosition skips its view cone
				// and only tests for blockers along the ray from myAgent. When this instance is
				// not the server player and myAgent is not the local player, the turn happens even
				// without line of sight.
				if (myAgent.movement.HasLOSPosition(anticipatedPosition, "Normal", myAgent, target) || (!gc.serverPlayer && !myAgent.localPlayer)) {
					float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
					// Subtracting 90 points local up, the axis shots leave along, at the predicted
					// point.
					tr.rotation = Quaternion.Euler(0,0,fAngle - 90f);
				}
			}
			anticipatedPosition = Vector2.zero;
		}
		else {
			// Non-agent targets are aimed at their current position with no lead, and only when
			// the line of sight is clear.
			anticipatedPosition = new Vector2(target.tr.position.x, target.tr.position.y);
			Vector3 v3Dif = new Vector3(anticipatedPosition.x, anticipatedPosition.y, tr.position.z)-tr.position;
			v3Dif.Normalize();
			if (myAgent.movement.HasLOSPosition(anticipatedPosition, "Normal", myAgent, target)) {
				float fAngle = Mathf.Atan2(v3Dif.y, v3Dif.x) * Mathf.Rad2Deg;
				tr.rotation = Quaternion.Euler(0,0,fAngle - 90f);
			}
		}
	}

	/// <summary>
	/// Picks the object this Agent's attack should snap to. Candidates are non-friendly agents, and
	/// ObjectReals tied to quests or agents, that lie within range, inside a cone around the aim
	/// direction, and unblocked along a raycast. Returns null when none qualify. It writes
	/// aimAtAngle and aimAtDistance on each accepted candidate, and the final selection compares
	/// those values.
	/// </summary>
	public PlayfieldObject FindAimTarget() {
		List<PlayfieldObject> tempAimAtObjects = new List<PlayfieldObject>();

		float latAngle = 45f;
		float latRange = 0f;
		Vector3 targetDir = new Vector3(0, 0, 0);
		bool melee = false;

		// Any equipped weapon whose itemType is not WeaponProjectile counts as melee: range 4 and
		// cone 45, widened to cone 90 and range 6 with a special lunge. Ranged attacks get range
		// 13.44 (35 * 0.384) and keep the 45 degree cone.
		if (agent.agentInvDatabase.equippedWeapon.itemType != "WeaponProjectile") {
			melee = true;
			latRange = 4f;
			if (agent.melee.specialLunge) {
				latAngle += 45f;
				latRange += 2f;
			}
		}
		if (!melee) {
			latRange = 35f * 0.384f;
		}
		
		
		// Keyboard players aim at the mouse in world space. Other controllers aim at their target
		// when AttackTowardTarget is true, and otherwise in the direction the helper transform
		// points.
		if (agent.controllerType == "Keyboard") {
			targetDir = (agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition)-tr.position).normalized;
		}
		else {
			if (agent.target.AttackTowardTarget()) {
				targetDir = (agent.target.tr.position-tr.position).normalized;
			}
			else {
				// The helper child is pushed 0.32 along its local x, its world position is read,
				// and then it is reset to zero. This yields the world direction it faces without
				// leaving it moved.
				agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f ,0f);
				targetDir = (agent.agentHelperTr.position - tr.position).normalized;
				agent.agentHelperTr.localPosition = Vector3.zero;
			}
		}
		Agent tempAgent = null;
		for (int i = 0; i < gc.agentList.Count; i++) {
			tempAgent = gc.agentList[i];
			string rel = tempAgent.relationships.GetRel(agent);
			
			// Only living agents other than this one, with an active brain, and whose relationship
			// toward this agent is Hateful, Annoyed or Neutral are considered.
			if (tempAgent != agent && tempAgent.brain.active && !tempAgent.dead && (rel == "Hateful" || rel == "Annoyed" || rel == "Neutral")) {
				float dist = Vector2.Distance(agent.tr.position, tempAgent.tr.position);
				if (dist < latRange) {
					GameObject tempGO = tempAgent.go;
					Vector2 posDiff = (Vector2)(tempAgent.tr.position-tr.position);
					float angleDiff = Vector2.Angle(posDiff, targetDir);
					// Closer candidates get a wider cone: the extra angle is 60 / dist clamped to
					// 0..40, and the test uses half of the total. At dist 3 the extra is 20, so a
					// ranged aim accepts angles under 32.5 degrees. At dist 1 the extra hits the
					// cap of 40, giving 42.5.
					float addLatAngle = Mathf.Clamp(1f / dist * 60f, 0f, 40f);

					if (angleDiff < (latAngle+addLatAngle)*0.5f) {
						// The raycast runs the full LOSRange, not just to the candidate.
						// removeDist becomes the distance to the nearest blocking collider,
						// measured to that collider's transform position rather than to the hit
						// point.
						int hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
						float removeDist = 1000000;
						for (int j = 0; j < hitsNumber; j++) {
							RaycastHit2D hit = hitsAlloc[j];
							myCollider = hit.collider;
							if (myCollider.CompareTag(tagWall)) {
								if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
									removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
								}
							}
							else if (myCollider.CompareTag(tagObjectReal)) {
								ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();
								// Doors, view-blocking objects, and sturdy objects (damage
								// threshold 15 or more) that bullets cannot pass all block.
								if (objectReal.objectName == "Door" || objectReal.blocksView || (objectReal.damageThreshold >= 15 && !objectReal.bulletsCanPass)) {
									if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
										removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
									}
								}	
							}
							else if (myCollider.CompareTag(tagAgentSprite)) {
								Agent tempAgent2 = hit.collider.transform.GetComponent<ObjectSprite>().agent;
								// Other agents' sprites block unless the agent is hostile to this
								// agent, is this agent, is the candidate itself, or is dead.
								if (tempAgent2.relationships.GetRel(agent) != "Hateful" && agent != tempAgent2 && tempAgent2 != tempAgent && !tempAgent2.dead) {
									if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
										removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
									}
								}
							}
						}
						for (int j = 0; j < hitsNumber; j++) {
							RaycastHit2D hit = hitsAlloc[j];
							// The candidate counts only if its own collider was hit nearer than
							// the nearest blocker. For melee only Hateful agents are accepted;
							// Annoyed and Neutral agents qualify only for ranged aiming.
							if (hit.collider.gameObject == tempGO && Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
								if (!melee || rel == "Hateful") {
									tempAimAtObjects.Add(tempAgent);
									tempAgent.aimAtAngle = angleDiff;
									tempAgent.aimAtDistance = dist;
								}
							}
						}
					}
				}
			}
		}
		ObjectReal tempObj = null;
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			tempObj = gc.objectRealList [i];
			// Only ObjectReals with a destroyForQuest or an objectAgent are candidates. They use
			// the fixed 13.44 range whatever weapon is held.
			if (tempObj.destroyForQuest != null || tempObj.objectAgent != null) {
				float dist = Vector2.Distance(agent.tr.position, tempObj.tr.position);
				if (dist < 13.44f) {
					GameObject tempGO = tempObj.go;
					Vector2 posDiff = (Vector2)(tempObj.transform.position-tr.position);
					float angleDiff = Vector2.Angle(posDiff, targetDir);
					float addLatAngle = Mathf.Clamp(1f / dist * 60f, 0f, 40f);

					if (angleDiff < (latAngle+addLatAngle)*0.5f) {
						int hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
						float removeDist = 1000000;
						for (int j = 0; j < hitsNumber; j++) {
							RaycastHit2D hit = hitsAlloc[j];
							myCollider = hit.collider;
							if (myCollider.CompareTag(tagWall)) {
								if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
									removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
								}
							}
							else if (myCollider.CompareTag(tagObjectReal)) {
								ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();
								if (objectReal.objectName == "Door" || objectReal.blocksView || (objectReal.damageThreshold >= 15 && !objectReal.bulletsCanPass)) {
									// The candidate object is excluded from its own blockers.
									// Without this, a blocking target would set removeDist to its
									// own distance and fail the strict comparison below.
									if (objectReal != tempObj) {
										if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
											removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
										}
									}
								}	
							}
							else if (myCollider.CompareTag(tagAgentSprite)) {
								Agent tempAgent2 = hit.collider.transform.GetComponent<ObjectSprite>().agent;
								// Agents block here by the same rule as in the agent pass, except
								// there is no candidate agent to exclude.
								if (tempAgent2.relationships.GetRel(agent) != "Hateful" && agent != tempAgent2 && !tempAgent2.dead) {
									if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
										removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
									}
								}
							}
						}
						for (int j = 0; j < hitsNumber; j++) {
							RaycastHit2D hit = hitsAlloc[j];
							if (hit.collider.gameObject == tempGO && Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
								tempAimAtObjects.Add(tempObj);
								tempObj.aimAtAngle = angleDiff;
								tempObj.aimAtDistance = dist;
							}
						}
					}
				}
			}
		}
		// bestDirection records the strongest relation met so far. Hateful agents, including any
		// with a killForQuest, compete only among themselves on smallest aimAtAngle. Their best
		// angle starts at 10000, so the first one replaces any earlier pick, and once one is met
		// neither objects nor friendlier agents can be chosen. Agents are listed before objects,
		// so with no Hateful agent present the first object candidate replaces any Annoyed or
		// Neutral agent choice.
		if (tempAimAtObjects.Count > 0) {
			string bestDirection = "Neutral";
			float bestAngle = 10000;
			float bestAngleAgent = 10000;
			float bestAngleAgentF = 10000;
			bool wasObj = false;
			PlayfieldObject bestTarget = null;
			foreach (PlayfieldObject tempObject in tempAimAtObjects) {
				if (tempObject.CompareTag("Agent")) {
					Agent foundAgent = (Agent) tempObject;
					string rel = foundAgent.relationships.GetRel(agent);

					if (rel == "Hateful") {
						bestDirection = "Hateful";
					}
					else if (foundAgent.killForQuest != null) {
						bestDirection = "Hateful";
						rel = "Hateful";
					}
					else if (rel == "Annoyed" && bestDirection == "Neutral") {
						bestDirection = "Annoyed";
					}
					if (rel == "Hateful") {
						if (tempObject.aimAtAngle < bestAngleAgent) {
							bestAngleAgent = foundAgent.aimAtAngle;
							bestTarget = foundAgent;
							wasObj = false;
						}
					}
					else {
						if (rel != "Hateful" && bestDirection != "Hateful") {
							if (!wasObj && tempObject.aimAtAngle < bestAngleAgentF) {
								bestAngleAgentF = foundAgent.aimAtAngle;
								bestTarget = foundAgent;
								wasObj = false;
							}
						}
					}
				}
				else if (tempObject.CompareTag("ObjectReal")) {
					if (bestDirection != "Hateful") {
						if (tempObject.aimAtAngle < bestAngle) {
							bestAngle = tempObject.aimAtAngle;
							bestTarget = tempObject;
							wasObj = true;
						}
					}
				}
			}
			return bestTarget;
		}
		return null;
	}
	public void Throw(float strength) {
		// Impulse along local up with magnitude strength * 5 clamped to 5..50. Strength 4 gives
		// 20, 0.5 is raised to 5, and 20 is capped at 50.
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
		var towards = rot.normalized;

		rb.AddForce (towards * Mathf.Clamp(strength*5, 5, 50), ForceMode2D.Impulse);
	}
	public void Spill(float strength, GameObject towardObject, GameObject awayObject) {
		// Launches this object in a random or source-derived direction. It restores the starting
		// rotation at the end but keeps any position offset made by the 0.16 steps.
		Quaternion startRot = tr.rotation;
		int spillAngle = 0;
		do {
			// Random.Range with ints excludes the maximum, so angles run 0..359. The loop retries
			// until the angle is not among the last five used by any Movement.
			spillAngle = Random.Range(0, 360);
		}
		while (recentlySpilledAngles.Contains (spillAngle));
		recentlySpilledAngles.Add (spillAngle);
		// The shared list is trimmed to the five most recent angles.
		if (recentlySpilledAngles.Count > 5) {
			recentlySpilledAngles.RemoveAt (0);
		}
		if (towardObject == null && awayObject == null) {
			// With no source object the push heads in the random direction.
			RotateToAngleTransform (spillAngle);
		}
		else if (towardObject != null) {
			// Toward a given object: local up faces it and the object first steps 0.16 toward it.
			RotateToObjectOffset (towardObject);
			MoveForwardTransform (0.16f);
		}
		else if (awayObject != null) {
			GameObject tempObject = awayObject;
			// Names are checked by substring. A Melee source copies its melee container's rotation
			// minus 90 degrees, a Bullet or Item source copies that object's rotation, and
			// anything else takes the random angle.
			if (awayObject.name.Contains ("Melee")) {
				tr.rotation = awayObject.GetComponent<Melee>().meleeContainerTr.rotation;
				tr.eulerAngles = new Vector3 (tr.eulerAngles.x, tr.eulerAngles.y, tr.eulerAngles.z - 90f);
			}
			else if (awayObject.name.Contains ("Bullet") && awayObject != null) {
				tr.rotation = tempObject.transform.rotation;
			}
			else if (awayObject.CompareTag ("Item")) {
				tr.rotation = tempObject.transform.rotation;
			}
			else {
				RotateToAngleTransform (spillAngle);
			}
			// Then comes a random turn of up to 90 degrees either way and a 0.16 step, and
			// strength is replaced by a random 50..119, so the passed strength is not used in this
			// case.
			RotateToAngleTransform(Random.Range (tr.eulerAngles.z-90f, tr.eulerAngles.z+90f));
			MoveForwardTransform (0.16f);
			strength = Random.Range (50, 120);
		}
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
		var towards = rot.normalized;
		// The impulse is strength * 0.05 along local up. Strength 100 gives 5.
		rb.AddForce (towards * strength*5 * 0.01f, ForceMode2D.Impulse);
		tr.rotation = startRot;
	}
	public float FindKnockBackStrength(float strength) {
		// Objects without an Agent take the base strength unchanged.
		if (agent == null) {
			return strength;
		}
		bool dying = false;
		// An agent that is dead but not marked justDied ignores both knockback traits.
		if (agent.dead && !agent.justDied) {
			dying = true;
		}
		// KnockbackMore multiplies by 1.5 and KnockbackLess divides by 1.5, so 60 becomes 90 or
		// 40. If both traits are present, KnockbackMore is checked first and wins.
		if (agent.statusEffects.hasTrait("KnockbackMore") && !dying) {
			return strength * 1.5f;	
		}
		else if (agent.statusEffects.hasTrait("KnockbackLess") && !dying) {
			return strength / 1.5f;	
		}
		return strength;
	}
	public void KnockBack (GameObject otherObject, float strength, PlayfieldObject knockerObject) {
		if (agent != null) {
			// knockBackFrom records where the agent stood before the push.
			agent.knockBackFrom = agent.tr.position;
		}
		// Records which object caused the knockback, before trait scaling and the push.
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		RotateToObject (otherObject);
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
		var towards = rot.normalized;
		// RotateToObject points local right at the other object, so -right pushes straight away
		// from it. The magnitude is strength * 0.05 clamped to 0..15: strength 100 gives 5, and
		// strength 400 gives 20, capped at 15.
		rb.AddForce (-towards * Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);

		// The facing is restored, so only velocity changes. BouncyPhysics then softens the agent
		// for a short time.
		tr.rotation = startRot;
        BouncyPhysics (strength);
	}
	/// <summary>
	/// Same push as KnockBack, but the collider keeps its normal physics.
	/// </summary>
	public void KnockBackCharge (GameObject otherObject, float strength, PlayfieldObject knockerObject) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		RotateToObject (otherObject);
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
		var towards = rot.normalized;
		rb.AddForce (-towards * Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);

		tr.rotation = startRot;
		// No bouncyPhysics for Charging
	}
	public void KnockBackRocket (Vector3 rot, float strength, PlayfieldObject knockerObject) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		Transform rocketTr = tr;
		// Setting z to rot.z - 90 and pushing along -right gives a net push along the local up of
		// rot.z. For rot.z = 0 the rotation is -90, right is (0, -1) and the push is (0, 1).
		Quaternion rotation = Quaternion.Euler(rot.x, rot.y, rot.z-90f);
		tr.rotation = rotation;
		rocketTr.rotation = rotation;
		var rot2 = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
		var towards = rot2.normalized;
		rb.AddForce (-towards * Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);
		
		tr.rotation = startRot;
		BouncyPhysics (strength);
	}


	public void KnockBackItem (GameObject otherObject, float strength, PlayfieldObject knockerObject) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		// otherObject must carry a Movement. Its prevPosition from the last LateUpdate gives where
		// it was, and the push runs from there through this object. The impulse is that offset
		// times strength, unclamped: offset (0.5, 0) with strength 4 gives (2, 0).
		Movement otherObjectMovement = otherObject.GetComponent<Movement> ();
		Vector2 dir = new Vector2(-(otherObjectMovement.prevPosition.x - tr.position.x) * strength,
			-(otherObjectMovement.prevPosition.y - tr.position.y) * strength);
		rb.AddForce (dir, ForceMode2D.Impulse);

		BouncyPhysics (strength);
	}
	/// <summary>
	/// Unlike the other knockbacks this one leaves knockBackFrom alone, has no upper clamp
	/// (strength 400 gives 20), and applies no bouncy physics.
	/// </summary>
	public void KnockBackBump (PlayfieldObject otherObject, float strength, PlayfieldObject knockerObject) {
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		RotateToObject (otherObject);
		var rot = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
		var towards = rot.normalized;
		rb.AddForce (-towards * strength*5*0.01f, ForceMode2D.Impulse);

		tr.rotation = startRot;
	}
	public void KnockBackBullet (GameObject otherObject, float strength, bool offset, PlayfieldObject knockerObject) {
		Quaternion otherObjectRot = otherObject.transform.rotation;
		// Uses the other object's current rotation as the push direction source.
		KnockBackBullet (otherObjectRot, strength, offset, knockerObject);
	}
	public void KnockBackBullet (Quaternion rot, float strength, bool offset, PlayfieldObject knockerObject) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		tr.rotation = rot;
		float useAngle;
		// Without offset the push runs along the local up of rot. With offset, subtracting 90
		// turns it to the local right of rot.
		if (!offset) {
			useAngle = tr.eulerAngles.z;
		}
		else {
			useAngle = tr.eulerAngles.z-90f;
		}
		var rot2 = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
		var towards = rot2.normalized;
		rb.AddForce (towards*Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);

		tr.rotation = startRot;
		BouncyPhysics (strength);
	}
	public void KnockBackSpecificAngleFromPoint(GameObject otherObject, float strength, float specificAngle, PlayfieldObject knockerObject) {
		Quaternion otherObjectRot = otherObject.transform.rotation;
		// Uses the other object's current rotation as the base that specificAngle is added to.
		KnockBackSpecificAngleFromPoint(otherObjectRot,strength, specificAngle, knockerObject);
	}
	public void KnockBackSpecificAngleFromPoint (Quaternion rot, float strength, float specificAngle, PlayfieldObject knockerObject) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		playfieldObject.knockedByObject = knockerObject;
		strength = FindKnockBackStrength (strength);
		Quaternion startRot = tr.rotation;
		tr.rotation = rot;
		// specificAngle rotates the push counterclockwise from the local up of rot. A
		// specificAngle of 180 pushes back along it.
		float useAngle = tr.eulerAngles.z+specificAngle;
		
		var rot2 = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
		var towards = rot2.normalized;
		rb.AddForce (towards*Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);
		
		tr.rotation = startRot;
		BouncyPhysics (strength);
	}
	/// <summary>
	/// Same direction rule as KnockBackBullet, but with no knockedByObject, no trait scaling and no
	/// bouncy physics.
	/// </summary>
	public void KnockForward (Quaternion rot, float strength, bool offset) {
		if (agent != null) {
			agent.knockBackFrom = agent.tr.position;
		}
		Quaternion startRot = tr.rotation;
		tr.rotation = rot;
		float useAngle;
		if (!offset) {
			useAngle = tr.eulerAngles.z;
		}
		else {
			useAngle = tr.eulerAngles.z-90f;
		}
		var rot2 = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
		var towards = rot2.normalized;
		rb.AddForce (towards*Mathf.Clamp (strength*5*0.01f, 0, 15), ForceMode2D.Impulse);
		
		tr.rotation = startRot;
	}
	public void BouncyPhysics(float strength) {
		// Only objects tagged Agent switch materials; anything else is untouched.
		if (CompareTag("Agent")) {
			agent.bouncy = true;
			myCircleCollider.sharedMaterial = bouncyPhysics;
			// The collider is disabled and re-enabled around the material change, and stays off if
			// the agent has disappeared.
			myCircleCollider.enabled = false;
			if (!agent.disappeared) {
				myCircleCollider.enabled = true;
			}
			// Heavier with less drag while bouncy. KnockBackAfter restores mass 0.5 and drag 10.
			rb.mass = 1.25f;
			rb.drag = 3.75f;
			// Each call starts its own coroutine, so the first one to finish restores the normal
			// values.
			StartCoroutine(KnockBackAfter(strength));
		}
	}	
	IEnumerator KnockBackAfter(float strength) {
		// The wait is strength / 300 clamped to 0.2..0.5 seconds. Strength 90 waits 0.3 s, 30
		// waits 0.2 s, and 300 or more waits 0.5 s.
		yield return new WaitForSeconds (Mathf.Clamp(strength / 300f, 0.2f, 0.5f));
		agent.bouncy = false;
		myCircleCollider.sharedMaterial = normalPhysics;
		myCircleCollider.enabled = false;
		if (!agent.disappeared) {
			myCircleCollider.enabled = true;
		}
		rb.mass = 0.5f;
		rb.drag = 10;
	}

	public bool HasLOSPosition(Vector3 otherPos, string LOSType) {
		// Passing nulls keeps the view cone active and stops agents from blocking.
		return (HasLOSPosition (otherPos, LOSType, null, null));
	}
	public bool HasLOSPosition(Vector3 otherPos, string LOSType, Agent originalAgent, PlayfieldObject aimAtObject) {
		// LOSType "360" widens the cone. Any other value uses the agent's own LOSCone.
		float losCone = agent.LOSCone;
		if (LOSType == "Normal") {
			losCone = agent.LOSCone;		
		}
		else if (LOSType == "360") {
			losCone = 360;	
		}

		Vector2 posDiff = (Vector2)(otherPos-tr.position);
		// Vector2.Angle returns 0..180 from local right. A 360 cone therefore passes every angle
		// below 180.
		float angleDiff = Vector2.Angle(posDiff, tr.right);
				
		// A non-null originalAgent skips the cone test, so AutoAim only checks for blockers.
		if (angleDiff < (losCone*0.5f) || originalAgent != null) {
			int hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
			float removeDist = 1000000;
			for (int i = 0; i < hitsNumber; i++) {
				RaycastHit2D hit = hitsAlloc[i];
				myCollider = hit.collider;
				if (myCollider.CompareTag(tagWall)) {
					if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
						removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
					}
				}
				else if (myCollider.CompareTag(tagObjectReal)) {
					ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();
					// Unlike the aim and shot-line checks, sturdy objects do not block sight here;
					// only doors and view-blocking objects do.
					if (objectReal.objectName == "Door" || objectReal.blocksView) {
						if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
							removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
						}
					}	
				}
				// Agents block only when an aim target is given. Hostile agents, originalAgent,
				// the target and dead agents do not block.
				if (aimAtObject != null) {
					if (myCollider.CompareTag(tagAgentSprite)) {
						Agent tempAgent = hit.collider.transform.GetComponent<ObjectSprite>().agent;
						if (tempAgent.relationships.GetRel(agent) != "Hateful" && originalAgent != tempAgent && tempAgent != aimAtObject && !tempAgent.dead) {
							if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
								removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
							}
						}
					}
				}
			}
			// The point is visible if it lies nearer than the nearest blocker. With no blockers
			// removeDist stays 1000000, so any point passes.
			if (Vector2.Distance (tr.position, otherPos) < removeDist) {
				return (true);
			}

		}
		return (false);
	}
	
	public bool HasLOSObject(PlayfieldObject playfieldObject, string LOSType) {
		// The short overloads default both includeItemsCanPass and includeSolidWindows to false.
		return HasLOSObject (playfieldObject, LOSType, false, false);
	}
	public bool HasLOSObject(PlayfieldObject playfieldObject, string LOSType, bool includeItemsCanPass) {
		return HasLOSObject (playfieldObject, LOSType, includeItemsCanPass, false);
	}
	public bool HasLOSObject(PlayfieldObject playfieldObject, string LOSType, bool includeItemsCanPass, bool includeSolidWindows) {
		GameObject otherGameObject = playfieldObject.gameObject;
		float losCone = agent.LOSCone;
		if (LOSType == "360") {
			losCone = 360;	
		}
		else if (LOSType == "Normal") {
			losCone = agent.LOSCone;
		}
		else if (LOSType == "Behind") {
			// "Behind" uses 225, so the test passes below 112.5 degrees. An unknown LOSType keeps
			// the agent's cone.
			losCone = 225;
		}

		Vector2 posDiff = (Vector2)(playfieldObject.tr.position-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
				
		if (angleDiff < (losCone*0.5f)) {
			int hitsNumber = 0;
			// includeItemsCanPass switches to myLayerMaskItemsCanPass for the raycast.
			if (!includeItemsCanPass) {
				hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
			}
			else {
				hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMaskItemsCanPass);
			}
			float removeDist = 1000000;
			for (int i = 0; i < hitsNumber; i++) {
				RaycastHit2D hit = hitsAlloc[i];
				myCollider = hit.collider;
				if (myCollider.CompareTag(tagWall)) {
					if (Vector2.Distance (tr.position, myCollider.transform.position) < removeDist) {
						removeDist = Vector2.Distance (tr.position, myCollider.transform.position);
					}
				}
				else if (myCollider.CompareTag(tagObjectReal)) {
					ObjectReal objectReal = myCollider.GetComponent<ObjectReal>();
					// Doors and view blockers block only when they have no objectAgent. With
					// includeItemsCanPass, every ObjectReal hit blocks.
					if ((objectReal.objectName == "Door" && objectReal.objectAgent == null) || ((objectReal.blocksView && objectReal.objectAgent == null) || includeItemsCanPass)) {
						if (Vector2.Distance (tr.position, myCollider.transform.position) < removeDist) {
							removeDist = Vector2.Distance (tr.position, myCollider.transform.position);
						}
					}	
					// With includeSolidWindows, an ObjectReal named Window is cast to Window and
					// blocks while it is not broken.
					if (includeSolidWindows && objectReal.objectName == "Window") {
						Window window = (Window) objectReal;
						if (!window.broken) {
							if (Vector2.Distance (tr.position, myCollider.transform.position) < removeDist) {
								removeDist = Vector2.Distance (tr.position, myCollider.transform.position);
							}
						}
					}
				}
			}
			// True only if one of the target's own hits lies nearer than the nearest blocker.
			for (int i = 0; i < hitsNumber; i++) {
				RaycastHit2D hit = hitsAlloc[i];
				if (hit.collider.gameObject == otherGameObject && Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
					return (true);
				}
			}
		}
		return (false);
	}
	public bool HasLOSObjectInteract(GameObject otherGameObject) {
		// No view cone applies; the ray uses myLayerMaskAllObjects.
		Vector2 posDiff = (Vector2)(otherGameObject.transform.position-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
				
		int hitsNumber = 0;
		hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMaskAllObjects);
		float removeDist = 1000000;
		for (int i = 0; i < hitsNumber; i++) {
			RaycastHit2D hit = hitsAlloc[i];
			myCollider = hit.collider;
			if (myCollider.CompareTag(tagWall)) {
				// Agent walls cannot be interacted with
				ObjectReal objectReal = myCollider.GetComponent<ObjectReal>();
				// Only wall colliders without an ObjectReal block, so other objects along the ray
				// never hide the target.
				if (objectReal == null) {
					if (Vector2.Distance (tr.position, myCollider.transform.position) < removeDist) {
						removeDist = Vector2.Distance (tr.position, myCollider.transform.position);
					}
				}
			}
		}
		for (int i = 0; i < hitsNumber; i++) {
			RaycastHit2D hit = hitsAlloc[i];
			if (hit.collider.gameObject == otherGameObject && Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
				return (true);
			}
		}
		return (false);
	}
	
	public bool HasLOSObject360(PlayfieldObject playfieldObject) {

		// Linecast returns the first collider on the mask between the two points, and any hit
		// counts as blocked. There is no cone and no LOSRange limit.
		RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient);
		if (hit) {
			return (false);
		}
		else {
			return (true);
		}
	}
	
	// Checks whether there is a direct line of sight to an object within the agent's view cone
	public bool HasLOSObjectNormal(PlayfieldObject playfieldObject) {

		Vector2 posDiff = (Vector2)(playfieldObject.tr.position-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
		

		// The cone is centred on local right; half of LOSCone on each side.
		if (angleDiff < (agent.LOSCone*0.5f)) {

			RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient);
			if (hit) {
				return (false);
			}
			else {
				return (true);
			}
		}
		return (false);
	}

	// Checks whether there is a direct line of sight to an object in a 360 degrees cone, including objects and doors blocking
	public bool HasLOSObject360IncludingObjects(PlayfieldObject playfieldObject) {

		// Same as HasLOSObject360 but with the mask that also contains objects and doors.
		RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskAllObjectsAndDoors);
		if (hit) {
			return (false);
		}
		else {
			return (true);
		}
	}
	
	// Checks whether there is a direct line of sight to an object behind this agent in a 225 degrees cone
	public bool HasLOSObjectBehind(PlayfieldObject playfieldObject) {
		Vector2 posDiff = (Vector2)(playfieldObject.tr.position-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
		

		// 112.5 is half of the 225 degree cone.
		if (angleDiff < (112.5f)) {

			RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient);
			if (hit) {
				return (false);
			}
			else {
				return (true);
			}
		}
		return (false);
	}
	
	// Checks whether there is a direct line of sight to an object within the agent's view cone, and returns false if there are items or doors that can't be passed through
	public bool HasLOSCombat(PlayfieldObject playfieldObject) {
		Vector2 posDiff = (Vector2)(playfieldObject.tr.position-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
		

		if (angleDiff < (agent.LOSCone*0.5f)) {

			// Uses myLayerMaskItemsCanPass for the linecast.
			RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskItemsCanPass);
			if (hit) {
				return (false);
			}
			else {
				return (true);
			}
		}
		return (false);
	}
	
	// Same as "HasLOSObject360", but for a position instead
	public bool HasLOSPosition360(Vector3 otherPos) {
		RaycastHit2D hit = Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient);
		if (hit) {
			return (false);
		}
		else {
			return (true);
		}
	}
	
	// Same as "HasLOSObject360IncludingObjects", but for a position instead
	public bool HasLOSPosition360IncludingObjects(Vector3 otherPos) {
		RaycastHit2D hit = Physics2D.Linecast(tr.position, otherPos, myLayerMaskAllObjectsAndDoors);
		if (hit) {
			return (false);
		}
		else {
			return (true);
		}
	}
	
	// Same as "HasLOSObjectNormal", but for a position instead
	public bool HasLOSPositionNormal(Vector3 otherPos) {
		// Same cone rule as HasLOSObjectNormal, tested against a point.
		Vector2 posDiff = (Vector2)(otherPos-tr.position);
		float angleDiff = Vector2.Angle(posDiff, tr.right);
		

		if (angleDiff < (agent.LOSCone*0.5f)) {
			RaycastHit2D hit = Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient);
			if (hit) {
				return (false);
			}
			else {
				return (true);
			}
		}
		return (false);
	}
	
	// Checks for a shotline, and checks for walls, doors, solid objects and non-hostile agents that block the path
	public bool HasShotLine(PlayfieldObject playfieldObject) {
		GameObject otherGameObject = playfieldObject.gameObject;
		// No view cone applies; the ray still stops at the agent's LOSRange.
		Vector2 posDiff = (Vector2)(playfieldObject.tr.position-tr.position);
		
		int hitsNumber = Physics2D.RaycastNonAlloc((Vector2)tr.position, posDiff.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
		float removeDist = 1000000;
		for (int i = 0; i < hitsNumber; i++) {
			RaycastHit2D hit = hitsAlloc[i];
			myCollider = hit.collider;
			if (myCollider.CompareTag(tagWall)) {
				if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
					removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
				}
			}
			else if (myCollider.CompareTag(tagObjectReal)) {
				ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();
				// Doors, view blockers and sturdy objects that bullets cannot pass block only when
				// they have no objectAgent.
				if (((objectReal.objectName == "Door" || objectReal.blocksView) && objectReal.objectAgent == null) || (objectReal.damageThreshold >= 15 && objectReal.objectAgent == null && !objectReal.bulletsCanPass)) {
					if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
						removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
					}
				}	
			}
			else if (myCollider.CompareTag(tagDangerDetector)) {
				// DangerDetector colliders belong to agents and read the Agent from their parent.
				// The relation is read from this agent toward that one, and it blocks unless
				// Hateful, this agent itself, or dead.
				Agent tempAgent = hit.collider.transform.parent.GetComponent<Agent>();
				if (agent.relationships.GetRel(tempAgent) != "Hateful" && agent != tempAgent && !tempAgent.dead) {
					if (Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
						removeDist = Vector2.Distance (tr.position, hit.collider.transform.position);
					}
				}
			}
		}
		// The target must be hit nearer than the nearest blocker, as in the other multi-hit
		// checks.
		for (int i = 0; i < hitsNumber; i++) {
			RaycastHit2D hit = hitsAlloc[i];
			if (hit.collider.gameObject == otherGameObject && Vector2.Distance (tr.position, hit.collider.transform.position) < removeDist) {
				return (true);
			}
		}

		return (false);
	}
	
	// Checks if target position is visible in view in case it's an off screen object
	public bool InVisionBounds(PlayfieldObject playfieldObject) {
		// Accepts targets strictly inside a 24 by 15 unit box centred here. From (0, 0), a target
		// at (11.9, 7.4) is inside and one at (12, 0) is not.
		if (tr != null) {
			Vector2 playerPos = (Vector2)tr.position;
			Vector2 targetPos = (Vector2)playfieldObject.tr.position;
			if (playerPos.x - 12f< targetPos.x && playerPos.x + 12f > targetPos.x && playerPos.y - 7.5f < targetPos.y && playerPos.y + 7.5f > targetPos.y) {
				return (true);
			}
			else {
				return (false);
			}
		}
		return false;
	}
		
	public void PathStop() {
		// Clears the agent's destination point, destination object and blocking door.
		agent.finalDestPosition = Vector3.zero;
		agent.finalDestObject = null;
		agent.blockedByDoor = null;
	}

	// Starts charging forward
	public void StartChargingForward() {
		// The wall destroy detector moves 0.24 ahead with radius 0.24, or radius 0.64 when the
		// sprite's x scale is exactly 3.
		agent.chargingForward = true;
		agent.wallDestroyDetector.transform.localPosition = new Vector3(0.24f, 0, 0);
		agent.wallDestroyDetector.circleCollider.radius = 0.24f;
		if (agent.agentSpriteTransform.localScale.x == 3f) {
			agent.wallDestroyDetector.circleCollider.radius = 0.64f;
		}
		if (agent.controllerType == "Keyboard") {
			// Keyboard players face the mouse with local right.
			agent.movement.RotateToMouseOffset (agent.agentCamera.actualCamera);
		}
		else {
			if (agent.target.AttackTowardTarget ()) {
				// A target is faced by copying its z angle plus 90.
				agent.tr.rotation = Quaternion.Euler(0,0,agent.target.transform.eulerAngles.z+90);
			}
			else {
				// Otherwise playerDir maps to a compass angle. An unrecognised value leaves 0,
				// facing east.
				float angleDir = 0;
				switch (agent.playerDir) {
				case "N":
					angleDir = 90;
					break;
				case "NE":
					angleDir = 45;
					break;
				case "E":
					angleDir = 0;
					break;
				case "SE":
					angleDir = 315;
					break;
				case "S":
					angleDir = 270;
					break;
				case "SW":
					angleDir = 225;
					break;
				case "W":
					angleDir = 180;
					break;
				case "NW":
					angleDir = 135;
					break;
				}
				agent.tr.rotation = Quaternion.Euler(0,0,angleDir);
			}
		}
		if (agent.isPlayer > 0) {
			// Blocks gameplay buttons for this player slot (isPlayer - 1) until
			// StopChargingForward clears it.
			gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer-1] = 1;
		}
	}
	// Stops charging forward
	public void StopChargingForward() {
		// Does nothing unless charging. The detector returns to the centre with radius 0.96, or
		// 0.64 at sprite x scale 3.
		if (agent.chargingForward) {
			agent.chargingForward = false;
			agent.wallDestroyDetector.transform.localPosition = new Vector3(0f, 0, 0);
			agent.wallDestroyDetector.circleCollider.radius = 0.96f;
			if (agent.agentSpriteTransform.localScale.x == 3f) {
				agent.wallDestroyDetector.circleCollider.radius = 0.64f;
			}
			if (agent.isPlayer > 0) {
				gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer-1] = 0;
			}
			// Also ends the ChargePrepare sound started elsewhere.
			gc.audioHandler.Stop(agent, "ChargePrepare");
		}
	}

	// A completely random movement with a changing direction, used when an agent is dizzy
	public void DizzyMovement() {
		Vector2 tempDir = new Vector2 (0, 0);
		// Counts physics steps. At zero, a new countdown of 30..89 steps and new axis components
		// are picked.
		dizzyCountdown--;
		if (dizzyCountdown <= 0) {
			dizzyCountdown = Random.Range (30, 90);
			EWDizzyDir = gc.Choose (0f, 1f, -1f);
			NSDizzyDir = gc.Choose (0f, 1f, -1f);
		}
		tempDir = new Vector2 (EWDizzyDir, NSDizzyDir);
		agent.Networkwalking = true;
		// If both components are 0 the normalized direction is zero, so no force is applied and
		// the facing eases toward angle 0.
		rb.AddForce (tempDir.normalized * agent.GetCurSpeed ());
		float fAngle = Mathf.Atan2(tempDir.normalized.y, tempDir.normalized.x) * Mathf.Rad2Deg;
		Quaternion rotationTarget = Quaternion.Euler(0, 0, fAngle);
		// The Slerp factor is Time.deltaTime * 15, so with a 0.02 s step the facing closes 30% of
		// the gap each call.
		tr.rotation = Quaternion.Slerp(tr.rotation, rotationTarget, Time.deltaTime*15);
	}
	
	// Movement for the player agents, depending on KeyboardAndMouse or Gamepad input
	public void PlayerMovement() {
		Vector2 tempDir = new Vector2 (0, 0);
		// Walking is cleared each step and set again only when input is present.
		agent.Networkwalking = false;
		if (agent.chargingForward)
		{
			// While charging, a constant force of 54 pushes along local right (local up turned by
			// -90) on top of any walking force.
			float useAngle = tr.eulerAngles.z-90f;
			var rot = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
			var towards = rot.normalized;
			rb.AddForce (towards*54);
		}
		if (agent.controllerType != "Keyboard") {
			// Gamepad movement is ignored while any of these menus or panels is open.
			if (!agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu)
			{
				float xAxis = gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetAxis("MoveXJ");
				float yAxis = gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetAxis("MoveYJ");

				// Global or per-player input locks, such as the one set while charging, zero the
				// stick.
				if (!gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer-1] == 0) {
					tempDir = new Vector2(xAxis, yAxis);
				}
				else {
					tempDir = Vector2.zero;
				}
				if (tempDir != Vector2.zero) {
					agent.Networkwalking = true;
				}
				if (tempDir != Vector2.zero) {
					// Near-cardinal stick input snaps to the axis within 15 degrees. Stick (0.2,
					// 0.9) is about 77 degrees and becomes (0, 1). Diagonals stay analog.
					float angle8Way = Mathf.Atan2(tempDir.normalized.y, tempDir.normalized.x) * Mathf.Rad2Deg;
					if (angle8Way >= 75 && angle8Way <= 105)
						tempDir = new Vector2(0f,1f);
					else if (angle8Way >= -105 && angle8Way <= -75)
						tempDir = new Vector2(0f,-1f);
					else if (angle8Way >= -15 && angle8Way <= 15)
						tempDir = new Vector2(1f,0f);
					else if (angle8Way >= 165 || angle8Way <= -165)
						tempDir = new Vector2(-1f,0f);
				}
			}
		}
		else if (agent.controllerType == "Keyboard" && !agent.worldSpaceGUI.openedObjectButtons && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu){
			if (!agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn  && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu &&
			    !gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer-1] == 0) {
				// Opposite keys cancel in tempDir. The counters track how many keys were pressed
				// on each axis.
				int leftOrRight = 0;
				int upOrDown = 0;
				if (gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetButton("MoveLeftK")) {
					tempDir -= Vector2.right;
					leftOrRight++;
				}
				if (gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetButton("MoveRightK")) {
					tempDir += Vector2.right;
					leftOrRight++;
				}
				if (gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetButton("MoveUpK")) {
					tempDir += Vector2.up;
					upOrDown++;
				}
				if (gc.playerControl.rewiredPlayer[agent.isPlayer-1].GetButton("MoveDownK")) {
					tempDir -= Vector2.up;
					upOrDown++;
				}
				// Walking is set if either axis has exactly one key pressed. Left, right and up
				// together count as walking because up alone is pressed on its axis.
				if (leftOrRight == 1 || upOrDown == 1) {
					agent.Networkwalking = true;
				}
			}
		}

		if (agent.confused) {
			// Confusion inverts both axes.
			tempDir = new Vector2(-tempDir.x, -tempDir.y);
		}
		// Always move if able to
		if (agent.melee.canMove) {
			// Normalizing gives diagonals the same force as straight moves. A zero direction
			// applies no force.
			rb.AddForce (tempDir.normalized * agent.GetCurSpeed ());
		}

		// Only rotate if walking
		if (agent.walking){
			// Walking cancels a charge.
			StopChargingForward();
			float fAngle = Mathf.Atan2(tempDir.normalized.y, tempDir.normalized.x) * Mathf.Rad2Deg;
			Quaternion rotationTarget = Quaternion.Euler(0, 0, fAngle);
			// While attacking toward a target with the gun visible, the facing stays on the target
			// instead of turning to the walking direction.
			if (!agent.target.AttackTowardTarget() || !agent.gun.meshRenderer.enabled) {
				tr.rotation = Quaternion.Slerp(tr.rotation, rotationTarget, Time.deltaTime*15);
			}
		}
	}
	// Finds the direction a certain angle is facing, in 8 directions
	public string FindAngle8Dir(float myAngle) {
		// Expects 0..360 and returns the 45 degree sector centred on each compass point: 100 gives
		// N, 350 gives E. Negative angles fall into E because they are below 22.5.
		string hisDir = string.Empty;
		if (myAngle < 22.5f || myAngle >= 337.5f) {
			hisDir = "E";
		}
		else if (myAngle >= 22.5f && myAngle < 67.5f) {
			hisDir = "NE";
		}
		else if (myAngle >= 67.5f && myAngle < 112.5f) {
			hisDir = "N";
		}
		else if (myAngle >= 112.5f && myAngle < 157.5f) {
			hisDir = "NW";
		}
		else if (myAngle >= 157.5f && myAngle < 202.5f) {
			hisDir = "W";
		}
		else if (myAngle >= 202.5f && myAngle < 247.5f) {
			hisDir = "SW";
		}
		else if (myAngle >= 247.5f && myAngle < 292.5f) {
			hisDir = "S";
		}
		else if (myAngle >= 292.5f && myAngle < 337.5f) {
			hisDir = "SE";
		}
		return hisDir;
	}
	public string FindAngleFromByte(byte myAngle) {
		// Codes 1..8 run clockwise from N. Any other byte returns an empty string.
		string hisDir = string.Empty;
		switch (myAngle)
		{
		case 1: // N
			hisDir = "N";
			break;
		case 2: // NE
			hisDir = "NE";
			break;
		case 3: // E
			hisDir = "E";
			break;
		case 4: // SE
			hisDir = "SE";
			break;
		case 5: // S
			hisDir = "S";
			break;
		case 6: // SW
			hisDir = "SW";
			break;
		case 7: // W
			hisDir = "W";
			break;
		case 8: // NW
			hisDir = "NW";
			break;
		}
		return hisDir;
	}
	public float FindAngleFromDirReverse(string myDir) {
		// Inverse of FindAngle8Dir. An unknown string returns 0, the same as E.
		float hisDir = 0f;
		switch (myDir)
		{
		case "N": // N
			hisDir = 90f;
			break;
		case "NE": // NE
			hisDir = 45f;
			break;
		case "E": // E
			hisDir = 0f;
			break;
		case "SE": // SE
			hisDir = 315f;
			break;
		case "S": // S
			hisDir = 270f;
			break;
		case "SW": // SW
			hisDir = 225f;
			break;
		case "W": // W
			hisDir = 180f;
			break;
		case "NW": // NW
			hisDir = 135f;
			break;
		}
		return hisDir;
	}
	// Rotates to an angle based on 8 directions
	public float RotateToAngle8Dir(float myAngle) {
		// Snaps to the nearest 45 degree multiple using the same sectors as FindAngle8Dir, applies
		// it to the Transform and returns it.
		float angle = 0f;
		if (myAngle < 22.5f || myAngle >= 337.5f) {
			angle = 0;
		}
		else if (myAngle >= 22.5f && myAngle < 67.5f) {
			angle = 45;
		}
		else if (myAngle >= 67.5f && myAngle < 112.5f) {
			angle = 90;
		}
		else if (myAngle >= 112.5f && myAngle < 157.5f) {
			angle = 135;
		}
		else if (myAngle >= 157.5f && myAngle < 202.5f) {
			angle = 180;
		}
		else if (myAngle >= 202.5f && myAngle < 247.5f) {
			angle = 225;
		}
		else if (myAngle >= 247.5f && myAngle < 292.5f) {
			angle = 270;
		}
		else if (myAngle >= 292.5f && myAngle < 337.5f) {
			angle = 315;
		}
		tr.rotation = Quaternion.Euler(0,0,angle);
		return angle;
	}
	void FixedUpdate(){
		// Non-agent objects never move on their own here. A dizzy agent is driven only on the
		// server player's instance. Otherwise only players 1 and 2, alive and controlled locally,
		// read input.
		if (agent != null) {
			if (agent.dizzy && !agent.dead && !agent.frozen && gc.serverPlayer) {
				DizzyMovement ();
			}
			else if (agent.isPlayer == 1 || agent.isPlayer == 2) {
				if (!agent.dead) {
					if (agent.localPlayer) {
						PlayerMovement ();
					}
				}
			}
		}
	}
	void LateUpdate() {
		// Recorded after all updates, so KnockBackItem on other objects sees the position from the
		// end of the previous frame.
		prevPosition = tr.position;
	}
}
