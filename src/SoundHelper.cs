/*
 * Manages one pooled sound object for as long as it plays. It joins gc.soundHelperList on enable
 * and leaves it on disable. While playing it follows a playfield object, fades its volume out or
 * in, and counts down the clip's remaining time, recycling its own object when a non-looping clip
 * ends. OnEnable resets every per-play field to its default, so the caller must set them for a new
 * sound after the object is enabled.
 */
using UnityEngine;

public class SoundHelper : MonoBehaviour {
	public GameController gc;
	public AudioSource audioSource;
	public GameObject go;
	public Transform tr;
	public bool twoDSound = false;
	public bool noSlowdown = false;
	public float originalPitch;

	public string clipName;
	public PlayfieldObject playfieldObject;

	/// <summary>
	/// A negative value means no fade-out is running; zero or more counts elapsed fade ticks up to
	/// 10.
	/// </summary>
	public float fadeOut = -1;
	public bool fadeIn = false;
	public float delayBeforeOthersCanPlay = 0;
	/// <summary>
	/// -1 means no countdown is running; any other value is the remaining play time in seconds.
	/// </summary>
	public float clipLength = -1;
	public int clipTicks = 0;
	public float currentTime = 0;

	public bool looping = false;
	public bool stopOnDeath = false;

	public string playOnEnd;
	public string playOnStop;
	public float playOnEndTime = 0;

	public float originalVol;

	void Awake() {
		audioSource = GetComponent<AudioSource>();
		go = gameObject;
		tr = transform;
		gc = GameController.gameController;
	}

	void OnEnable() {
		twoDSound = false;
		noSlowdown = false;
		originalPitch = 1;

		clipName = string.Empty;
		playfieldObject = null;

		fadeOut = -1;
		delayBeforeOthersCanPlay = 0;
		clipLength = -1;
		clipTicks = 0;
		currentTime = 0;

		looping = false;
		stopOnDeath = false;

		audioSource.maxDistance = 25f;

		gc.soundHelperList.Add(this);

		playOnEnd = string.Empty;
		playOnStop = string.Empty;
		playOnEndTime = 0;
		fadeIn = false;
		originalVol = 1;
	}

	void OnDisable() {
		gc.soundHelperList.Remove(this);
	}

	void FixedUpdate() {
		// Counts down in seconds; when it crosses zero, playOnEnd is played on the same playfield
		// object, unless a fade-out is running or the object is inactive.
		if (playOnEndTime > 0) {
			playOnEndTime -= Time.deltaTime;
			if (playOnEndTime <= 0) {
				if (fadeOut < 0 && gameObject.activeSelf)
					gc.audioHandler.Play(playfieldObject, playOnEnd);
			}
		}
	}

	void Update() {
		// Divides by timeScale to measure real time: at timeScale 0.5, a 0.01 s scaled step counts
		// as 0.02 s. After 0.1 real seconds the clip leaves soundsPlayingRecently. While paused it
		// is skipped, which avoids dividing by zero.
		if (currentTime < .1f && Time.timeScale != 0) {
			currentTime += Time.deltaTime * (1f / Time.timeScale);
			if (currentTime >= .1f) {
				gc.audioHandler.soundsPlayingRecently.Remove(clipName);
			}
		}

		if (playfieldObject != null) {
			tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y, 0);

			if (gc.splitScreen) {
				float distToPlayer1 = Vector3.Distance(gc.playerAgent.tr.position, tr.position);
				float distToPlayer2 = Vector3.Distance(gc.playerAgent2.tr.position, tr.position);

				// Example: player 2 at (10,0), player 1 at (0,0) and the sound at (12,1); the
				// sound moves to (2,1).
				if (distToPlayer2 < distToPlayer1) {
					// Convert positions to be relative to player 1 and to be in the same place relative to player 1
					float offsetX = tr.position.x - gc.playerAgent2.tr.position.x;
					float offsetY = tr.position.y - gc.playerAgent2.tr.position.y;

					tr.position = new Vector3(gc.playerAgent.tr.position.x + offsetX, gc.playerAgent.tr.position.y + offsetY, 0);
				}
			}
		}

		if (fadeOut >= 0) {
			float realSFXVolume = 1;
			if (gc.debugMode)
				realSFXVolume *= .8f;
			else
				realSFXVolume *= gc.SFXVolume / 100;
			
			// Removes 0.1 of the effective SFX volume per sixtieth of a second, scaled by the SFX
			// setting (or 0.8 in debug mode). fadeOut gains 60 per second, so Stop is called after
			// about a sixth of a second.
			audioSource.volume -= realSFXVolume * Time.deltaTime * 60 * .1f;
			fadeOut += Time.deltaTime * 60; // 10 ticks
			if (fadeOut >= 10) {
				gc.audioHandler.Stop(playfieldObject, clipName);
			}
		} else if (fadeIn) {
			float realSFXVolume = 1;
			if (gc.debugMode)
				realSFXVolume *= .8f;
			else
				realSFXVolume *= gc.SFXVolume / 100;

			// Rises at the same rate as the fade-out, then clamps at originalVol and ends the
			// fade-in.
			audioSource.volume += realSFXVolume * Time.deltaTime * 60 * .1f;
			if (audioSource.volume >= originalVol) {
				fadeIn = false;
				audioSource.volume = originalVol;
			}
		}

		if (delayBeforeOthersCanPlay > 0) {
			delayBeforeOthersCanPlay -= Time.deltaTime;
		}

		if (clipLength != -1) {
			// 2D and noSlowdown sounds count down in real time and do not count while paused. All
			// other sounds count in scaled game time.
			if (noSlowdown || twoDSound) {
				if (Time.timeScale != 0)
					clipLength -= Time.deltaTime * (1f / Time.timeScale);
			} else {
				clipLength -= Time.deltaTime;
			}
			if (clipLength <= 0) {
				// A looping clip restarts its countdown from the clip's full length. A finished
				// one-shot clip is removed from both audio lists before its object is recycled.
				if (looping) {
					clipLength = audioSource.clip.length;
				} else {
					clipLength = -1;
					gc.audioHandler.soundsPlaying.Remove(clipName);
					gc.audioHandler.soundsPlayingRecently.Remove(clipName);

					go.Recycle();
				}
			}
		}
		clipTicks++;
	}
}
