/*
 * Moves an agent along paths from the Pathfinding library's Seeker toward a destination point or
 * object. Start schedules UpdateTargetPosition every 0.1 s. It requests a new path when the target
 * changes or rePath is set. OnPathComplete stores the path and resets the waypoint index, or stops
 * the agent if the path failed. FixedUpdate advances through the waypoints, pushes the Rigidbody2D
 * toward the current one at full or half speed, and turns to face it. Update handles door-block
 * timeouts and confused wandering. Update and FixedUpdate do nothing unless gc.serverPlayer is
 * set.
 */
using UnityEngine;
using Pathfinding;

public class PathfindingAI : MonoBehaviour {

    public Vector3 targetPosition;

    public GameController gc;

    public Agent agent;

    public Rigidbody2D rb;

    public Transform tr;

    Seeker seeker;
    CharacterController controller;
    public Path path;
    public bool hasPath;

    //The max distance from the AI to a waypoint for it to continue to the next waypoint
    public float pickNextWaypointDist = 0.32f;

    /// <summary>
    /// Update counts this down while the agent is confused. At zero it picks a new random direction
    /// and resets the timer to between 1 and 2.5.
    /// </summary>
    public float confusedDirTime;
    public Vector3 confusedDir;

    //The waypoint we are currently moving towards
    int currentWaypoint = 0;

    protected Vector3 lastFoundWaypointPosition;
    protected float lastFoundWaypointTime = -9999;

    public Vector3 myFinalDestPosition;
    public PlayfieldObject myFinalDestObject;

    /// <summary>
    /// Forces the next UpdateTargetPosition to request a path even if the target is unchanged. It
    /// is cleared at the end of every call.
    /// </summary>
    public bool rePath;

    //Use this for initialization
    public void Awake () {
        gc = GameController.gameController;
    }

    public void Start () {
        seeker = GetComponent<Seeker>();

        agent = GetComponent<Agent>();

        rb = GetComponent<Rigidbody2D>();

        tr = transform;
        
        // Path requests are throttled to about ten per second, starting 0.1 s after Start.
        InvokeRepeating("UpdateTargetPosition", 0.1f, 0.1f);
    }

    public void Blah()
    {
        if (agent.isPlayer > 0)
        {
            targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            seeker.StartPath(transform.position, targetPosition, OnPathComplete);
        }
    }

