using UnityEngine;

/// <summary>
/// The Fader's animation clip "FadeCutscene", as far as the game hears of it: once the screen has
/// faded out (half a second at speed 1), the clip's event calls the Fader's SkipCinematic.
/// </summary>
public class FaderClips : MonoBehaviour
{
	public float fadeCutsceneLength = 0.5f;
	Animator animator;
	float playedTime;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		if (!animator.playing || animator.currentState != "FadeCutscene")
		{
			playedTime = 0f;
			return;
		}

		playedTime += Time.unscaledDeltaTime * animator.speed;

		if (playedTime >= fadeCutsceneLength)
		{
			animator.Stop();
			SendMessage("SkipCinematic");
		}
	}
}
