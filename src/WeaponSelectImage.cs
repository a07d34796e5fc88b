using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// One slot of the weapon wheel. Images are sorted by curPos, which cycles from -4 to 4 across 9
/// slots.
/// </summary>
public class WeaponSelectImage : MonoBehaviour, System.IComparable<WeaponSelectImage> {
	//Holds the new weapon selection pop up window
	
	//Components
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public Agent agent;
	
	public Image image;
	public Text myText;
	
	//References
	public InvItem item;
	public Transform parentTr;
	public CanvasGroup canvasGroup;
	public CanvasGroup parentCanvasGroup;
	
	//Position Variables
	public float offsetX;
	
	//This moves from -4 to 4
	public int curPos;

	public static int weaponSelectNumTotal;
	public int weaponSelectNum;
	
	public bool isActive;
	public float timeLeft;
	public float defaultTime;
	
	//Prevent start from being called multiple times, since we're readding via pool
	bool realStarted;
	
	// Use this for initialization
	void Start () {
		gc = GameController.gameController;
		StartCoroutine(YieldUntilMultStart());
	}

	/// <summary>
	/// Setup waits until game events have started, so that multiplayer state exists first.
	/// </summary>
	IEnumerator YieldUntilMultStart() {
		while (!gc.gameEventsStarted) {
			yield return null;
		}

		RealStart();
	}

	public void RealStart () {
		realStarted = true;
		
		//Components
		tr = transform;
		go = gameObject;
		
		image = GetComponent<Image>();
		myText = GetComponentInChildren<Text>();
		canvasGroup = GetComponent<CanvasGroup>();
		
		//Keeps track of itself by name
		parentTr = tr.parent.transform;
		
		//The canvasGroup Holds the Weapon Select Names
		parentCanvasGroup = parentTr.GetComponent<CanvasGroup>();
		parentCanvasGroup.alpha = 0;
		
		//Same for all agents
		if (name == "WeaponSelectImage1") {
			weaponSelectNum = 0;
		}
		
		if (name == "WeaponSelectImage2") {
			weaponSelectNum = 1;
		}
		
		if (name == "WeaponSelectImage3") {
			weaponSelectNum = 2;
		}
		
		if (name == "WeaponSelectImage4") {
			weaponSelectNum = 3;
		}
		
		if (name == "WeaponSelectImage5") {
			weaponSelectNum = 4;
		}
		
		if (name == "WeaponSelectImage6") {
			weaponSelectNum = 5;
		}
		
		if (name == "WeaponSelectImage7") {
			weaponSelectNum = 6;
		}
		
		if (name == "WeaponSelectImage8") {
			weaponSelectNum = 7;
		}
		
		if (name == "WeaponSelectImage9") {
			weaponSelectNum = 8;
		}
		
		// Starting positions run from -3 for image 1 to 5 for image 9. The first press of SelectUp
		// or SelectDown moves the last slot back into the -4 to 4 range.
		curPos = weaponSelectNum - 3;
		
		weaponSelectNumTotal++;

		//Enough room for uploading in bigger games
		if (gc.coopMode || gc.multiplayerMode) {
			defaultTime = .8f;
		} else {
			defaultTime = .16f;
		}
	}
	
	public int CompareTo(WeaponSelectImage myWSL) {
		if (curPos > myWSL.curPos) {
			return 1;
		} else if (curPos < myWSL.curPos) {
			return -1;
		}
		return 0;
	}

	//Called from NonClickableGUI which handles images on UI
	public void SwitchImage() {
		image.sprite = item.itemIcon;
	}
	
	public void SelectUp() {
		timeLeft = defaultTime;
		SlowTime();
		
		isActive = true;
		
		// Wraps around from 4 to -4 and snaps into place, so the image doesn't slide across the
		// whole wheel.
		if (curPos == 4) {
			curPos = -4;
			//Avoid the delay (to allow smooth lerping again)
			tr.localPosition = new Vector3(GetCorrectXPos(), 1.28f, 0);
		} else {
			curPos++;
		}
	}
	
