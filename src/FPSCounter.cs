/*
 * Averages frames per second over roughly quarter-second windows and writes the whole-number value
 * to this object's Text, but only while the GameController's showFPS flag is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
	private GameController gc;

	private float frameCount = 0f;
	private float dt = 0f;
	private float fps = 0f;
	private float updateRate = 4.0f;
	
	private Text myText;

	public int myFPS;

	private void Start()
	{
		gc = GameController.gameController;
		myText = GetComponent<Text>();
		if(!gc.showFPS)
		{
			myText.text = string.Empty;
		}
	}
	
	private void Update()
	{
		frameCount++;
		dt += Time.deltaTime;
		if ( dt > 1.0f / updateRate )
		{
			fps = frameCount / dt ;
			frameCount = 0;
			// Subtracting the window keeps the overshoot, so 15 frames over 0.26 s gives fps ≈
			// 57.7 and leaves 0.01 s for the next window.
			dt -= 1.0f / updateRate;
		}
		myFPS = (int)fps;

		if(gc.showFPS)
		{
			myText.text = "" + myFPS + "";
		}
	}
}
