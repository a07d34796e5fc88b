using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Light2D;
using Pathfinding;
using static Build;

/// <summary>
/// The prefabs that SpawnerMain and LoadLevel hand out, built as their components and children
/// expect, with blank art. They live under an inactive holder, so the templates never wake; their
/// copies do.
/// </summary>
public static class Prefabs
{
	public static GameObject holder;
	// Doors' own layer, which the pathfinding graph's mask leaves out: a closed door is passed by its tag.
	public const int DoorLayer = 31;

	public static GameObject Make(string name, params Type[] types)
	{
		return Go(name, holder, types);
	}

	/// <summary>
	/// A person: the Agent with its parts, its sprite hierarchy (head, body, arms, legs, the whole-body
	/// copy, the melee and gun), and its helpers.
	/// </summary>
	public static GameObject Agent()
	{
		GameObject agent = Tagged(Make("Agent", typeof(Agent), typeof(NetworkIdentity), typeof(ObjectMult), typeof(Rigidbody2D), typeof(CircleCollider2D),
			typeof(Movement), typeof(Brain), typeof(Relationships), typeof(StatusEffects), typeof(Combat), typeof(InvDatabase), typeof(PathfindingAI),
			typeof(Seeker), typeof(SkillPoints), typeof(AgentInteractions), typeof(GoalDetails), typeof(AgentCamera), typeof(SpecialAbilityIndicator)), "Agent");
		agent.layer = 20;
		Movement movement = agent.GetComponent<Movement>();
		movement.myLayerMaskEfficient = (1 << 8) | (1 << 9);
		movement.myLayerMaskItemsCanPass = movement.myLayerMaskAllObjectsAndDoors = (1 << 8) | (1 << 9) | (1 << 30) | (1 << DoorLayer);
		movement.myLayerMask = movement.myLayerMaskAllObjects = (1 << 8) | (1 << 9) | (1 << 20) | (1 << 30) | (1 << DoorLayer);
		Rigidbody2D rb = agent.GetComponent<Rigidbody2D>();
		rb.mass = 0.5f;
		rb.drag = 10f;
		agent.GetComponent<CircleCollider2D>().radius = 0.24f;
		// A player's toolbar: one slot a key (Item1K..Item5K), after the backpack's slots.
		agent.GetComponent<InvDatabase>().toolbarSlots = 5;

		GameObject sprite = Tagged(Sprite("AgentSprite", agent, typeof(BoxCollider2D), typeof(ObjectSprite), typeof(AgentHitbox)), "AgentSprite");
		sprite.GetComponent<BoxCollider2D>().size = new Vector2(0.48f, 0.48f);
		sprite.GetComponent<BoxCollider2D>().isTrigger = true;
		BodyParts(sprite);
		GameObject wholeBody = Go("WholeBody", sprite, typeof(WholeBody), typeof(Animator));
		GameObject wholeBodyContainer = Go("WholeBodyContainer", wholeBody);
		BodyParts(wholeBodyContainer);
		Sprite("BodyH", wholeBodyContainer);

		GameObject melee = Go("Melee", Go("MeleeContainer2", Go("MeleeContainer", sprite, typeof(MeleeContainer))), typeof(Melee));
		GameObject meleeArm1 = Sprite("MeleeArm1", melee);
		GameObject meleeHitbox = Tagged(Sprite("MeleeHitbox", meleeArm1, typeof(BoxCollider2D), typeof(MeleeHitbox), typeof(GraphUpdateScene)), "MeleeHitbox");
		meleeHitbox.transform.localPosition = new Vector3(0.48f, 0f, 0f);
		meleeHitbox.layer = 23;
		meleeHitbox.GetComponent<MeleeHitbox>().myLayerMask = (1 << 8) | (1 << 9) | (1 << 30) | (1 << DoorLayer);
		Sprite("MeleeArm2", melee);
		Sprite("MeleeHitboxH", Sprite("MeleeArm1H", melee));
		Sprite("MeleeArm2H", melee);

		GameObject gun = Go("Gun", Go("GunContainer2", Go("GunContainer", sprite)), typeof(Gun));
		foreach (string part in new[] { "GunArm1", "GunArm2", "GunSprite", "GunArm1H", "GunArm2H", "GunSpriteH" })
			Sprite(part, gun);

		foreach (string part in new[] { "Shadow", "BodyH", "AttachmentImage", "PlayerIdentifier" })
			Sprite(part, sprite);

		Go("AgentItemCollider", agent, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;
		Go("AgentMouseBox", agent, typeof(BoxCollider2D), typeof(AgentMouseBox)).GetComponent<BoxCollider2D>().isTrigger = true;
		Go("AgentHelper", agent);
		GameObject interactionHelper = Go("InteractionHelper", agent, typeof(CircleCollider2D), typeof(InteractionHelper));
		interactionHelper.GetComponent<CircleCollider2D>().radius = 0.48f;
		interactionHelper.transform.localPosition = new Vector3(0.32f, 0f, 0f);
		Go("WallDestroyDetector", agent, typeof(CircleCollider2D), typeof(WallDestroyDetector)).GetComponent<CircleCollider2D>().isTrigger = true;
		agent.GetComponentInChildren<WallDestroyDetector>(true).myLayerMask = (1 << 8) | (1 << 9) | (1 << 30) | (1 << DoorLayer);
		Go("WallDestroyDetector2", agent, typeof(CircleCollider2D), typeof(WallDestroyDetector2)).GetComponent<CircleCollider2D>().isTrigger = true;
		Go("NoiseSeeker", agent, typeof(Seeker), typeof(NoiseSeeker));
		Go("DangerDetector", agent, typeof(Seeker), typeof(CircleCollider2D), typeof(DangerDetector)).GetComponent<CircleCollider2D>().isTrigger = true;

		GameObject healthBar = Go("AgentHealthBar", agent, typeof(Canvas), typeof(CanvasGroup), typeof(AgentHealthBar));
		Go("HealthBarStatic", healthBar, typeof(Image));
		Go("HealthBarDynamic", healthBar, typeof(Image));
		GameObject playerIndicator = Go("PlayerIndicator", agent, typeof(Canvas), typeof(CanvasGroup), typeof(PlayerIndicator));
		Text("Text", playerIndicator);
		// Shown only by Agent.DisplayPlayerIndicator.
		playerIndicator.SetActive(false);

		GameObject talkText = Go("TalkText", agent, typeof(Canvas), typeof(CanvasGroup), typeof(TalkText));
		GameObject talkTextHolder = Go("TalkTextHolder", talkText);
		Text("TalkTextReal", talkTextHolder, typeof(CanvasGroup), typeof(ContentSizeFitter));
		Go("PanelEdges", talkTextHolder, typeof(Image));
		Go("Background", talkTextHolder, typeof(Image));

		Tagged(Go("SpecialInvDatabase", agent, typeof(InvDatabase)), "SpecialInvDatabase");
		return agent;
	}

	// Head (hair, facial hair, head piece, eyes, head and their highlights), body, arms with held
	// items, legs: children 0 to 3, as AgentHitbox reads them by index.
	static void BodyParts(GameObject parent)
	{
		GameObject head = Go("Head", parent, typeof(Animator));
		foreach (string part in new[] { "Hair", "FacialHair", "HeadPiece", "Eyes", "Head", "HairH", "HeadH", "FacialHairH", "HeadPieceH", "EyesH" })
			Sprite(part, head);

		Sprite("Body", parent, typeof(Animator));
		GameObject arms = Go("Arms", parent, typeof(Animator));
		Sprite("HeldItem", Sprite("Arm1", arms));
		Sprite("HeldItem2", Sprite("Arm2", arms));
		Sprite("HeldItemH", Sprite("Arm1H", arms));
		Sprite("HeldItem2H", Sprite("Arm2H", arms));
		GameObject legs = Go("Legs", parent, typeof(Animator));
		foreach (string part in new[] { "Leg1", "Leg2", "Leg1H", "Leg2H" })
			Sprite(part, legs);
	}

	/// <summary>
	/// An item lying in the world, with its image (ItemHitbox) as child 0.
	/// </summary>
	public static GameObject Item()
	{
		GameObject item = Tagged(Make("Item", typeof(Item), typeof(NetworkIdentity), typeof(ObjectMult), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Movement)), "Item");
		item.GetComponent<CircleCollider2D>().radius = 0.16f;
		item.GetComponent<Rigidbody2D>().drag = 5f;
		GameObject image = Tagged(Sprite("ItemImage", item, typeof(BoxCollider2D), typeof(ObjectSprite), typeof(ItemHitbox)), "ItemImage");
		image.GetComponent<BoxCollider2D>().isTrigger = true;
		Sprite("Sprite", image);
		Sprite("Highlight", image);
		return item;
	}

