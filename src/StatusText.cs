/*
 * Keeps a pooled text label positioned above a playfield object every frame, stacked by
 * textOffset. DestroyMe drops it from the controller's list and returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Code for the status text over every player
public class StatusText : MonoBehaviour {
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public Text myText;
	public PlayfieldObject playfieldObject;
	public int textOffset;
	public Animator animator;
	public Canvas canvas;

	void OnEnable () {
		gc = GameController.gameController;
		myText = GetComponentInChildren<Text> ();
		tr = transform;
		go = gameObject;
		animator = GetComponent<Animator>();
		canvas = GetComponent<Canvas>();
	}

	void OnDisable () {
		// Resets the scale, so a recycled label starts at normal size.
		tr.localScale = new Vector3(1,1,1);
	}

	void Start () {
		canvas.overrideSorting = true;
		canvas.sortingOrder = 5;
	}

	public void DestroyMe () {
		gc.statusTextList.Remove (this);
		go.Recycle ();
	}

	void LateUpdate () {
		// Example: with textOffset 0 and sprite scale 1, the label sits 0.12 above the object,
		// since 1/1.6 - 0.625 is 0. Each textOffset step adds 0.52, and bigger sprites push it
		// higher.
		Vector3 statusTextPos =
			new Vector3 (playfieldObject.tr.position.x, playfieldObject.tr.position.y + 0.12f + 0.52f * textOffset + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f),
			            playfieldObject.tr.position.z);
		tr.position = statusTextPos;
	}
}
