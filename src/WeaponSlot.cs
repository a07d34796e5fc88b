using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class WeaponSlot : MonoBehaviour {
	
	private GameController gc;
	public InvItem item;
	//Reference
	private Agent agent;
	
	public InvDatabase database;
	
	public InvInterface invInterface;
	
	// Toggle Menu Button Image (set at Start)
	private Image itemImage;
	
	private Text countText;
	
	private int previousCount;

	void Awake() {
		//References for image and text
		itemImage = transform.GetChild(0).GetComponent<Image>();
		countText = transform.GetChild(1).GetComponent<Text>();
	}

	void Start () {
		//NonClickableGUI manages stuff
		agent = transform.GetComponentInParent<NonClickableGUI>().agent;
		
		//Inventory
		database = agent.GetComponent<InvDatabase>();
		
		invInterface = agent.mainGUI.invInterface;
	}

	/// <summary>
	/// A two-frame white flash that then returns to red.
	/// </summary>
	public IEnumerator itemCountFlash() {
		countText.color = Color.white;
		yield return null;
		yield return null;
		countText.color = Color.red;
	}
	
	void Update() {
		if (database.equippedWeapon != null) {
			item = database.equippedWeapon;
			itemImage.enabled = true;
			itemImage.sprite = item.itemIcon;
			if (item.itemType == "WeaponProjectile" || item.itemType == "WeaponThrown" || item.itemType == "WeaponMelee") {
				//No count text to fist
				if (item.invItemName != "Fist") {
					if (item.invItemCount != previousCount || !countText.enabled) {
						countText.text = item.invItemCount.ToString();
					}
					
					//Not fist
					countText.enabled = true;
					
					//red text and bigger font show low ammo
					if (item.lowCountThreshold >= item.invItemCount) {
						countText.color = Color.red;
						countText.rectTransform.localScale = new Vector3(0.2f, 0.2f, 1);
						//Flash once every time it drops
						if (item.invItemCount < previousCount) {
							StartCoroutine(itemCountFlash());
						}
					} else {
						countText.color = Color.white;
						countText.rectTransform.localScale = new Vector3(0.15f, 0.15f, 1);
					}
				} else {
					countText.enabled = false;
				}
			} else {
				countText.enabled = false;
			}
			
			
			// Set after the comparisons above, so a drop is detected within the same frame.
			previousCount = item.invItemCount; //Set once per frame
		} else {
			item = null;
			itemImage.enabled = false;
			countText.enabled = false;
		}
	}
}