    /// <summary>
    /// Seeker callback. On an error the old path is kept, agent.pathing is set to 2 and the agent's
    /// movement is told to stop.
    /// </summary>
    public void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            //Reset the waypoint counter
            currentWaypoint = 0;
        }
        else
        {
            agent.pathing = 2;
            agent.movement.PathStop();
        }
    }

    public void UpdateTargetPosition()
    {
        // A point destination takes priority. Vector3.zero counts as "no point", so the object
        // destination is checked next.
        if (agent.finalDestPosition != Vector3.zero)
        {
            if(targetPosition != agent.finalDestPosition || rePath)
            {
                // Update Target
                targetPosition = agent.finalDestPosition;

                seeker.StartPath(transform.position, targetPosition, OnPathComplete);       
            }
        }
        else if(agent.finalDestObject != null)
        {
            // A moving destination object triggers a new path request on every tick in which its
            // position differs from the stored target.
            if(targetPosition != agent.finalDestObject.transform.position || rePath)
            {
                // Update Target
                targetPosition = agent.finalDestObject.transform.position;

                seeker.StartPath(transform.position, targetPosition, OnPathComplete);          
            }
        }
        else
        {
            // With no destination at all, clearing path makes FixedUpdate stop steering.
            path = null;
            targetPosition = Vector2.zero;
        }

        rePath = false;
    }

    //Update is called once per frame
    public void Update () {

        if (!gc.serverPlayer)
        {
            return;
        }

        if (agent.blockedByDoor != null)
        {
            agent.blockedByDoorTime += Time.deltaTime;

            // If the agent stays blocked by a door for more than 10 seconds, it drops the subgoals
            // of its first goal, picks a random far wander destination and clears the block.
            if (agent.blockedByDoorTime > 10f)
            {
                agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);

                agent.wanderFarDest = (Vector3)agent.gc.tileInfo.FindRandLocation(agent, false);

                agent.blockedByDoor = null;
            }
        }

        if(agent.confused)
        {
            confusedDirTime -= Time.deltaTime;
            if(confusedDirTime <= 0)
            {
                confusedDir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
                confusedDirTime = Random.Range(1f, 2.5f);
            }
        }
    }

    /// <summary>
    /// Squared distance in the XY plane only. It avoids a square root, so callers compare it
    /// against a squared radius.
    /// </summary>
    protected float XYSqrMagnitude(Vector3 a, Vector3 b)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        return dx * dx + dy * dy;
    }

    public void FixedUpdate()
    {

        if (!gc.serverPlayer)
        {
            return;
        }

        // With no path, pathing 0 or a blocking door, no force is applied. An idle non-player
        // agent stops its walking flag, and a blocking door gets ObjectCollide on every physics
        // step.
        if (path == null || agent.pathing == 0 || agent.blockedByDoor != null)
        {
            hasPath = false;

            if (agent.isPlayer == 0 && !agent.inCombat && !agent.dizzy)
            {
                agent.Networkwalking = false;
            }

            if (agent.blockedByDoor != null)
            {
                agent.blockedByDoor.ObjectCollide(agent, false);
            }

            //We have no path to move to, so exit this function
            return;
        }

        hasPath = true;

        // Clamps the index into [1, Count-1], skipping the path's first point. For example, with 5
        // points, index 7 becomes 4 and index 0 becomes 1.
        if(currentWaypoint >= path.vectorPath.Count)
        {
            currentWaypoint = path.vectorPath.Count - 1;
        }

        if(currentWaypoint <= 1)
        {
            currentWaypoint = 1;
        }

        //Check if we are close enough to the next waypoint
        //If we are, proceed to follow the next waypoint
        while (currentWaypoint < path.vectorPath.Count - 1) {

            float dist1 = XYSqrMagnitude(path.vectorPath[currentWaypoint], transform.position);

            if (dist1 < pickNextWaypointDist*pickNextWaypointDist) {

                lastFoundWaypointPosition = transform.position;

                lastFoundWaypointTime = Time.time;

                currentWaypoint++;

            } else {

                if (!agent.dizzy)
                {
                    agent.Networkwalking = false;
                }

                break;
            }

        }

        while (currentWaypoint < path.vectorPath.Count - 1)
        {


            float dist1 = XYSqrMagnitude(path.vectorPath[currentWaypoint], transform.position);

            // Players use 0.16 when running or when movementStyle is off, otherwise 0.32.
            // Non-players use double: 0.32 or 0.64. Squared, 0.32 gives 0.1024.
            if (agent.isPlayer > 0)
            {
                if (agent.tempRun || !GameController.gameController.movementStyle)
                {
                    pickNextWaypointDist = 0.16f;
                }
                else
                {
                    pickNextWaypointDist = 0.32f;
                }
            }
            else
            {
                if (agent.tempRun || !GameController.gameController.movementStyle)
                {
                    pickNextWaypointDist = 0.32f;
                }
                else
                {
                    pickNextWaypointDist = 0.64f;
                }
            }

            if (dist1 < pickNextWaypointDist * pickNextWaypointDist)
            {

                lastFoundWaypointPosition = transform.position;

                lastFoundWaypointTime = Time.time;

                currentWaypoint++;

            }
            else
            {

                if (!agent.dizzy)
                {
                    agent.Networkwalking = false;
                }

                break;
            }

        }



        //Direction to the next waypoint
        Vector3 dir = path.vectorPath[currentWaypoint] - transform.position;

        // Scaling z by 0.01 keeps depth differences from noticeably tilting the normalized
        // direction.
        dir = new Vector3(dir.x, dir.y, dir.z * 0.01f);

        Vector3 dirNor = dir.normalized;
        if (!agent.bouncy && !agent.dead && agent.melee.canMove)
        {
            string goalName = agent.brain.Goals[0].goalName;

            bool tempRunActive = false;

            // tempRun is ignored on a plain Patrol goal unless the agent is running or going back
            // to its position.
            if (agent.tempRun)
            {
                if(goalName == "Patrol" && !agent.runBackToPosition && !agent.goBackToPosition)
                {
                    tempRunActive = false;
                }
                else
                {
                    tempRunActive = true;
                }
            }

            // Confusion replaces the x and y of the steering direction, and therefore also the
            // heading computed below.
            if (agent.confused)
            {
                dirNor = new Vector3(confusedDir.x, confusedDir.y, dirNor.z);
            }

            if (goalName == "Follow" && agent.following != null)
            {
                // Within 2.56 of a slower leader, the follower uses the leader's current speed so
                // it matches its pace.
                if (Vector2.Distance(agent.tr.position, agent.following.tr.position) < 2.56f && agent.speedMax > agent.following.speedMax)
                {
                    rb.AddForce(dirNor * agent.following.GetCurSpeed());
                }
                else
                {
                    rb.AddForce(dirNor * agent.GetCurSpeed());
                }
            }
            // If not Follow
            else
            {
                // Half speed is used unless a run condition holds: alwaysRun, enraged, an active
                // tempRun, a run back on Patrol or Wander, a run back on CuriousObject with
                // ownerID above 0, or WanderFar.
                if (!agent.alwaysRun && !agent.enraged && !tempRunActive && !(goalName == "Patrol" && agent.runBackToPosition) && !(goalName == "CuriousObject" && agent.runBackToPosition && agent.ownerID > 0) && !(goalName == "Wander" && agent.runBackToPosition) && goalName != "WanderFar")
                {
                    rb.AddForce(dirNor * (agent.GetCurSpeed() / 2f));
                }
                else
                {
                    rb.AddForce(dirNor * agent.GetCurSpeed());
                }
            }
        }

        // This is set even when no force was applied because the agent was bouncy, dead or unable
        // to move.
        agent.Networkwalking = true;

        // Heading in degrees from atan2. For example, direction (0,1) gives 90 and (-1,0) gives
        // 180.
        float heading = Mathf.Atan2(dirNor.normalized.y, dirNor.normalized.x) * Mathf.Rad2Deg;
        Quaternion desired = Quaternion.Euler(0, 0, heading);

        if (!agent.turning)
        {
            tr.rotation = Quaternion.Slerp(tr.rotation, desired, Time.deltaTime * 10);
        }

        // Arrival: at the last waypoint and within the unsquared radius of the target, the path is
        // cleared until UpdateTargetPosition requests another.
        if (currentWaypoint >= path.vectorPath.Count - 1 && Vector2.Distance(agent.tr.position, targetPosition) < pickNextWaypointDist)
        {
            path = null;

            if (!agent.dizzy)
            {
                agent.Networkwalking = false;
            }
            return;
        }
    }
}