	/// <summary>
	/// A world object of the ObjectReal subclass named name: its root collider and its sprite child
	/// (ObjectSprite), plus the parts that some objects read by name.
	/// </summary>
	public static GameObject ObjectReal(Type type)
	{
		GameObject obj = Tagged(Make(type.Name, type, typeof(NetworkIdentity), typeof(ObjectMult), typeof(BoxCollider2D), typeof(GraphUpdateScene), typeof(InvDatabase), typeof(Animator)), "ObjectReal");
		obj.layer = 30;
		obj.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
		// Floor objects (OnFloor) and the start marker are walked over: their root collider is a trigger.
		if (type == typeof(StartingPoint) || type == typeof(Mine) || type == typeof(SwitchFloor) || type == typeof(TrapDoor) || type == typeof(FlameGrate) || type == typeof(GasVent) || type == typeof(Laser) || type == typeof(DartTrap))
			obj.GetComponent<BoxCollider2D>().isTrigger = true;
		GameObject sprite = Tagged(Sprite("ObjectSprite", obj, typeof(BoxCollider2D), typeof(ObjectSprite)), "ObjectRealSprite");
		sprite.GetComponent<BoxCollider2D>().isTrigger = true;
		// The start marker is invisible: bullets and swings pass it.
		sprite.GetComponent<MeshRenderer>().enabled = type != typeof(StartingPoint);
		Sprite("Highlight", sprite);
		Sprite("AttachmentImage", obj);
		Go("LightObstacleSprite", Go("LightObstacle", obj, typeof(SpriteRenderer)), typeof(LightObstacleSprite));

		// The objects that move by their own code meet walls and body-less objects through a kinematic
		// body: the moving fan, and the spewer and fridge once they move. Nothing pushes them.
		if (type == typeof(FanMoving) || type == typeof(FireSpewer) || type == typeof(Refrigerator))
			obj.AddComponent<Rigidbody2D>().isKinematic = true;

		if (type == typeof(Crusher) || type == typeof(FireSpewer))
		{
			Go("MovingObjectItemCollider", obj, typeof(BoxCollider2D));
			Go("CrusherCoil", obj, typeof(BoxCollider2D));
			Go("DangerHelper", obj, typeof(PlayfieldObject));
		}

		if (type == typeof(FireSpewer) || type == typeof(SwitchFloor))
		{
			GameObject pathingHelper = Go("PathingHelper", obj, typeof(PlayfieldObject), typeof(BoxCollider2D), typeof(GraphUpdateScene));
			pathingHelper.GetComponent<BoxCollider2D>().isTrigger = true;
			pathingHelper.GetComponent<GraphUpdateScene>().modifyTag = true;
		}

		// The spewer's sprite hangs over its wall and its helpers reach across the room: each keeps its
		// contacts to itself (a body of its own), so the spewer's own collider, sized for its slide, meets walls.
		if (type == typeof(FireSpewer))
			foreach (string part in new[] { "ObjectSprite", "DangerHelper", "PathingHelper" })
				obj.transform.Find(part).gameObject.AddComponent<Rigidbody2D>().isKinematic = true;

		// The objects whose code sets their graph tag: the laser's beam (LaserEmitter) and the door.
		if (type == typeof(Laser) || type == typeof(Door))
			obj.GetComponent<GraphUpdateScene>().modifyTag = true;

		if (type == typeof(Laser))
			Go("LaserLight", obj, typeof(MeshRenderer), typeof(LightSprite));

		if (type == typeof(SecurityCam))
		{
			for (int i = 0; i < 8; i++)
				Go("BeamDirHelper", Go("Beam" + i, obj));
			obj.GetComponent<SecurityCam>().myLayerMask = (1 << 8) | (1 << 9) | (1 << 30) | (1 << DoorLayer);
			obj.GetComponent<SecurityCam>().myLayerMaskEfficient = (1 << 8) | (1 << 9);
		}

		if (type == typeof(Turret))
			obj.GetComponent<Turret>().myLayerMaskEfficient = (1 << 8) | (1 << 9);

		// The prefab's references between the door (window) and its helpers, which the server's
		// copies keep.
		if (type == typeof(Door))
		{
			Door door = obj.GetComponent<Door>();
			obj.layer = DoorLayer;
			// The DoorHelper marks the door's inside (placed by the level), DoorHelper2 the door.
			door.doorHelper = Get<DoorHelper>(Tagged(DoorHelper(obj, "DoorHelper", typeof(DoorHelper)), "DoorHelper"));
			door.doorHelper2 = Get<DoorHelper2>(DoorHelper(obj, "DoorHelper2", typeof(DoorHelper2)));
			((DoorHelper)door.doorHelper).door = door;
			((DoorHelper2)door.doorHelper2).door = door;
		}
		else if (type == typeof(Window))
		{
			Window window = obj.GetComponent<Window>();
			window.windowHelper = Get<WindowHelper>(DoorHelper(obj, "WindowHelper", typeof(WindowHelper)));
			window.windowHelper.window = window;
		}

		return obj;
	}

