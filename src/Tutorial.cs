/*
 * Drives a tutorial level as a linear sequence of stages named by the string tutorialPart. Game
 * code calls the public trigger methods when an action happens, and Update polls the player for
 * some of them. Each trigger checks that tutorialPart names its own stage, then starts a coroutine
 * that shows the next instruction in the dialogue box, may spawn items next to the player, and
 * stores the next stage name. Side events, such as killing an agent, breaking something or running
 * out of an item, show a warning and then call StartCurrentPart, which replays the current stage's
 * instruction. Start must run before StartCinematics, since both rely on gc and the player agent
 * it provides.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

    //References.
    private GameController gc;
    
    //Member vars.
    public string tutorialPart;
    /// <summary>
    /// The player agent, taken from the game controller in Start; every polled condition, item
    /// spawn and teleport works on this agent.
    /// </summary>
    public Agent agent;
    /// <summary>
    /// The agent named Doctor, found by StartCinematics; every dialogue line is shown as spoken by
    /// it. It stays unset until StartCinematics runs.
    /// </summary>
    public Agent tutorialAgent;
    /// <summary>
    /// Seconds the player has spent walking during the FirstMove stage. It is not reset when the
    /// player stops, so the walking need not be continuous.
    /// </summary>
    public float timeCheck;
    /// <summary>
    /// Set once the shopkeeper dies; from then on, broken owned objects no longer produce a
    /// warning.
    /// </summary>
    private bool killedShopkeeper;
    /// <summary>
    /// Limits the broken-object warning to one showing; it is never cleared in this class.
    /// </summary>
    private bool warnedAboutBreaking;
    /// <summary>
    /// Limits the laser teleport and its warning to one occurrence; it is never cleared in this
    /// class.
    /// </summary>
    private bool steppedNearLaser;

    private void Start() {
        gc = GameController.gameController;
        agent = gc.playerAgent;
        // No trigger, Update case or StartCurrentPart case matches Move, so nothing happens until
        // StartCinematics runs TutorialCinematic1, which sets FirstMove.
        tutorialPart = "Move";
    }

    //Run the cinematic.
    public void StartCinematics() {
        
        //Stop input.
        gc.cinematics.currentCinematic = "Tutorial";

        //Get the agent for the tutorial.
        for (int i = 0; i < gc.agentList.Count; i ++) {
            // The loop does not stop at the first match, so with several agents named Doctor the
            // last one in the list is used; with none, tutorialAgent keeps its previous value.
            Agent currentAgent = gc.agentList[i];
            if (currentAgent.agentName == "Doctor") {
                tutorialAgent = currentAgent;
            }
        }

        StartCoroutine(TutorialCinematic1());
    }

    //FIRST TUTORIAL MOVE
    public IEnumerator TutorialCinematic1() {
        // Unlike the later stage coroutines, this one does not clear tutorialPart first; it is
        // also the replay target when StartCurrentPart sees FirstMove.
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Move around"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Move around"));
        }
        tutorialPart = "FirstMove";
    }

    public void FirstMove() {
        // Called from Update after one second of walking; once TutorialFirstMove clears
        // tutorialPart the check fails, so later calls start nothing.
        if (tutorialPart == "FirstMove") {
            StartCoroutine(TutorialFirstMove());
        }
    }

    public IEnumerator TutorialFirstMove() {
        // Every later stage coroutine clears the stage before its wait. This stops the trigger
        // from starting the coroutine again during the 0.5 second delay, since Update polls some
        // triggers every frame. It also makes any pending warning coroutine see a changed stage
        // and drop its message.
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open the door"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open the door"));
        }
        tutorialPart = "InteractDoor";
        
        //Update the agent so it doesn't run around when moving.
        tutorialAgent.startingPosition = new Vector2(46.8F + .01F, 49.3F);
        tutorialAgent.startingAngle = 0;
    }

    //INTERACT WITH DOOR
    public void InteractedDoor() {
        // Only reacts in the InteractDoor stage, so door interactions at any other point are
        // ignored by the tutorial.
        if (tutorialPart == "InteractDoor") {
            StartCoroutine(TutorialInteractDoor());
        }
    }

    public IEnumerator TutorialInteractDoor() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Retrieve from the chest blah blah blah blah blah blah blah blah blah blah"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Retrieve from the chest blah blah blah blah blah blah blah blah blah blah"));
        }
        tutorialPart = "RetrieveFromChest";
    }

    //RETRIEVE FROM CHEST
    public void RetrieveFromChest() {
        // Update calls this each frame once the player holds a Lockpick, but it only acts while
        // the stage is RetrieveFromChest.
        if (tutorialPart == "RetrieveFromChest") {
            StartCoroutine(TutorialRetrieveFromChest());
        }
    }

    public IEnumerator TutorialRetrieveFromChest() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Unlock the door"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Unlock the door"));
        }
        tutorialPart = "OpenDoor";
    }

    //OPEN DOOR
    public void OpenedDoor() {
        if (tutorialPart == "OpenDoor") {
            StartCoroutine(TutorialOpenDoor());
        }
    }

    public IEnumerator TutorialOpenDoor() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Purchase an item"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Purchase an item"));
        }
        // 500 Money is spawned beside the player for the purchase step; replaying this stage
        // through StartCurrentPart spawns another 500.
        SpawnTutorialItem("Money", 500);
        tutorialPart = "PurchaseItem";
    }

    //PURCHASE ITEM
    public void PurchaseItem() {
        // Update calls this once a Laptop is in the player's inventory during the PurchaseItem
        // stage.
        if (tutorialPart == "PurchaseItem") {
            StartCoroutine(TutorialPurchaseItem());
        }
    }

    public IEnumerator TutorialPurchaseItem() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use the computer to unlock the door"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use the computer to unlock the door"));
        }
        tutorialPart = "TargetSomething";
    }

    //TARGET SOMETHING
    public void TargetSomething() {
        if (tutorialPart == "TargetSomething") {
            StartCoroutine(TutorialTargetSomething());
        }
    }

    public IEnumerator TutorialTargetSomething() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use an item in your toolbar"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use an item in your toolbar"));
        }

        // Ten WallBypasser items support this stage. If they run out while the stage is
        // UseItemInToolbar, OutOfWallBypassers replays this coroutine and ten more are spawned.
        SpawnTutorialItem("WallBypasser", 10);
        tutorialPart = "UseItemInToolbar";
    }

    //USE ITEM IN TOOLBAR
    public void UseItemInToolbar() {
        // Update calls this when the player's y position reaches 58 during the UseItemInToolbar
        // stage.
        if (tutorialPart == "UseItemInToolbar") {
            StartCoroutine(TutorialUseItemInToolbar());
        }
    }

    public IEnumerator TutorialUseItemInToolbar() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Hit the target"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Hit the target"));
        }
        tutorialPart = "MeleeTarget";
    }

    //MELEE TARGET
    public void MeleeTarget(Agent myAgent) {
        // Both branches require the hit agent to be named Hobo. The second also requires the
        // player's equipped weapon to be BaseballBat, so hitting the target barehanded in the
        // weapon stage does nothing.
        if (tutorialPart == "MeleeTarget" && myAgent.agentName == "Hobo") {
            StartCoroutine(TutorialMeleeTarget());
        }
        else if (tutorialPart == "MeleeTargetWithWeapon" && agent.inventory.equippedWeapon.invItemName == "BaseballBat" && myAgent.agentName == "Hobo") {
            StartCoroutine(TutorialMeleeTargetWithWeapon());
        }
    }

    public IEnumerator TutorialMeleeTarget() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Hit the target with a weapon"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Hit the target with a weapon"));
        }

        // The bat is spawned with a count of 100. While the stage is MeleeTargetWithWeapon,
        // OutOfMelee replays this coroutine, which spawns a fresh bat.
        SpawnTutorialItem("BaseballBat", 100);
        tutorialPart = "MeleeTargetWithWeapon";
    }

    public IEnumerator TutorialMeleeTargetWithWeapon() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Cycle to choose the gun"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Cycle to choose the gun"));
        }

        // 18 Pistol items are spawned for the CycleWeapon and ShootTarget stages.
        SpawnTutorialItem("Pistol", 18);
        tutorialPart = "CycleWeapon";
    }

    //CYCLE WEAPON
    public void CycleWeapon() {
        // The stage only advances if the player actually holds a Pistol when cycling.
        if (tutorialPart == "CycleWeapon" && agent.inventory.HasItem("Pistol")) {
            StartCoroutine(TutorialCycleWeapon());
        }
    }

    public IEnumerator TutorialCycleWeapon() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Aim and attack"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Aim and attack"));
        }
        tutorialPart = "ShootTarget";
    }

    //SHOOT TARGET
    public void ShootTarget(Agent myAgent) {
        // Only a hit on the agent named Hobo while in ShootTarget advances the tutorial.
        if (tutorialPart == "ShootTarget" && myAgent.agentName == "Hobo") {
            StartCoroutine(TutorialShootTarget());
        }
    }

    public IEnumerator TutorialShootTarget() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open character sheet"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open character sheet"));
        }
        tutorialPart = "OpenCharacterSheet";
    }

    //OPEN CHARACTER SHEET
    public IEnumerator TutorialOpenCharacterSheet() {
        // This stage coroutine has no trigger method of its own; OpenedInterface starts it when
        // the character sheet opens in the OpenCharacterSheet stage.
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Combine Items"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Combine Items"));
        }
        // One AccuracyMod is spawned for the combining step.
        SpawnTutorialItem("AccuracyMod", 1);
        tutorialPart = "CombineItems";
    }

    //COMBINE ITEMS
    public void CombineItems() {
        if (tutorialPart == "CombineItems") {
            StartCoroutine(TutorialCombineItems());
        }
    }

    public IEnumerator TutorialCombineItems() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open your quest sheet"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open your quest sheet"));
        }
        tutorialPart = "OpenQuestSheet";
    }

    //OPEN QUEST SHEET
    public IEnumerator TutorialOpenQuestSheet() {
        // Started from OpenedInterface when the quest sheet opens in the OpenQuestSheet stage.
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Lose Health"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Lose Health"));
        }
        tutorialPart = "LoseHealth";
    }

    //LOSE HEALTH
    public void LoseHealth() {
        // Reacts to any call during the LoseHealth stage; nothing here checks what caused the
        // health loss.
        if (tutorialPart == "LoseHealth") {
            StartCoroutine(TutorialLoseHealth());
        }
    }

    public IEnumerator TutorialLoseHealth() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use Quick Health"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use Quick Health"));
        }
        // One BaconCheeseburger is spawned; during QuickHealth, OutOfMeds replays this coroutine,
        // which spawns another.
        SpawnTutorialItem("BaconCheeseburger", 1);
        tutorialPart = "QuickHealth";
    }

    //QUICK HEALTH
    public void QuickHealth() {
        if (tutorialPart == "QuickHealth") {
            StartCoroutine(TutorialQuickHealth());
        }
    }

    public IEnumerator TutorialQuickHealth() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Throw item at target"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Throw item at target"));
        }
        // Ten Rock items are spawned for the throwing step.
        SpawnTutorialItem("Rock", 10);
        tutorialPart = "ThrowItemAtTarget";
    }

    //THROW ITEM AT TARGET
    public void ThrowItemAtTarget() {
        if (tutorialPart == "ThrowItemAtTarget") {
            StartCoroutine(TutorialThrowItemAtTarget());
        }
    }

    public IEnumerator TutorialThrowItemAtTarget() {
        tutorialPart = string.Empty;
        yield return new WaitForSeconds(0.5F);
        gc.mainGUI.ShowDialogueBox();
        if (gc.playerAgent.controllerType == "Keyboard") {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Complete the mission"));
        } else {
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Complete the mission"));
        }
        tutorialPart = "CompleteMission";
    }

    //COMPLETED MISSION
    public void CompleteMission() {
        // The last stage only logs completion. tutorialPart stays CompleteMission, which also
        // turns off the laser teleport.
        if (tutorialPart == "CompleteMission") {
            Debug.Log("COMPLETED");
        }
    }

    //OPENED INTERFACE
    public void OpenedInterface(string interfaceType) {
        // Each branch needs the GUI flag for that interface, the matching interfaceType and the
        // matching stage. The inventory branch only logs.
        if (gc.mainGUI.openedInventory && interfaceType == "Inventory" && tutorialPart == "OpenInventory") {
            Debug.Log("INVENTORY");
        }
        else if (gc.mainGUI.openedCharacterSheet && interfaceType == "CharacterSheet" && tutorialPart == "OpenCharacterSheet") {
            StartCoroutine(TutorialOpenCharacterSheet());
        }
        else if (gc.mainGUI.openedQuestSheet && interfaceType == "QuestSheet" && tutorialPart == "OpenQuestSheet") {
            StartCoroutine(TutorialOpenQuestSheet());
        }
    }

    //KILLED AGENT.
    public void KillAgent(Agent myAgent) {
        // Deaths of any agent with a positive isPlayer, and of the Doctor, get no reaction.
        if (myAgent.isPlayer > 0) {
            return;
        }
        if (myAgent.agentName == "Doctor") {
            return;
        }
        // Agent names other than Shopkeeper and Hobo produce no reaction.
        if (myAgent.agentName == "Shopkeeper") {
            StartCoroutine(TutorialKilledShopkeeper());
        }
        else if (myAgent.agentName == "Hobo") {
            StartCoroutine(TutorialKilledHobo());
        }
    }

    //KILLED SHOPKEEPER
    public IEnumerator TutorialKilledShopkeeper() {
        // Set before the first yield, so it takes effect as soon as StartCoroutine returns and
        // BreakOwned stops warning at once.
        killedShopkeeper = true;
        // Warning coroutines all follow this shape. They remember the stage, wait 0.6 seconds, and
        // show the warning only if the stage has not changed. After 2 more seconds they replay the
        // stage's instruction, again only if the stage is unchanged. For example, if the stage was
        // empty because a stage coroutine was mid-delay, it has become the next stage name by 0.6
        // seconds, so the warning is dropped.
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Killed the shopkeeper!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                // Replaying puts the stage's instruction back in the dialogue box after the
                // warning, and re-spawns any items that stage hands out.
                StartCurrentPart();
            }
        }
    }

    //KILLED HOBO
    public IEnumerator TutorialKilledHobo() {
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Killed the hobo!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                StartCurrentPart();
            }
        }
    }    

    //BROKE AN OWNED OBJECT
    public void BreakOwned() {
        // Warns at most once, and never after the shopkeeper has been killed.
        if (!warnedAboutBreaking && !killedShopkeeper) {
            StartCoroutine(TutorialBreakOwned());
        }
    }

    public IEnumerator TutorialBreakOwned() {
        // Set before the first yield, so repeated breakages in the same frame start only one
        // warning.
        warnedAboutBreaking = true;
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Broke something!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                StartCurrentPart();
            }
        }
    }

    //OUT OF WALL BYAPSSERS
    public void OutOfWallBypassers() {
        // Only the UseItemInToolbar stage reacts, which is the stage whose coroutine handed out
        // WallBypassers.
        if (tutorialPart == "UseItemInToolbar") {
            StartCoroutine(TutorialOutOfWallBypassers());
        }
    }

    public IEnumerator TutorialOutOfWallBypassers() {
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Out of wall bypassers!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                // During UseItemInToolbar this replays TutorialTargetSomething, which spawns
                // another ten WallBypassers and sets the stage back to UseItemInToolbar.
                StartCurrentPart();
            }
        }
    }

    //OUT OF MELEE ATTACKS
    public void OutOfMelee() {
        // Only reacts while the weapon stage is active.
        if (tutorialPart == "MeleeTargetWithWeapon") {
            StartCoroutine(TutorialOutOfMelee());
        }
    }

    public IEnumerator TutorialOutOfMelee() {
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Broke melee!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                // During MeleeTargetWithWeapon this replays TutorialMeleeTarget, which spawns
                // another BaseballBat.
                StartCurrentPart();
            }
        }
    }
    
    //OUT OF BULLETS
    public void OutOfBullets() {
        if (tutorialPart == "ShootTarget") {
            StartCoroutine(TutorialOutOfBullets());
        }
    }

    public IEnumerator TutorialOutOfBullets() {
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Out of bullets!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                // In ShootTarget this replays TutorialCycleWeapon, which shows the aiming
                // instruction again; that coroutine spawns no items.
                StartCurrentPart();
            }
        }
    }

    //OUT OF MEDS
    public void OutOfMeds() {
        if (tutorialPart == "QuickHealth") {
            StartCoroutine(TutorialOutOfMeds());
        }
    }

    public IEnumerator TutorialOutOfMeds() {
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Out of meds!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                // In QuickHealth this replays TutorialLoseHealth, which spawns another
                // BaconCheeseburger.
                StartCurrentPart();
            }
        }
    }
    
    //STEPPED NEAR LASER
    public void SteppedNearLaser() {
        // Runs at most once, and not in the final stage. Update calls this every frame the player
        // stands in the zone, so the flag must be set before the next frame.
        // TutorialSteppedNearLaser sets it before its first yield, and that first part runs inside
        // the StartCoroutine call below.
        if (tutorialPart != "CompleteMission" && !steppedNearLaser) {
            // The first effect marks the spot the player leaves, and the second marks the spot at
            // (59.5, 50) where they arrive; the z coordinate is kept.
            gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
            // The destination has y 50, which is outside the zone below y 46.5 that Update checks,
            // so the player is not caught again.
            agent.Teleport(new Vector3(59.5F, 50.0F, agent.tr.position.z));
            // Sets the camera's fastLerpTime to 0.3 after the jump; nothing in this class restores
            // it.
            agent.agentCamera.fastLerpTime = 0.3F;

            gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
            gc.audioHandler.Play(agent, "Spawn");
                StartCoroutine(TutorialSteppedNearLaser());
        }
    }

    public IEnumerator TutorialSteppedNearLaser() {
        steppedNearLaser = true;
        string tempTutorialPart = tutorialPart;
        yield return new WaitForSeconds(0.6F);
        if (tempTutorialPart == tutorialPart) {
            gc.mainGUI.ShowDialogueBox();
            StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Stepped near the laser!"));
            yield return new WaitForSeconds(2.0F);
            if (tempTutorialPart == tutorialPart) {
                StartCurrentPart();
            }
        }
    }

    /// <summary>
    /// Maps each stage name to the coroutine that sets that stage, so running it shows the same
    /// instruction again and ends with tutorialPart unchanged. An empty stage, or a name not listed
    /// here such as Move, does nothing. Replayed coroutines other than TutorialCinematic1 clear the
    /// stage for 0.5 seconds, so triggers are ignored during that time.
    /// </summary>
    public void StartCurrentPart() {
        switch (tutorialPart) {
            case ("FirstMove"):
                StartCoroutine(TutorialCinematic1());
                break;

            case ("InteractDoor"):
                StartCoroutine(TutorialFirstMove());
                break;

            case ("RetrieveFromChest"):
                StartCoroutine(TutorialInteractDoor());
                break;

            case ("OpenDoor"):
                StartCoroutine(TutorialRetrieveFromChest());
                break;

            case ("PurchaseItem"):
                StartCoroutine(TutorialOpenDoor());
                break;

            case ("TargetSomething"):
                StartCoroutine(TutorialPurchaseItem());
                break;

            case ("UseItemInToolbar"):
                StartCoroutine(TutorialTargetSomething());
                break;

            case ("MeleeTarget"):
                StartCoroutine(TutorialUseItemInToolbar());
                break;

            case ("MeleeTargetWithWeapon"):
                StartCoroutine(TutorialMeleeTarget());
                break;

            case ("CycleWeapon"):
                StartCoroutine(TutorialMeleeTargetWithWeapon());
                break;

            case ("ShootTarget"):
                StartCoroutine(TutorialCycleWeapon());
                break;

            case ("OpenCharacterSheet"):
                StartCoroutine(TutorialShootTarget());
                break;

            case ("CombineItems"):
                StartCoroutine(TutorialOpenCharacterSheet());
                break;

            case ("OpenQuestSheet"):
                StartCoroutine(TutorialCombineItems());
                break;

            case ("LoseHealth"):
                StartCoroutine(TutorialOpenQuestSheet());
                break;

            case ("QuickHealth"):
                StartCoroutine(TutorialLoseHealth());
                break;

            case ("ThrowItemAtTarget"):
                StartCoroutine(TutorialQuickHealth());
                break;

            case ("CompleteMission"):
                StartCoroutine(TutorialThrowItemAtTarget());
                break;
        }
    }

    //SPAWN TUTORIAL ITEM
    public void SpawnTutorialItem(string itemName, int numItems) {
        // Builds an inventory entry with the given name and count, lets SetupDetails fill in the
        // rest, and spawns it as a world item at a spot the tile info picks near the player.
        InvItem invItem = new InvItem();
        invItem.invItemName = itemName;
        invItem.invItemCount = numItems;
        invItem.SetupDetails(false);
        Item item = gc.spawnerMain.SpawnItem(gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32F, 0.96F, true, false), invItem);
        // Marks the spawned item so the player can pick it up.
        item.SetCantPickUp(false);
        gc.spawnerMain.SpawnParticleEffect("Spawn", item.tr.position);
        gc.audioHandler.Play(item, "Spawn");
    }

    //UPDATE
    private void Update() {
        // Polling runs only when the level type is Tutorial, so the component does nothing in
        // other levels.
        if (gc.levelType == "Tutorial") {
            switch (tutorialPart) {
                case ("FirstMove"):
                    // At 60 frames per second, about 60 walking frames add up to 1.0. Since
                    // stopping does not reset timeCheck, 0.6 seconds of walking, a pause and 0.4
                    // seconds more also complete the stage.
                    if (agent.walking) {
                        timeCheck += Time.deltaTime;
                    }
                    if (timeCheck >= 1.0F) {
                        timeCheck = 0.0F;
                        FirstMove();
                    }
                    break;

                case ("RetrieveFromChest"):
                    // Checked every frame, but only the first call starts the coroutine, because
                    // that coroutine clears the stage before its first yield.
                    if (agent.inventory.HasItem("Lockpick")) {
                        RetrieveFromChest();
                    }
                    break;

                case ("PurchaseItem"):
                    if (agent.inventory.HasItem("Laptop")) {
                        PurchaseItem();
                    }
                    break;

                case ("UseItemInToolbar"):
                    // The player's y position alone decides this stage; no item use is checked
                    // here.
                    if (agent.tr.position.y >= 58.0F) {
                        UseItemInToolbar();
                    }
                    break;
            }
            
            // The laser zone is x above 58 and y below 46.5. It is checked in every stage, and
            // SteppedNearLaser itself filters out the final stage and repeats.
            if (agent.tr.position.x > 58.0F) {
                if (agent.tr.position.y < 46.5) {
                    SteppedNearLaser();
                }
            }
        }
    }
}
