/*
 * Turns this spawner into a light whose form depends on gc.lightingType. "Full" instantiates
 * lightReal2Prefab and sets a networked colour and size, "Med" instantiates lightRealPrefab and
 * sets a Unity Light's colour and range, and any other setting creates nothing. Awake fills a
 * fixed palette that spawn picks from by light name. Every created light is added to
 * gc.lightRealsAmbientList and, in multiplayer, spawned on the network server before the spawner
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerLight : Spawner
{

	/// <summary>
	/// Used only in "Full" mode, where 0 is replaced by 2 and written back to this field.
	/// </summary>
	public int lightSize;

	private Color32 defaultColor;
	private Color32 labColor;
	private Color32 homeColor;
	private Color32 whiteColor;
	private Color32 redColor;
	private Color32 pinkColor;
	private Color32 purpleColor;
	private Color32 blueColor;
	private Color32 cyanColor;
	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
		spawnerType = "Light";
		defaultColor = new Color32 (161, 161, 161, 105);

		labColor = new Color32 (0, 213, 255, 105);
		labColor = new Color32 (0, 213, 255, 64);
		labColor = new Color32 (64, 224, 255, 180);

		homeColor = new Color32 (129, 67, 0, 149);
		homeColor = new Color32 (227, 163, 23, 149);
		homeColor = new Color32 (199, 174, 120, 60);
		homeColor = new Color32 (199, 174, 120, 160);

		whiteColor = new Color32 (255, 255, 255, 120);
		redColor = new Color32 (159, 0, 0, 200);
		pinkColor = new Color32 (159, 0, 148, 200);
		purpleColor = new Color32 (111, 0, 159, 200);
		blueColor = new Color32 (62, 62, 255, 200);
		cyanColor = new Color32 (0, 113, 159, 200);
	
	}

	public override void spawn (string lightRealName) {

		Vector3 origPosition = new Vector3(transform.position.x, transform.position.y, -0.5f);
		GameObject clone = null;
		if (gc.lightingType == "Full") {
			clone = (GameObject)Instantiate(gc.spawnerMain.lightReal2Prefab, origPosition, Quaternion.Euler (0, 0, 0));
		} else if (gc.lightingType == "Med") {
			clone = (GameObject)Instantiate(gc.spawnerMain.lightRealPrefab, origPosition, Quaternion.Euler (0, 0, 0));
		} else {
			// Returning here skips setting spawned and skips Destroy, so the spawner object stays
			// in the scene.
			return;
		}
		LightReal lightReal = clone.GetComponent<LightReal> ();

		clone.name = lightRealName + " (" + lightReal.lightRealID + ")";
		lightReal.transform.parent = gc.lightsNest.transform;
		lightReal.startingChunk = startingChunk;

		gc.lightRealsAmbientList.Add (lightReal);

		if (gc.lightingType == "Full") {
			// Read only by the OfficeLight branch.
			Light2D.LightSprite lightSprite = lightReal.GetComponentInChildren<Light2D.LightSprite> ();
			if (lightSize == 0) {
				lightSize = 2;
			}
			lightReal.NetworklightSize = lightSize;
			// Names with no branch keep the prefab's colour. OfficeLight sets the sprite's colour
			// directly instead of the networked colour field.
			if (lightRealName == "DefaultLight") {
				lightReal.NetworklightReal2Color = defaultColor;
			} else if (lightRealName == "RedLight") {
				lightReal.NetworklightReal2Color = redColor;
			} else if (lightRealName == "WhiteLight") {
				lightReal.NetworklightReal2Color = whiteColor;
			} else if (lightRealName == "PinkLight") {
				lightReal.NetworklightReal2Color = pinkColor;
			} else if (lightRealName == "BlueLight") {
				lightReal.NetworklightReal2Color = blueColor;
			} else if (lightRealName == "PurpleLight") {
				lightReal.NetworklightReal2Color = purpleColor;
			} else if (lightRealName == "CyanLight") {
				lightReal.NetworklightReal2Color = cyanColor;
			} else if (lightRealName == "LabLight") {
				lightReal.NetworklightReal2Color = labColor;
			} else if (lightRealName == "HomeLight") {
				lightReal.NetworklightReal2Color = homeColor;
			} else if (lightRealName == "KitchenLight") {
				lightReal.NetworklightReal2Color = whiteColor;
			} else if (lightRealName == "OfficeLight") {
				lightSprite.Color = whiteColor;
			} else if (lightRealName == "HospitalLight") {
				lightReal.NetworklightReal2Color = whiteColor;
			} else if (lightRealName == "BankLight") {
				lightReal.NetworklightReal2Color = whiteColor;
			} else if (lightRealName == "GraveyardLight") {
				lightReal.NetworklightReal2Color = cyanColor;
			}
		} else if (gc.lightingType == "Med") {
			Light lightComponent = lightReal.GetComponent<Light> ();

			// Range 15 and z of -1.5 apply to every "Med" light; lightSize is not used in this
			// mode.
			lightComponent.range = 15;
			lightComponent.transform.position = new Vector3(lightComponent.transform.position.x, lightComponent.transform.position.y, -1.5f);

			// "Med" mode recognises fewer names than "Full"; any other name keeps the prefab's
			// Light colour. Color32 values convert implicitly to Color here.
			if (lightRealName == "DefaultLight") {
				lightComponent.color = defaultColor;
			}
			else if (lightRealName == "RedLight") {
				lightComponent.color = Color.red; 
			}
			else if (lightRealName == "LabLight") {
				lightComponent.color = labColor; 
			}
			else if (lightRealName == "HomeLight") {
				lightComponent.color = homeColor; 
			}
			else if (lightRealName == "ShadyInteriorLight") {
				lightComponent.color = gc.Choose<Color>(redColor, pinkColor, blueColor, purpleColor, cyanColor); 
			}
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