	static GameObject DoorHelper(GameObject door, string name, Type type)
	{
		GameObject helper = Go(name, door, type, typeof(NetworkIdentity), typeof(ObjectMult), typeof(BoxCollider2D), typeof(GraphUpdateScene));
		helper.GetComponent<BoxCollider2D>().isTrigger = true;
		helper.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
		BoxCollider2D spriteCollider = Tagged(Sprite("ObjectSprite", helper, typeof(BoxCollider2D), typeof(ObjectSprite)), "ObjectRealSprite").GetComponent<BoxCollider2D>();
		spriteCollider.isTrigger = true;
		spriteCollider.size = new Vector2(0.64f, 0.64f);
		return helper;
	}

	public static GameObject Wall(string name, int layer)
	{
		GameObject wall = Tagged(Make(name, typeof(BoxCollider2D), typeof(GraphUpdateScene)), "Wall");
		wall.layer = layer;
		wall.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
		// A front face's collider starts 0.12 below the tile's middle (where TileInfo.SetWallNearFrontY's
		// wall shapes start), so what hangs on it (cameras, turrets) is not inside it.
		if (name.EndsWith("Front"))
		{
			wall.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.44f);
			wall.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.1f);
		}
		Go("LightObstacle", wall, typeof(SpriteRenderer));
		return wall;
	}

	/// <summary>
	/// A quest's map marker: its sprite first, the two map pictures and the label naming the action.
	/// </summary>
	public static GameObject QuestMarker()
	{
		QuestMarker marker = Get<QuestMarker>(Make("QuestMarker", typeof(QuestMarker)));
		Sprite("MarkerSprite", marker.gameObject);
		marker.smallImage = Get<Image>(Go("SmallImage", marker.gameObject, typeof(Image)));
		marker.smallImage2 = Get<Image>(Go("SmallImage2", marker.gameObject, typeof(Image)));
		marker.questMarkerText = Get<QuestMarkerText>(Go("QuestMarkerText", marker.gameObject, typeof(Canvas), typeof(CanvasGroup), typeof(QuestMarkerText)));
		marker.questMarkerText.questMarker = marker;
		marker.questMarkerText.myText = Get<Text>(Text("Text", marker.questMarkerText.gameObject));
		marker.questMarkerText.canvasGroup = Get<CanvasGroup>(marker.questMarkerText.gameObject);
		return marker.gameObject;
	}

	/// <summary>
	/// Hands every prefab to SpawnerMain and LoadLevel, as the scene's inspector would.
	/// </summary>
	public static void Fill(SpawnerMain spawnerMain, LoadLevel loadLevel, GameObject parent)
	{
		holder = Go("Prefabs", parent);
		holder.SetActive(false);

		spawnerMain.agentPrefab = Agent();
		spawnerMain.itemPrefab = Item();
		parent.GetComponent<Quests>().questMarkerPrefab = QuestMarker();

		GameObject bullet = Tagged(Make("Bullet", typeof(Bullet), typeof(NetworkIdentity), typeof(Rigidbody2D), typeof(Movement)), "Bullet");
		GameObject bulletSprite = Tagged(Sprite("BulletSprite", bullet, typeof(BoxCollider2D), typeof(BulletHitbox)), "BulletHitbox");
		bulletSprite.GetComponent<BoxCollider2D>().isTrigger = true;
		bulletSprite.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
		Go("DirHelper", bullet);
		GameObject bulletCollider = Go("BulletCollider", bullet, typeof(BoxCollider2D), typeof(BulletCollider));
		bulletCollider.GetComponent<BoxCollider2D>().isTrigger = true;
		bulletCollider.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
		// The bullet's ray stops at walls and at the object and agent sprites (layer 0); its line of sight at walls.
		bullet.GetComponent<Bullet>().myLayerMask = (1 << 0) | (1 << 8) | (1 << 9);
		bulletSprite.GetComponent<BulletHitbox>().myLayerMask = (1 << 8) | (1 << 9);
		spawnerMain.bulletPrefab = bullet;

		GameObject explosion = Tagged(Make("Explosion", typeof(Explosion), typeof(NetworkIdentity), typeof(CircleCollider2D), typeof(Rigidbody2D)), "Explosion");
		explosion.GetComponent<CircleCollider2D>().isTrigger = true;
		explosion.GetComponent<Rigidbody2D>().isKinematic = true;
		explosion.GetComponent<Explosion>().myLayerMask = (1 << 8) | (1 << 9);
		explosion.GetComponent<Explosion>().myLayerMaskOther = (1 << 8) | (1 << 9) | (1 << 30) | (1 << DoorLayer);
		Go("ExplosionImage", explosion, typeof(Animator));
		spawnerMain.explosionPrefab = explosion;

		GameObject fire = Make("Fire", typeof(Fire), typeof(NetworkIdentity), typeof(CircleCollider2D), typeof(GraphUpdateScene), typeof(ParticleSystem));
		fire.GetComponent<CircleCollider2D>().isTrigger = true;
		Go("OwnCheckWallHelper", fire);
		spawnerMain.firePrefab = fire;

		spawnerMain.gasPrefab = Make("Gas", typeof(Gas), typeof(NetworkIdentity), typeof(CircleCollider2D));
		spawnerMain.noisePrefab = Make("Noise", typeof(Noise));
		spawnerMain.dangerPrefab = Tagged(Make("Danger", typeof(Danger), typeof(CircleCollider2D), typeof(BoxCollider2D), typeof(GraphUpdateScene)), "Danger");

		GameObject hole = Tagged(Make("Hole", typeof(Hole), typeof(BoxCollider2D)), "Hole");
		hole.GetComponent<BoxCollider2D>().isTrigger = true;
		Go("NoWalkZone", hole, typeof(BoxCollider2D), typeof(MeshRenderer), typeof(GraphUpdateScene)).GetComponent<GraphUpdateScene>().modifyTag = true;
		spawnerMain.holePrefab = hole;

		GameObject bomb = Make("BombFalling", typeof(BombFalling), typeof(NetworkIdentity));
		Sprite("BombFallingImage", bomb);
		Go("BombLight", bomb, typeof(MeshRenderer), typeof(LightSprite));
		spawnerMain.bombFallingPrefab = bomb;

		GameObject statusText = Make("StatusText", typeof(Canvas), typeof(Animator), typeof(StatusText));
		Text("Text", statusText);
		spawnerMain.statusTextPrefab = statusText;
		GameObject objectInfo = Make("ObjectInfo", typeof(Canvas), typeof(CanvasGroup), typeof(ObjectInfo));
		GameObject objectInfoTexts = Go("ObjectInfoTexts", objectInfo);
		foreach (string text in new[] { "ObjectInfoText", "ObjectInfoText2", "ObjectInfoText3" })
			Text(text, objectInfoTexts, typeof(CanvasGroup));
		foreach (string background in new[] { "Background", "Background2", "Background3" })
			Go(background, objectInfoTexts, typeof(Image)).SetActive(background == "Background");
		spawnerMain.objectInfoPrefab = objectInfo;
		spawnerMain.stateIndicatorPrefab = Make("StateIndicator", typeof(MeshRenderer), typeof(Animator), typeof(StateIndicator));

		GameObject lightTemp = Make("LightTemp", typeof(Light), typeof(Animator), typeof(MeshRenderer), typeof(LightTemp));
		Go("LightSprite", lightTemp, typeof(MeshRenderer), typeof(LightSprite));
		spawnerMain.lightTempPrefab = lightTemp;
		spawnerMain.lightRealPrefab = Make("LightReal", typeof(Light), typeof(MeshRenderer), typeof(LightReal));
		GameObject lightReal2 = Make("LightReal2", typeof(Light), typeof(MeshRenderer), typeof(LightReal));
		Go("LightSprite", lightReal2, typeof(MeshRenderer), typeof(LightSprite));
		spawnerMain.lightReal2Prefab = lightReal2;

		GameObject floorPenalty = Tagged(Make("FloorPenalty", typeof(GraphUpdateScene), typeof(BoxCollider2D)), "FloorPenalty");
		floorPenalty.GetComponent<BoxCollider2D>().isTrigger = true;
		spawnerMain.floorPenaltyPrefab = floorPenalty;
		spawnerMain.floorDecalPrefab = Make("FloorDecal", typeof(MeshRenderer), typeof(tk2dSprite));
		spawnerMain.uiAnimPrefab = Make("UIAnim", typeof(Image), typeof(Animator));
		spawnerMain.particleEffectPrefab = Make("ParticleEffect", typeof(ParticleSystem), typeof(ParticleEffect));
		spawnerMain.objectShadowPrefab = Make("ObjectShadow", typeof(MeshRenderer), typeof(tk2dSprite)).GetComponent<tk2dSprite>();

		foreach (Type type in typeof(ObjectReal).Assembly.GetTypes())
		{
			if (type.IsSubclassOf(typeof(ObjectReal)) && !type.IsAbstract)
			{
				GameObject prefab = ObjectReal(type);
				spawnerMain.objectRealPrefabs.Add(prefab);
				Resources.Register(type.Name, prefab);
			}
		}

		spawnerMain.agentsMaterial = new Material();
		spawnerMain.bodiesMaterial = new Material();
		spawnerMain.hairsMaterial = new Material();
		spawnerMain.facialHairsMaterial = new Material();
		spawnerMain.headPiecesMaterial = new Material();
		spawnerMain.itemsMaterial = new Material();
		spawnerMain.objectRealsMaterial = new Material();
		spawnerMain.normalObjectShaderMaterial = new Material();
		spawnerMain.itemOff = new Material();
		spawnerMain.itemLightUp = new Material();
		spawnerMain.objectOff = new Material();
		spawnerMain.objectLightUp = new Material();
		spawnerMain.itemSprites = new tk2dSpriteCollectionData();
		spawnerMain.objectSprites = new tk2dSpriteCollectionData();

		loadLevel.agentPrefab = spawnerMain.agentPrefab;
		loadLevel.itemPrefab = spawnerMain.itemPrefab;
		loadLevel.patrolPointPrefab = Tagged(Make("PatrolPoint", typeof(PatrolPoint)), "PatrolPoint");
		loadLevel.wallNormalPrefab = Wall("WallNormal", 8);
		loadLevel.wallNormalFrontPrefab = Wall("WallNormalFront", 8);
		loadLevel.wallWoodPrefab = Wall("WallWood", 8);
		loadLevel.wallWoodFrontPrefab = Wall("WallWoodFront", 8);
		loadLevel.wallSteelPrefab = Wall("WallSteel", 9);
		loadLevel.wallSteelFrontPrefab = Wall("WallSteelFront", 9);
	}
}
