/*
 * Replaces this spawner with a dropped item. spawn instantiates the item prefab at the spawner's x
 * and y, builds an InvItem from the given name and itemCount, and copies the spawner's ownership,
 * chunk and scenario fields onto it. In multiplayer it spawns the item on the network server, then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerItem : Spawner
{
	public int itemCount = 1;

	// Use this for initialization
	void Start () {
		spawnerType = "Item";
	}
	
	public override void spawn (string itemName) {
		
		Vector3 origPosition = new Vector3(transform.position.x, transform.position.y, -0.8f);
		GameObject clone = (GameObject)Instantiate(loadLevel.itemPrefab, origPosition, Quaternion.Euler (0, 0, 0));
		Item item = clone.GetComponent<Item> ();

		// Sprite lives two children deep under the prefab root.
		tk2dSprite itemSprite = clone.transform.GetChild (0).transform.GetChild (0).GetComponent<tk2dSprite> ();


		clone.transform.parent = gc.itemsNest.transform;
		clone.name = itemName + " (" + item.UID + ")";

		InvItem cloneItem = new InvItem ();
		cloneItem.invItemName = itemName;
		cloneItem.invItemCount = itemCount;
		// A count of 0 becomes 1; other values pass through unchanged.
		if (cloneItem.invItemCount == 0) {
			cloneItem.invItemCount = 1;
		}
		cloneItem.ItemSetup (false);

		item.invItem = cloneItem;
		item.NetworkitemName = itemName;
		gc.spawnerMain.SpawnItemSprite (cloneItem, itemSprite);
		itemSprite.transform.localPosition = Vector3.zero;

		// Owner is copied only when the item type set up by ItemSetup allows one.
		if (item.invItem.canHaveStartingOwner) {
			item.startingOwner = ownedByID;
		}
		item.NetworkstartingChunk = startingChunk;
		item.NetworkstartingPosition = transform.position;
		item.scenarioChoice = scenarioChoice;
		item.important = important;
		item.extraVar = extraVar;

		if (gc.scaledDown) {
			item.tr.localScale = new Vector3 (0.66f, 0.66f, 1);
		}

		if (gc.multiplayerMode) {
			NetworkServer.Spawn (clone);
		}
		spawned = true;
		Destroy (gameObject);
	}

	void Update () {
		
	}
}
