/*
 * Keeps a row of equipped-item slot objects under this transform for one agent and lays them out
 * every frame. The Add methods instantiate the prefab, parent it here at 0.9 scale, increment
 * slotsFilled and append it to myBuffs. The Remove methods take the slot out of myBuffs and
 * destroy it. LateUpdate places each entry in list order, but only after gc.gameEventsStarted is
 * set and RealStart has run, because RealStart supplies the agent from the parent NonClickableGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuffDisplay : MonoBehaviour {

	GameController gc;
	
	
	public Agent agent;
	
	public GameObject equippedItemSlotPrefab;
	
	public GameObject myArmorSlot;
	public GameObject myArmorHeadSlot;
	public GameObject mySpecialAbilitySlot;
	
	public EquippedItemSlot specialAbilitySlot;
	
	public int slotsFilled = 0;
	
	bool realStarted;
	
	public List<GameObject> myBuffs = new List<GameObject>();
	
	void Awake () {
	
		gc = GameController.gameController;
	}
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	public void RealStart () {
		realStarted = true;
		
		agent = transform.GetComponentInParent<NonClickableGUI>().agent;
	}

	static Dictionary<string, int> iconTexturesStanding;
	
	static Dictionary<string, int> iconTexturesLabel;
	
	
	public void AddSpecialAbility () {
		Vector2 position = new Vector2(100f, 100f);
		GameObject buff = (GameObject) GameObject.Instantiate(equippedItemSlotPrefab, position, transform.rotation) as GameObject;
		buff.name = "SpecialAbilitySlot";
		mySpecialAbilitySlot = buff;
		specialAbilitySlot = mySpecialAbilitySlot.GetComponent<EquippedItemSlot>();
		buff.transform.SetParent(transform);
		buff.transform.localScale = new Vector3(.9f, .9f, 1f);
		slotsFilled++;
		
		myBuffs.Add(buff);
	}
	
	public void RemoveSpecialAbility() {
		slotsFilled--;
		myBuffs.Remove(mySpecialAbilitySlot);
		Destroy(mySpecialAbilitySlot);
	}
	
	
	public void AddArmor (string armorType) {
		if(!gc.loadComplete) {
			// While gc.loadComplete is false, creation waits one frame in the coroutine, which
			// then builds the slot whether or not loading has finished.
			StartCoroutine(AddArmorWait (armorType));
		}
		else {
			AddArmor2 (armorType);
		}
	}
	
	public IEnumerator AddArmorWait (string armorType) {
		yield return null;
		AddArmor2 (armorType);	
	}
	
	public void AddArmor2(string armorType) {
		Vector2 position = new Vector2(100f, 100f);
		GameObject buff = (GameObject) GameObject.Instantiate(equippedItemSlotPrefab, position, transform.rotation) as GameObject;
		// Any other armorType still creates, parents and counts a slot, but keeps no reference to
		// it in myArmorSlot or myArmorHeadSlot.
		switch(armorType) {
			case "Armor":
			buff.name = "ArmorSlot";
			myArmorSlot = buff;
			break;
			case "ArmorHead":
			buff.name = "ArmorHeadSlot";
			myArmorHeadSlot = buff;
			break;
		}
		
		buff.transform.SetParent(transform);
		buff.transform.localScale = new Vector3(.9f, .9f, 1f);
		
		slotsFilled++;
		
		myBuffs.Add(buff);
	}
	
	public void RemoveArmor(string armorType) {
		switch(armorType) {
			case "Armor":
			myBuffs.Remove(myArmorSlot);
			Destroy(myArmorSlot);
			break;
			case "ArmorHead":
			myBuffs.Remove(myArmorHeadSlot);
			Destroy(myArmorHeadSlot);
			break;
		}
		slotsFilled--;
	}
	
	public void AddStatusEffect () {
		slotsFilled--;
	
	}
	
	public void RemoveStatusEffect () {
		slotsFilled--;
	}
	
	void LateUpdate () {
		if(!gc.gameEventsStarted || !realStarted) {
			return;
		}
		
		float startX = 0f;
		float startY = 0f;
		//player 1's items appear to the right, player 2's items appear to the left
		if(agent.isPlayer == 1) {
			startX = -814f;
			startY = 434f;
		}
		else if (agent.isPlayer == 2) {
			startX = 253f;
			startY = 434f;
		}
		
		// For player 1 the first slot gets x = -814 + 2 * 80 = -654 and the next -574. Every slot
		// has y = 434, since rowCounter stays 0.
		int buffCounter = 2;
		int rowCounter = 0;
		GameObject slot;
		if(agent.isPlayer == 1) {
			for(int i = 0; i < myBuffs.Count; i++) {
				slot = myBuffs[i];
				slot.transform.localPosition = new Vector2 (startX + buffCounter * 80f, startY + rowCounter * 80f);
				
				buffCounter++;
			}
		}
		//mirrored for enemy
		else {
			// Other agents fill leftwards from index -1. For player 2 the first slot is at x = 253
			// - 80 = 173 and the next at 93.
			buffCounter = -1;
			for (int i = 0; i < myBuffs.Count; i++) {
				slot = myBuffs[i];
				slot.transform.localPosition = new Vector2 (startX + buffCounter * 80f, startY + rowCounter * 80f);
			
				buffCounter--;
			}
		}
		
	}
	

}