	public void SelectDown() {
		timeLeft = defaultTime;
		SlowTime();
		
		isActive = true;
		
		if (curPos == -4) {
			curPos = 4;
			//Avoid the delay (to allow smooth lerping again)
			tr.localPosition = new Vector3(GetCorrectXPos(), 1.28f, 0);
		} else {
			curPos--;
		}
	}

	//Slow down main time scale
	public void SlowTime() {
		// Time is slowed only in single player. coopMode and multiplayerMode also get the longer
		// 0.8 second display.
		if (!gc.coopMode && !gc.multiplayerMode) {
			gc.mainTimeScale = 0.2f;
		}
	}

	//Restore main time scale
	public void SpeedUpTime() {
		if (agent.mainGUI.CanSpeedUpSpecialCase()) {
			gc.mainTimeScale = gc.selectedTimeScale;
		}
	}
	
	public float GetCorrectXPos() {
		// Each slot is 80 units apart, for example curPos -2 is at x = -160.
		return (curPos * 80);
	}


	void LateUpdate() {
		if (!gc.gameEventsStarted || !realStarted || !gc.loadComplete) {
			return;
		}

		//Only update the parent position
		if (weaponSelectNum == 0) {
			// Raises the wheel for agents with a larger sprite. At scale 1 the extra term is 0.
			parentTr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 1.28f + (agent.agentSpriteTransform.localScale.x / (1.6f) - 0.625f), agent.tr.position.z);
		}
	}
	
	void Update() {
		if (!gc.gameEventsStarted || !realStarted) {
			return;
		}

		if (!realStarted) {
			RealStart();
		}

		//If you hit pauseeeee
		if (Time.timeScale != 0 && gc.gameEventsStarted && realStarted) {
			//Bounce around - Deltatime with Lerp is bad!
			offsetX = Mathf.Lerp(tr.localPosition.x, GetCorrectXPos(), 0.2f * (Time.deltaTime * 1 / Time.timeScale) * 60);
			Vector3 offsetVector = new Vector3(offsetX, 0.8f, agent.tr.position.z);
			tr.localPosition = offsetVector;
			
			//Got fancy - farther away = harder to see, so this calculation makes it visible even further away
			float somethingTemp = 0.0f;
			// More weapons make the fade gentler. With one weapon, alpha reaches 0 at x ≈ 67, and
			// beyond that the value goes negative, which the canvas clamps.
			if (agent.inventory.weaponList.Count == 1) {
				somethingTemp = 0.015f;
			} else if (agent.inventory.weaponList.Count < 4) {
				somethingTemp = 0.007f;
			} else if (agent.inventory.weaponList.Count >= 4 && agent.inventory.weaponList.Count <= 5) {
				somethingTemp = 0.0045f;
			} else {
				somethingTemp = 0.00375f;
			}
			canvasGroup.alpha = 1 - Mathf.Abs(tr.localPosition.x) * somethingTemp;
			
			//Display count if selected
			if (isActive && item != null) {
				if (item.invItemName == "Fist") {
					myText.text = string.Empty;
				} else {
					myText.text = item.invItemCount.ToString();
				}
			}

			//Timer
			//Only the first image handles the timer and the fading
			if (weaponSelectNum == 0) {
				if (timeLeft > 0) {
					timeLeft -= Time.deltaTime;
					if (agent.dead) {
						timeLeft = 0;
					}
					if (timeLeft <= 0 && isActive) {
						isActive = false;
						SpeedUpTime();
					}
				} 
				
				if (!isActive) {
					if (parentCanvasGroup.alpha > 0) {
						parentCanvasGroup.alpha -= 0.15f;
					}
					if (parentCanvasGroup.alpha < 0) {
						parentCanvasGroup.alpha = 0;
					}
				} else {
					if (parentCanvasGroup.alpha < 1) {
						parentCanvasGroup.alpha += 0.25f;
					}
					
					if (parentCanvasGroup.alpha > 1) {
						parentCanvasGroup.alpha = 1;
					}
				}
			}
		}
	}
}
