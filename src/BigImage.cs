/*
 * Holds the child Text and Image that Awake finds by name, plus a linked playfield object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigImage : MonoBehaviour
{
	public Image myImage;

	public Text myText;

	public PlayfieldObject otherObject;

	private void Awake()
	{
		myText = transform.FindChild("Text").GetComponent<Text>();
		myImage = transform.FindChild("Image").GetComponent<Image>();
	}

	private void Start()
	{
	}
}
