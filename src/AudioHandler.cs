using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Plays the game's sounds for the objects that make them. Nothing is heard here: it keeps which
/// clips are playing, on which object, and for how long a clip counts as just started.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	private GameController gc;

	public List<string> soundsPlaying = new List<string>();
	public List<string> soundsPlayingRecently = new List<string>();
	public bool stopThreeDSounds;

	// Which object each playing clip belongs to, and when it started (in frames).
	public List<PlayfieldObject> soundSources = new List<PlayfieldObject>();
	public List<int> soundStartFrames = new List<int>();

	public int justStartedFrames = 10;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void Play(PlayfieldObject playfieldObject, string clipName)
	{
		Play(playfieldObject, clipName, NetworkInstanceId.Invalid, false);
	}

	public void Play(PlayfieldObject playfieldObject, string clipName, NetworkInstanceId cameFromClient)
	{
		Play(playfieldObject, clipName, cameFromClient, false);
	}

	/// <summary>
	/// Starts the clip on the object. A clip that the server plays for an agent is sent on to the
	/// clients unless it came from one (fromServer marks a call that the network already relayed).
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName, NetworkInstanceId cameFromClient, bool fromServer)
	{
		if (clipName == null || clipName == string.Empty)
			return;

		soundsPlaying.Add(clipName);
		soundsPlayingRecently.Add(clipName);
		soundSources.Add(playfieldObject);
		soundStartFrames.Add(Time.frameCount);

		if (gc.multiplayerMode && gc.serverPlayer && !fromServer && playfieldObject != null && playfieldObject.playfieldObjectType == "Agent")
		{
			Agent agent = (Agent)playfieldObject;
			agent.objectMult.CallRpcPlayAudioPlayer(clipName, cameFromClient);
		}
	}

	public bool JustStartedPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = soundsPlaying.Count - 1; i >= 0; i--)
		{
			if (soundsPlaying[i] == clipName && soundSources[i] == playfieldObject)
				return Time.frameCount - soundStartFrames[i] < justStartedFrames;
		}

		return false;
	}

	public void Stop(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = soundsPlaying.Count - 1; i >= 0; i--)
		{
			if (soundsPlaying[i] == clipName && soundSources[i] == playfieldObject)
				RemoveAt(i);
		}
	}

	/// <summary>
	/// A fade out ends in the clip stopping.
	/// </summary>
	public void Fade(PlayfieldObject playfieldObject, string clipName)
	{
		Stop(playfieldObject, clipName);
	}

	public void StopOnClients(PlayfieldObject playfieldObject, string clipName)
	{
		Stop(playfieldObject, clipName);

		if (gc.multiplayerMode && playfieldObject != null)
			gc.playerAgent.objectMult.CallRpcStopAudio(playfieldObject.objectNetID, clipName);
	}

	public void StopSoundsOnDeath(Agent agent)
	{
		for (int i = soundsPlaying.Count - 1; i >= 0; i--)
		{
			if (soundSources[i] == agent)
				RemoveAt(i);
		}
	}

	public void StopAllSounds()
	{
		soundsPlaying.Clear();
		soundsPlayingRecently.Clear();
		soundSources.Clear();
		soundStartFrames.Clear();
	}

	/// <summary>
	/// Frozen frames don't count towards a clip having just started.
	/// </summary>
	public void AccountForFreezeFrames(int numFrames)
	{
		for (int i = 0; i < soundStartFrames.Count; i++)
			soundStartFrames[i] += numFrames;
	}

	private void RemoveAt(int i)
	{
		soundsPlayingRecently.Remove(soundsPlaying[i]);
		soundsPlaying.RemoveAt(i);
		soundSources.RemoveAt(i);
		soundStartFrames.RemoveAt(i);
	}
}
