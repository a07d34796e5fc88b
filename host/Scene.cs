/*
 * Builds in code the object tree that the game looks up by name when a scene loads. Build brackets
 * all construction between Engine.BeginSceneLoad and Engine.EndSceneLoad, making either the single
 * BetweenLevels object or the full floor, and only afterwards hides the dialogue boxes. MainGame
 * sets up the GameController object from HostOptions, then makes the root containers, tile maps,
 * cameras, aim targets and world-space canvases before calling the interface builders. Each
 * builder adds one subtree and wires its buttons to the components it has just added. The Go,
 * Text, Button, Sprite and Tagged helpers come from the statically imported Build class,
 * Prefabs.holder receives template objects kept outside the visible interface, and ScreenView
 * later reads many of these objects by the exact names and child order set here.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Google2u;
using Pathfinding;
using Rewired.UI.ControlMapper;
using static Build;

/// <summary>
/// Lays out the game's scenes as the Unity scene files would: the objects that the game finds by
/// name, with the components it gets from them and the values its inspector sets. "MainGame" is
/// the floor; "BetweenLevels" only loads the next floor.
/// </summary>
public static class Scene
{
	public static void Build(string sceneName, HostOptions options)
	{
		Engine.BeginSceneLoad();

		// Any other name, an unknown one included, builds the full floor.
		if (sceneName == "BetweenLevels")
			Go("BetweenLevels", (Transform)null, typeof(BetweenLevels));
		else
			MainGame(options);

		Engine.EndSceneLoad(typeof(GameController));

		// The dialogue boxes, found by name as the game wakes, stay closed until the game opens them.
		if (sceneName != "BetweenLevels")
		{
			// GameObject.Find sees only active objects and returns null when nothing matches. The
			// guard above keeps these lookups out of the BetweenLevels scene, where the boxes are
			// never made.
			GameObject.Find("DialogueBox").SetActive(false);
			GameObject.Find("DialogueBox2").SetActive(false);
		}
	}

	static void MainGame(HostOptions options)
	{
		// Prefabs.Fill and the lines below read SpawnerMain, LoadLevel, Cinematics and Tutorial
		// back from this object with GetComponent, so those types must stay in this list.
		GameObject gcObject = Go("GameController", (Transform)null, typeof(GameController), typeof(RandomSelection), typeof(SaveLoad), typeof(SaveGame),
			typeof(Unlocks), typeof(NameDB), typeof(SpawnerMain), typeof(PlayerControl), typeof(LoadLevel), typeof(ChunkLoad), typeof(TileInfo),
			typeof(TileLogic), typeof(Quests), typeof(AudioHandler), typeof(AudioSource), typeof(MouseCursorSet), typeof(Stats), typeof(Cinematics),
			typeof(Tutorial), typeof(AnalyticsFunctions), typeof(LevelFeelings), typeof(TwitchFunctions), typeof(SpriteAnimConfig), typeof(Multiplayer));
		GameController gc = gcObject.GetComponent<GameController>();
		gc.version = "1.0";
		gc.versionDate = "2026";
		// The floor type, the seed and the debug switch come straight from HostOptions; the other
		// fields set here are fixed.
		gc.levelType = options.levelType;
		// Online, player 2 is a client's, at this machine: its interfaces are co-op's player 2's.
		gc.coopMode = options.coop || options.online;
		// Multiplayer is on only for online play, while coopMode above also covers local co-op, so
		// a local co-op game has coopMode true and multiplayerMode false.
		gc.multiplayerMode = options.online;
		gc.debugMode = options.debug;
		gc.seedNum = options.seed;
		gc.player1Joy = false;
		// Fixed defaults: full lighting and both time scales at 1, the normal rate.
		gc.lightingType = "Full";
		gc.selectedTimeScale = 1f;
		gc.mainTimeScale = 1f;
		// This call must come after Go because it is handed this object's SpawnerMain and
		// LoadLevel components, which exist only once Go has added them.
		Prefabs.Fill(gcObject.GetComponent<SpawnerMain>(), gcObject.GetComponent<LoadLevel>(), gcObject);
		// Unchecked in the scene: the level loader turns them on (the tutorial on a tutorial floor) once the player exists.
		gcObject.GetComponent<Cinematics>().enabled = false;
		gcObject.GetComponent<Tutorial>().enabled = false;

		// The session objects stand at the root, apart from the controller object.
		Go("SessionData", (Transform)null, typeof(SessionData));
		Go("SessionDataBig", (Transform)null, typeof(SessionDataBig));
		// One root object carries all eight name tables.
		Go("Google2uDatabase", (Transform)null, typeof(AgentNameDB), typeof(ItemNameDB), typeof(ObjectNameDB), typeof(StatusEffectNameDB),
			typeof(InterfaceNameDB), typeof(DialogueNameDB), typeof(DescriptionNameDB), typeof(UnlockNameDB));
		// The graph scans no door: doors are passed or not by their tags.
		Go("A*", (Transform)null, typeof(AstarPath)).GetComponent<AstarPath>().mask = ~((1 << 1) | (1 << 2) | (1 << Prefabs.DoorLayer));
		Go("EventSystem", (Transform)null, typeof(EventSystem), typeof(MyInputModule));

		// These root containers are empty, with no components; each exists only under its name.
		foreach (string nest in new[] { "Agents", "Items", "Wreckages", "ObjectReals", "PatrolPoints", "Bullets", "Explosions", "Fires", "Gases",
			"BombsFalling", "Noises", "Lights", "ParticleEffects", "Spawners", "SoundHelpers", "Walls", "Holes", "Dangers", "Chunks", "FloorPenalties",
			"AgentHealthBarNest", "OperatingBarNest", "PlayerIndicatorNest" })
			Go(nest, (Transform)null);

		// Eight root tile maps, each with its own tk2dTileMap.
		foreach (string tileMap in new[] { "TileMapWalls", "TileMapWallTops", "TileMapShadows", "TileMapOverlays", "TileMapFloors", "TileMapFloors2", "TileMapFloors3", "TileMapFloors4" })
			Go(tileMap, (Transform)null, typeof(tk2dTileMap));

		Go("FloorCover", (Transform)null, typeof(MeshRenderer), typeof(tk2dSprite));
		// Passing a null GameObject parent makes root-level text objects; FPSCounter also gets its
		// counter component.
		Text("FPSCounter", (GameObject)null, typeof(FPSCounter));
		Text("VersionText", (GameObject)null);
		Text("VersionText2", (GameObject)null);

		foreach (string container in new[] { "CameraContainer", "CameraContainerS1", "CameraContainerS2" })
		{
			// A kinematic body is not moved by forces or collisions, so each container stays
			// wherever code places it.
			GameObject cameraContainer = Go(container, (Transform)null, typeof(Rigidbody2D));
			cameraContainer.GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject camera = Go("Camera", cameraContainer, typeof(Camera), typeof(tk2dCamera), typeof(CameraScript));
			// Only the first container's camera is tagged MainCamera, so Unity's Camera.main
			// resolves to it and the S1 and S2 cameras stay untagged.
			if (container == "CameraContainer")
				camera.tag = "MainCamera";
		}

		for (int player = 1; player <= 2; player++)
		{
			// Each player gets a Target and two TargetImages, one for aiming and one for throwing,
			// and each image has a child named Sprite. The names end in the player number, e.g.
			// Target1 or TargetImageThrow2.
			Go("Target" + player, (Transform)null, typeof(Target));
			Sprite("Sprite", Go("TargetImage" + player, (Transform)null, typeof(TargetImage)));
			Sprite("Sprite", Go("TargetImageThrow" + player, (Transform)null, typeof(TargetImage)));
		}

		// Go returns the object it made, so the nested calls build root, then Scaler, then
		// ObjectInfoNest for each of the four world-space roots.
		foreach (string worldSpace in new[] { "WorldSpaceGUIMain", "WorldSpaceGUIP1", "WorldSpaceGUIP2", "WorldSpaceGUIAlt" })
			Go("ObjectInfoNest", Go("Scaler", Go(worldSpace, (Transform)null)));

		// Player 1's dialogue boxes and interfaces go at the root (null parent); player 2's copies
		// below are parented to Player2GUI.
		DialogueBox("DialogueBox");
		DialogueBox("DialogueBox2");
		MainGUI("MainGUI", null);
		WorldSpaceGUI("WorldSpaceGUI", null);
		NonClickableGUI("NonClickableGUI", null);

		// Offline co-op gets an empty Player2GUI holder, because new Type[0] adds no components.
		// The copies below carry a "2" suffix and start inactive.
		if (gc.coopMode)
		{
			// Online, the client's own input (its PlayerControl) sits with its interfaces.
			GameObject player2GUI = Go("Player2GUI", (Transform)null, options.online ? new[] { typeof(PlayerControl) } : new Type[0]);
			MainGUI("MainGUI2", player2GUI).SetActive(false);
			WorldSpaceGUI("WorldSpaceGUI2", player2GUI).SetActive(false);
			// Because this copy is named NonClickableGUI2, NonClickableGUI skips the minimaps and
			// the clock for it.
			NonClickableGUI("NonClickableGUI2", player2GUI).SetActive(false);
		}
	}

	/// <summary>
	/// Makes a box with its text, a portrait of an agent under BigSlot/SlotAgent with one Image per
	/// body part, and an instruction line; both dialogue boxes share this layout.
	/// </summary>
	static void DialogueBox(string name)
	{
		GameObject box = Go(name, (Transform)null, typeof(DialogueBox));
		Text("Text", box);
		GameObject bigSlot = Go("BigSlot", box);
		GameObject slotAgent = Go("SlotAgent", bigSlot);
		GameObject head = Go("Head", slotAgent);
		// The head parts go under Head, and one of them is itself named Head, so its path within
		// SlotAgent is Head/Head.
		foreach (string part in new[] { "Hair", "FacialHair", "HeadPiece", "Eyes", "Head" })
			Go(part, head, typeof(Image));
		Go("Body", slotAgent, typeof(Image));
		Go("Arm1", Go("Arms", slotAgent), typeof(Image));
		Go("Arm2", slotAgent, typeof(Image));
		GameObject legs = Go("Legs", slotAgent);
		Go("Leg1", legs, typeof(Image));
		Go("Leg2", legs, typeof(Image));
		// This is a second object named Text, placed under BigSlot. Lookups must go by path, since
		// the box has its own Text child as well.
		Text("Text", bigSlot);
		GameObject instructionText = Go("InstructionText", box);
		Text("InstructionText1", instructionText);
		Go("InstructionTextImage1", instructionText, typeof(Image));
	}

	/// <summary>
	/// Builds one player's main canvas and returns its root, so the caller can hide player 2's
	/// copy.
	/// </summary>
	static GameObject MainGUI(string name, GameObject parent)
	{
		GameObject mainGUI = Go(name, parent, typeof(Canvas), typeof(MainGUI));

		GameObject inventory = Tagged(Go("Inventory", mainGUI, typeof(InvInterface)), "Inventory");
		GameObject slots = Go("Slots", inventory);
		// Twenty backpack slots, InvSlot1 to InvSlot20, each with an ItemImage child; these keep
		// the default slotType.
		for (int i = 1; i <= 20; i++)
			Go("ItemImage", Go("InvSlot" + i, slots, typeof(InvSlot)), typeof(Image));
		GameObject chestSlots = Go("ChestSlots", inventory);
		// Go returns the ItemImage, so .transform.parent reaches the ChestSlot just made, and that
		// slot's slotType is set to "Chest".
		for (int i = 1; i <= 5; i++)
			Go("ItemImage", Go("ChestSlot" + i, chestSlots, typeof(InvSlot)), typeof(Image)).transform.parent.GetComponent<InvSlot>().slotType = "Chest";
		// Four item buttons; ScreenView.Interfaces describes ItemButton1 to 4 as use/equip, drop,
		// throw and put back for the chosen slot.
		for (int i = 1; i <= 4; i++)
			Button("ItemButton" + i, inventory, typeof(ButtonHelper));
		Go("DraggedItem", inventory, typeof(Image));
		foreach (string tooltip in new[] { "Tooltip", "TooltipWorldSpace" })
		{
			GameObject tooltipGo = Go(tooltip, inventory);
			Text("Name", tooltipGo);
			Text("Description", tooltipGo);
			Text("Price", tooltipGo);
		}
		GameObject cursorText = Go("CursorText", inventory);
		Text("Text", cursorText);
		Go("CursorTextBackground2", cursorText, typeof(Image));

		GameObject characterSheet = Go("CharacterSheet", mainGUI, typeof(CharacterSheet));
		// The stats screen is built under Prefabs.holder rather than under the sheet, and is
		// reached only through statsScreenGO; its Text child is added right after.
		characterSheet.GetComponent<CharacterSheet>().statsScreenGO = Go("StatsScreen", Prefabs.holder, typeof(StatsScreen));
		Text("Text", characterSheet.GetComponent<CharacterSheet>().statsScreenGO);
		// ScreenView.Interfaces reads this as the path ScrollView/Text, so both names must stay as
		// they are.
		Text("Text", Go("ScrollView", characterSheet, typeof(ScrollRect)));
		Go("Scrollbar", characterSheet, typeof(Scrollbar));
		GameObject instructionText = Go("InstructionText", characterSheet);
		Text("InstructionText1", instructionText);
		Go("InstructionTextImage1", instructionText, typeof(Image));

		GameObject characterSelect = Go("CharacterSelect", mainGUI, typeof(CharacterSelect));
		// The StartGame button calls StartGame on the CharacterSelect of the same object.
		Button("StartGame", characterSelect).GetComponent<Button>().onClick.AddListener(characterSelect.GetComponent<CharacterSelect>().StartGame);
		QuestSheet(mainGUI);

		GameObject scrollingMenu = Go("ScrollingMenu", mainGUI, typeof(ScrollingMenu));
		// Twelve scrolling buttons, ScrollingButton1 to 12; ScreenView lists only the active ones.
		for (int i = 1; i <= 12; i++)
			Button("ScrollingButton" + i, scrollingMenu, typeof(ButtonHelper));
		Text("DetailsText", scrollingMenu);

		GameObject bigImage = Go("BigImage", mainGUI, typeof(BigImage));
		Text("Text", bigImage);
		Go("Image", bigImage, typeof(Image));

		// The toolbar: one slot a key (Item1K..Item5K), showing the player's items after the backpack's.
		GameObject toolbar = Go("Toolbar", mainGUI);
		for (int i = 1; i <= 5; i++)
			Go("ItemImage", Go("ToolbarSlot" + i, toolbar, typeof(InvSlot)), typeof(Image));
		// Both faders get an Image, an Animator and a Fader; only the first also carries
		// FaderClips.
		Go("Fader", mainGUI, typeof(Image), typeof(Animator), typeof(Fader), typeof(FaderClips));
		Go("Fader2", mainGUI, typeof(Image), typeof(Animator), typeof(Fader));
		// Nested as ProTip, then ProTipPanel (with the Animator), then Text.
		Text("Text", Go("ProTipPanel", Go("ProTip", mainGUI, typeof(ProTip)), typeof(Animator)));
		Text("Text", Go("QuestNotification", mainGUI, typeof(QuestNotification)));
		GameObject skipCutscene = Go("SkipCutscene", mainGUI);
		Text("InstructionText1", skipCutscene);
		Go("InstructionTextImage1", skipCutscene, typeof(Image));

		foreach (string menuName in new[] { "MainMenu", "DemoMenu" })
		{
			GameObject menu = Go(menuName, mainGUI, typeof(MenuGUI));
			Text("InstructionText", menu);
			MenuGUI menuGUI = menu.GetComponent<MenuGUI>();
			// Both menus get all six buttons, but listeners are added only below. GiveFeedback is
			// wired later by FeedbackForm, and only on MainMenu.
			foreach (string buttonName in new[] { "StartNewGame", "ContinueGame", "SettingsButton", "ReadThisButton", "GiveFeedback", "Quit" })
				Button(buttonName, menu, typeof(MenuButtonHelper));
			MenuButton(menu, "StartNewGame").onClick.AddListener(menuGUI.StartNewGame);
			MenuButton(menu, "ContinueGame").onClick.AddListener(menuGUI.ContinueGame);
			MenuButton(menu, "Quit").onClick.AddListener(menuGUI.Quit);
			// The control mappers must be assigned before the SettingsButton listener is added. A
			// delegate made from menuGUI.controlMapper.Open binds to whatever object the field
			// holds at that moment.
			menu.GetComponent<MenuGUI>().controlMapper = ControlMapperScreen("ControlMapper", menu);
			menu.GetComponent<MenuGUI>().controlMapper2 = ControlMapperScreen("ControlMapper2", menu);
			MenuButton(menu, "SettingsButton").onClick.AddListener(menuGUI.controlMapper.Open);
			// The listener is bound to the MenuButtonHelper on that same ReadThisButton.
			MenuButton(menu, "ReadThisButton").onClick.AddListener(MenuButton(menu, "ReadThisButton").GetComponent<MenuButtonHelper>().TriggerInstructions);
			// Menus are hidden only after all wiring. MenuButton uses Transform.Find, which also
			// finds inactive children, so later lookups still work.
			menu.SetActive(false);
		}

		// This runs after the loop because it needs MainMenu's GiveFeedback button; Transform.Find
		// still finds MainMenu even though it is now inactive.
		FeedbackForm(mainGUI, mainGUI.transform.Find("MainMenu").gameObject);
		Go("Movie", mainGUI, typeof(Movie));
		GameObject chatlog = Go("Chatlog", mainGUI, typeof(Chatlog));
		Text("ChatlogText", Go("ChatlogContent", Go("ChatlogScrollView", chatlog)));
		Go("ChatlogScrollbar", chatlog, typeof(Scrollbar));
		// The lambda drops the edited text, and Chatlog.PlayerEntersInput is called without it.
		Go("ChatlogInput", chatlog, typeof(InputField)).GetComponent<InputField>().onEndEdit.AddListener(text => chatlog.GetComponent<Chatlog>().PlayerEntersInput());
		return mainGUI;
	}

	static Button MenuButton(GameObject menu, string name)
	{
		// Searches only direct children, by exact name. A missing name makes Find return null, and
		// the GetComponent call then throws.
		return menu.transform.Find(name).GetComponent<Button>();
	}

	// The key-remapping screen, shown over the menu while open, with its Done (close and keep) and
	// ResetDefaults buttons.
	static ControlMapper ControlMapperScreen(string name, GameObject menu)
	{
		ControlMapper controlMapper = Go(name, menu, typeof(ControlMapper)).GetComponent<ControlMapper>();
		// Close(true) runs on the mapper captured by the lambda.
		Button("Done", controlMapper.gameObject, typeof(MenuButtonHelper)).GetComponent<Button>().onClick.AddListener(() => controlMapper.Close(true));
		Button("ResetDefaults", controlMapper.gameObject, typeof(MenuButtonHelper));
		// The mapper starts hidden; MenuGUI's SettingsButton listener opens the first one.
		controlMapper.gameObject.SetActive(false);
		return controlMapper;
	}

	// The feedback form, opened from the main menu's GiveFeedback button in place of the menu.
	static void FeedbackForm(GameObject mainGUI, GameObject mainMenu)
	{
		GameObject formGo = Go("FeedbackForm", mainGUI, typeof(FeedbackForm));
		FeedbackForm form = formGo.GetComponent<FeedbackForm>();
		// The form keeps the menu it replaces, so it can show that menu again.
		form.mainMenu = mainMenu;
		Text("FeedbackStatus", formGo);
		Go("FeedbackName", formGo, typeof(InputField));
		Go("FeedbackEmail", formGo, typeof(InputField));
		Go("FeedbackInput", Go("Viewport", Go("Scroll View", formGo)), typeof(InputField));
		Button("FeedbackSendButton", formGo).GetComponent<Button>().onClick.AddListener(form.SubmitFeedback);
		// Closing hides the form and brings the main menu back.
		Button("FeedbackCloseButton", formGo).GetComponent<Button>().onClick.AddListener(() => { formGo.SetActive(false); mainMenu.SetActive(true); });
		formGo.SetActive(false);
		// Opening reverses this: the form appears, JustOpened runs, then the menu hides.
		MenuButton(mainMenu, "GiveFeedback").onClick.AddListener(() => { formGo.SetActive(true); form.JustOpened(); mainMenu.SetActive(false); });
	}

	static void QuestSheet(GameObject mainGUI)
	{
		GameObject questSheet = Go("QuestSheet", mainGUI, typeof(Canvas), typeof(CanvasGroup), typeof(QuestSheet));

		for (int i = 1; i <= 4; i++)
		{
			// Four QuestSlots, each with a background, text, colour indicator, a FakeSlot
			// Selectable and an action button; ScreenView reads questText and questActionButtonGo
			// from these.
			GameObject slot = Go("QuestSlot" + i, questSheet, typeof(QuestSlot));
			Go("QuestBackground", slot, typeof(Image));
			Text("QuestText", slot);
			Go("QuestColorIndicator", slot);
			Go("FakeSlot", slot, typeof(Selectable));
			Button("QuestActionButton", slot, typeof(ButtonHelper));
		}

		GameObject slotBig = Go("QuestSlotBig", questSheet, typeof(QuestSlotBig));
		Go("QuestBackground", slotBig, typeof(Image));
		Text("QuestTitle", slotBig);
		Text("QuestDescription", slotBig);
		Go("Blocker", questSheet);
		GameObject instructionText = Go("InstructionText", questSheet);
		// Three pairs of text and image, InstructionText1 with InstructionTextImage1 up to 3.
		for (int i = 1; i <= 3; i++)
		{
			Text("InstructionText" + i, instructionText);
			Go("InstructionTextImage" + i, instructionText, typeof(Image));
		}
		Text("Text", Go("LevelNumText", questSheet));
	}

	static GameObject WorldSpaceGUI(string name, GameObject parent)
	{
		GameObject worldSpaceGUI = Go(name, parent, typeof(WorldSpaceGUI));
		GameObject scaler = Go("Scaler", worldSpaceGUI);
		GameObject objectButtons = Go("ObjectButtons", scaler);
		// Eight object buttons; ScreenView lists only the active ones.
		for (int i = 1; i <= 8; i++)
			Button("ObjectButton" + i, objectButtons, typeof(ButtonHelper));
		Text("Text", Go("ObjectNameDisplay", scaler));
		GameObject weaponSelection = Go("WeaponSelection", scaler, typeof(CanvasGroup));
		Go("WeaponSelectBox", weaponSelection, typeof(Image));
		// Nine weapon choice images, each with a CanvasGroup, a WeaponSelectImage and a Text
		// child.
		for (int i = 1; i <= 9; i++)
			Text("Text", Go("WeaponSelectImage" + i, weaponSelection, typeof(Image), typeof(CanvasGroup), typeof(WeaponSelectImage)));
		Go("TalkTextNest", worldSpaceGUI);
		Go("StatusEffectTextNest", worldSpaceGUI);
		return worldSpaceGUI;
	}

	static GameObject NonClickableGUI(string name, GameObject parent)
	{
		GameObject nonClickableGUI = Go(name, parent, typeof(NonClickableGUI));

		GameObject healthBar = Go("HealthBar", nonClickableGUI, typeof(HealthBar));
		Go("HealthBarDynamic", healthBar, typeof(Image));
		Text("HealthBarText", healthBar);

		GameObject skillBarHolder = Go("SkillBarHolder", nonClickableGUI);
		GameObject skillBar = Go("SkillBar", skillBarHolder, typeof(SkillBar));
		Go("Face", skillBar, typeof(Image));
		Go("SkillBarStatic", skillBar, typeof(Image));
		Go("SkillBarDynamic", skillBar, typeof(Image));
		Text("SkillBarText", skillBar);
		Text("Text", Go("SkillBarDynamicText", Go("SkillBarDynamicTextHolder", skillBar), typeof(Animator)));
		Text("SkillBarLevelNum", skillBarHolder);

		Text("Text", Go("StatusEffectList", Go("StatusEffectDisplay", nonClickableGUI), typeof(StatusEffectDisplay)));
		Text("Text", Go("TraitDisplay", nonClickableGUI, typeof(StatusEffectDisplay)));

		GameObject buffDisplay = Go("BuffDisplay", nonClickableGUI, typeof(BuffDisplay));
		// MoneySlot's children must keep this order, because ScreenView.Hud reads child 1 of
		// BuffDisplay/MoneySlot as the money text.
		GameObject moneySlot = Go("MoneySlot", buffDisplay, typeof(MoneySlot));
		Go("Image", moneySlot, typeof(Image));
		Text("Text", moneySlot);
		// This is a template kept under Prefabs.holder and handed to BuffDisplay as
		// equippedItemSlotPrefab.
		GameObject equippedItemSlot = Go("EquippedItemSlot", Prefabs.holder, typeof(Image), typeof(EquippedItemSlot));
		buffDisplay.GetComponent<BuffDisplay>().equippedItemSlotPrefab = equippedItemSlot;

		// The equipped weapon: its icon (child 0) and count (child 1). It reads its player as it
		// starts, so it opens once the player exists (GameHost.Step).
		GameObject weaponSlot = Go("WeaponSlot", nonClickableGUI, typeof(WeaponSlot));
		Go("Image", weaponSlot, typeof(Image));
		Text("Text", weaponSlot);
		weaponSlot.SetActive(false);

		// Only the first copy gets the minimaps and the clock. NonClickableGUI2 never gets them,
		// so ScreenView.Hud finds no Clock for player 2.
		if (name == "NonClickableGUI")
		{
			foreach (string minimapName in new[] { "Minimap", "MinimapBig" })
			{
				GameObject minimap = Go(minimapName, nonClickableGUI, typeof(Image), typeof(Minimap));
				Go("MinimapImage", minimap, typeof(Image));
				foreach (string marker in new[] { "PlayerMarker", "PlayerMarker2", "PlayerMarker3", "PlayerMarker4", "PlayerMarker5" })
					Go(marker, minimap, typeof(Image));
				Go("StartingChunk", minimap, typeof(Image));
				Go("EndingChunk", minimap, typeof(Image));
			}

			GameObject clock = Go("Clock", nonClickableGUI, typeof(CanvasGroup), typeof(Clock));
			Text("Text", clock);
		}

		return nonClickableGUI;
	}
}
