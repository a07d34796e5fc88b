/*
 * Requests a path from this object to a noise's position and, when the search returns, counts it
 * on the noise, recording the parent agent only if the path succeeded.
 */
using UnityEngine;
using Pathfinding;

public class NoiseSeeker : MonoBehaviour
{
	private Seeker seeker;
	private Path path;
	private Noise noise;
	private Agent agent;

	public NoiseSeeker()
	{
	}

	private void Awake ()
	{
		seeker = GetComponent<Seeker>();
		agent = transform.parent.GetComponent<Agent>();
	}

	public void Seek (Noise myNoise)
	{
		noise = myNoise;
		seeker.StartPath(transform.position, noise.tr.position, OnPathComplete);
	}

	public void OnPathComplete (Path p)
	{
		if(!p.error)
		{
			noise.numPathsMade += 1;
			noise.agentsHeard.Add(agent);
			noise.timeLeft = 1.1f;
		}
		else
		{
			noise.numPathsMade += 1;
		}

		// Resets the noise's state once the paths made match its number of hearing agents.
		if(noise.numPathsMade == noise.numAgentsHeard)
		{
			noise.state = 0;
		}
	}
}
