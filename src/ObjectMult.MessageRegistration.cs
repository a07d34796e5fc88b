/*
 * Connects the network layer's message dispatch to the Cmd, Rpc and Target methods of ObjectMult,
 * and exposes three synchronized equipment strings. When the type initializes, the static
 * constructor stores one handler for each message id. When a message arrives, the network layer
 * looks up its id and calls that handler. The handler reads the arguments from the NetworkReader
 * in the exact order the sender wrote them, then calls the matching method on the component.
 * Command handlers do nothing unless the server is active. The equipment properties send every
 * write through SetSyncVar, so each change sets its own dirty bit for the next state update.
 */
using UnityEngine;
using UnityEngine.Networking;
using Unity;

public partial class ObjectMult : NetworkBehaviour
{
    /// <summary>
    /// Message ids: each Call method writes one of these after the message type, and the receiver
    /// picks the handler registered for it below. Each is a fixed hash of the method's name.
    /// </summary>
    private static int kCmdCmdAddStatusEffect = -1946864918;
    /// <summary>
    /// A Call method writes this value and the static constructor registers the handler under it,
    /// so both ends must run code with the same number. Peers built with different values here will
    /// not reach each other's handlers. The static constructor reads these fields only once, so
    /// assigning one later changes what is sent but not where the handler is registered.
    /// </summary>
    private static int kCmdCmdAgentAttack = 1399836723;
    private static int kCmdCmdAgentFlash = 188064933;
    private static int kCmdCmdAgentGoHere = 1565687523;
    private static int kCmdCmdAgentTouchAgent = -1911941263;
    private static int kCmdCmdAttackMeleeObject = -1993211791;
    private static int kCmdCmdAttackMeleePos = -508120478;
    private static int kCmdCmdAttackProjectileObject = -334516566;
    private static int kCmdCmdAttackProjectilePos = -1932175671;
    private static int kCmdCmdAttackProjectilePosMore = -512788034;
    private static int kCmdCmdBulletHitAgent = -784823794;
    private static int kCmdCmdBulletHitItem = -1826181398;
    private static int kCmdCmdBulletHitObjectReal = 1374973972;
    private static int kCmdCmdBulletHitWall = -1825782367;
    private static int kCmdCmdChangeHealth = -877329306;
    private static int kCmdCmdChangeHealthNPC = -1641281381;
    private static int kCmdCmdDamageObject = -1192685112;
    private static int kCmdCmdDestroyWall = -1719934102;
    private static int kCmdCmdDropItem = -806829604;
    private static int kCmdCmdEnterBox = 1815094029;
    private static int kCmdCmdEquipItem = -1927777431;
    private static int kCmdCmdEquipItemWithContent = -1823278678;
    private static int kCmdCmdExitBox = -1188934317;
    private static int kCmdCmdExplosionHitObject = 1002500055;
    private static int kCmdCmdFireAddTimesDamaged = -2015596704;
    private static int kCmdCmdInteract = 196430192;
    private static int kCmdCmdInteractFar = 2106463111;
    private static int kCmdCmdKnockBack = -2027740191;
    private static int kCmdCmdMeleeHitAgent = -1331068468;
    private static int kCmdCmdMeleeHitItem = 234407788;
    private static int kCmdCmdMeleeHitMelee = -1320039365;
    private static int kCmdCmdMeleeHitObjectReal = 1505664790;
    private static int kCmdCmdMeleeHitWall = 234806819;
    private static int kCmdCmdObjectAction = 2026694799;
    private static int kCmdCmdObjectActionExtraFloat = -108247525;
    private static int kCmdCmdObjectActionExtraString = 1318958130;
    private static int kCmdCmdOwnCheck = 1257487452;
    private static int kCmdCmdPlayAudioPlayer = -1066707447;
    private static int kCmdCmdPlayObjectAnim = 1990457342;
    private static int kCmdCmdProvideInfluenceAngleToServer = -885714013;
    private static int kCmdCmdProvideRotationToServer = 898832771;
    private static int kCmdCmdProvideWalkingToServer = 573242128;
    private static int kCmdCmdRemoveStatusEffect = -1319480959;
    private static int kCmdCmdRetrieveDestroyedWalls = 436372070;
    private static int kCmdCmdScreenEffect = 1746398039;
    private static int kCmdCmdSendChatMessage = -1248035731;
    private static int kCmdCmdSpawnAgent = -1596645116;
    private static int kCmdCmdSpawnExplosion = 2030369172;
    private static int kCmdCmdSpawnFire = 918477911;
    private static int kCmdCmdSpawnGas = 1692197016;
    private static int kCmdCmdSpawnNoise = -1584397031;
    private static int kCmdCmdSpawnStatusText = 1304447392;
    private static int kCmdCmdStartOperating = 1401478841;
    private static int kCmdCmdStopAudio = -1400633094;
    private static int kCmdCmdStopInteract = -1058642286;
    private static int kCmdCmdStopOperating = -1592913819;
    private static int kCmdCmdTakeItemFromAgent = 1359674471;
    private static int kCmdCmdTakeItemFromChest = 1361551459;
    private static int kCmdCmdTakeItemFromShop = 2122607956;
    private static int kCmdCmdThrowItem = 35481375;
    private static int kCmdCmdUnequipArmor = 632918146;
    private static int kCmdCmdUnequipArmorHead = -1782857342;
    /// <summary>
    /// Rpc ids begin here. They are registered through RegisterRpcDelegate rather than
    /// RegisterCommandDelegate, so they are dispatched on the receiving client instead of the
    /// server.
    /// </summary>
    private static int kRpcRpcAddItem = 1749609935;
    private static int kRpcRpcAddStatusEffect = 552414943;
    private static int kRpcRpcAgentFlash = -2028780656;
    private static int kRpcRpcAttackMeleeObject = -1071983834;
    private static int kRpcRpcAttackMeleePos = -427498547;
    private static int kRpcRpcAttackProjectileObject = 1421296917;
    private static int kRpcRpcAttackProjectilePos = -1395371970;
    private static int kRpcRpcAttackProjectilePosMore = -1917144909;
    private static int kRpcRpcChangeHealth = -962161519;
    private static int kRpcRpcDestroy = 160915061;
    private static int kRpcRpcDestroyLightReal = 229817567;
    private static int kRpcRpcDestroyWall = -1722670625;
    private static int kRpcRpcEnterBox = 1848541368;
    private static int kRpcRpcEquipItem = -890909922;
    private static int kRpcRpcEquipItemWithContent = 1932734165;
    private static int kRpcRpcExitBox = 1583091272;
    private static int kRpcRpcInteractFail = 791014617;
    private static int kRpcRpcInteractSuccess = 2145389672;
    private static int kRpcRpcInteractSuccessLoadItemsFromChest = -631206235;
    private static int kRpcRpcMeleeHitObjectFake = -1400648;
    private static int kRpcRpcObjectAction = 1941862586;
    private static int kRpcRpcObjectActionExtraFloat = 1647565958;
    private static int kRpcRpcObjectActionExtraString = -85398745;
    private static int kRpcRpcPlayAudioObject = 1394956892;
    private static int kRpcRpcPlayAudioPlayer = 1432572414;
    private static int kRpcRpcPlayObjectAnim = 2071079273;
    private static int kRpcRpcPlayObjectSpriteEffect = 360599566;
    private static int kRpcRpcRemoveStatusEffect = 1468781932;
    private static int kRpcRpcSay = -1840910362;
    private static int kRpcRpcSayDialogue = -1941116962;
    private static int kRpcRpcScreenEffect = 1661565826;
    private static int kRpcRpcSendChatMessage = 1251244130;
    private static int kRpcRpcSetObjectSprite = -1951954975;
    private static int kRpcRpcSetRel = -119564548;
    private static int kRpcRpcSpawnExplosion = 2110991103;
    private static int kRpcRpcSpawnParticleEffect = 1921122829;
    private static int kRpcRpcSpawnStateIndicator = 1091442388;
    private static int kRpcRpcSpawnStatusText = -491240043;
    private static int kRpcRpcStateIndicatorOff = 2022600908;
    private static int kRpcRpcStopAudio = -363765585;
    private static int kRpcRpcTakeItemFromAgent = -2014064868;
    private static int kRpcRpcTakeItemFromChest = -2012187880;
    private static int kRpcRpcTakeItemFromShop = -2004094977;
    private static int kRpcRpcThrowItemAtObject = 769488966;
    private static int kRpcRpcThrowItemAtPos = -928427347;
    private static int kRpcRpcUnequipArmor = 548085933;
    private static int kRpcRpcUnequipArmorHead = -1614592979;
    /// <summary>
    /// The single Target id goes through RegisterRpcDelegate like the Rpc ids, so a targeted
    /// message is found by the same rpc lookup on the client that receives it.
    /// </summary>
    private static int kTargetRpcTargetRetrieveDestroyedWalls = 49232829;

    /// <summary>
    /// Registers every Invoke handler under its id, so a message read back by the network layer
    /// reaches the matching Cmd, Rpc or Target method on this component.
    /// </summary>
    static ObjectMult()
    {
        // Registration runs once, when the type is first used, and records typeof(ObjectMult) with
        // each id. Each entry is keyed by its id, so the order of these lines does not matter, and
        // adding a message needs both a new id field and a new line here.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddStatusEffect, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAddStatusEffect));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentAttack, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAgentAttack));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentFlash, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAgentFlash));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentGoHere, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAgentGoHere));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentTouchAgent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAgentTouchAgent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackMeleeObject, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAttackMeleeObject));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackMeleePos, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAttackMeleePos));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectileObject, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAttackProjectileObject));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectilePos, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAttackProjectilePos));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectilePosMore, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdAttackProjectilePosMore));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitAgent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdBulletHitAgent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitItem, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdBulletHitItem));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitObjectReal, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdBulletHitObjectReal));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitWall, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdBulletHitWall));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangeHealth, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdChangeHealth));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangeHealthNPC, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdChangeHealthNPC));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDamageObject, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdDamageObject));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyWall, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdDestroyWall));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDropItem, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdDropItem));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEnterBox, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdEnterBox));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEquipItem, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdEquipItem));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEquipItemWithContent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdEquipItemWithContent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExitBox, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdExitBox));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExplosionHitObject, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdExplosionHitObject));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFireAddTimesDamaged, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdFireAddTimesDamaged));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdInteract, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdInteract));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdInteractFar, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdInteractFar));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdKnockBack, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdKnockBack));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitAgent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdMeleeHitAgent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitItem, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdMeleeHitItem));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitMelee, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdMeleeHitMelee));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitObjectReal, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdMeleeHitObjectReal));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitWall, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdMeleeHitWall));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectAction, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdObjectAction));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraFloat, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdObjectActionExtraFloat));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraString, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdObjectActionExtraString));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOwnCheck, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdOwnCheck));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdPlayAudioPlayer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdPlayAudioPlayer));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdPlayObjectAnim, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdPlayObjectAnim));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideInfluenceAngleToServer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdProvideInfluenceAngleToServer));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideRotationToServer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdProvideRotationToServer));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideWalkingToServer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdProvideWalkingToServer));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveStatusEffect, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdRemoveStatusEffect));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveDestroyedWalls, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdRetrieveDestroyedWalls));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdScreenEffect, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdScreenEffect));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSendChatMessage, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSendChatMessage));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnAgent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnAgent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnExplosion, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnExplosion));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnFire, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnFire));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnGas, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnGas));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnNoise, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnNoise));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnStatusText, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdSpawnStatusText));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartOperating, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdStartOperating));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopAudio, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdStopAudio));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopInteract, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdStopInteract));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopOperating, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdStopOperating));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromAgent, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdTakeItemFromAgent));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromChest, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdTakeItemFromChest));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromShop, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdTakeItemFromShop));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdThrowItem, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdThrowItem));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdUnequipArmor, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdUnequipArmor));
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdUnequipArmorHead, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdUnequipArmorHead));
        // From here on, handlers are registered with RegisterRpcDelegate but still wrapped in
        // CmdDelegate. That is why every Invoke method in this class, command or rpc, has the same
        // two parameters: the component and the reader.
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddItem, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAddItem));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddStatusEffect, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAddStatusEffect));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAgentFlash, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAgentFlash));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackMeleeObject, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAttackMeleeObject));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackMeleePos, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAttackMeleePos));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectileObject, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAttackProjectileObject));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectilePos, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAttackProjectilePos));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectilePosMore, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcAttackProjectilePosMore));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeHealth, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcChangeHealth));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroy, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcDestroy));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyLightReal, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcDestroyLightReal));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyWall, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcDestroyWall));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEnterBox, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcEnterBox));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEquipItem, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcEquipItem));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEquipItemWithContent, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcEquipItemWithContent));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcExitBox, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcExitBox));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractFail, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcInteractFail));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccess, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcInteractSuccess));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccessLoadItemsFromChest, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcInteractSuccessLoadItemsFromChest));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcMeleeHitObjectFake, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcMeleeHitObjectFake));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectAction, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcObjectAction));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraFloat, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcObjectActionExtraFloat));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraString, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcObjectActionExtraString));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayAudioObject, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcPlayAudioObject));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayAudioPlayer, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcPlayAudioPlayer));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayObjectAnim, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcPlayObjectAnim));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayObjectSpriteEffect, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcPlayObjectSpriteEffect));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveStatusEffect, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcRemoveStatusEffect));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSay, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSay));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSayDialogue, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSayDialogue));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcScreenEffect, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcScreenEffect));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSendChatMessage, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSendChatMessage));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetObjectSprite, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSetObjectSprite));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetRel, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSetRel));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnExplosion, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSpawnExplosion));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnParticleEffect, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSpawnParticleEffect));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnStateIndicator, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSpawnStateIndicator));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnStatusText, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSpawnStatusText));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStateIndicatorOff, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcStateIndicatorOff));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopAudio, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcStopAudio));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromAgent, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcTakeItemFromAgent));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromChest, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcTakeItemFromChest));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromShop, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcTakeItemFromShop));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcThrowItemAtObject, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcThrowItemAtObject));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcThrowItemAtPos, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcThrowItemAtPos));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnequipArmor, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcUnequipArmor));
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnequipArmorHead, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcUnequipArmorHead));
        // The Target handler is named InvokeRpcTargetRetrieveDestroyedWalls, without the doubled
        // prefix of the Rpc handlers, while its id field starts with kTargetRpc. Renaming either
        // one means updating this line to match.
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveDestroyedWalls, new NetworkBehaviour.CmdDelegate(InvokeRpcTargetRetrieveDestroyedWalls));
    }

    /// <summary>
    /// Reading returns the field as is. Writing goes through SetSyncVar, so the new weapon string
    /// is flagged for the next sync.
    /// </summary>
    public string NetworkequippedWeapon
    {
        get
        {
            return equippedWeapon;
        }
        set
        {
            // When the value changes, SetSyncVar assigns the field and sets bit 1u in the dirty
            // mask. The three properties use bits 1, 2 and 4, which are distinct powers of two, so
            // changing the weapon and the armor before one sync gives mask 3 and both are sent.
            // Assigning equippedWeapon directly skips the bit, and clients are not told.
            base.SetSyncVar<string>(value, ref equippedWeapon, 1u);
        }
    }

    public string NetworkequippedArmor
    {
        get
        {
            return equippedArmor;
        }
        set
        {
            // Bit 2u belongs to equippedArmor. Another synced field would need the next free bit,
            // 8u, because reusing 1, 2 or 4 would make one change flag two fields at once.
            base.SetSyncVar<string>(value, ref equippedArmor, 2u);
        }
    }

    public string NetworkequippedArmorHead
    {
        get
        {
            return equippedArmorHead;
        }
        set
        {
            // Bit 4u belongs to equippedArmorHead. Assigning the string the field already holds
            // leaves the mask unchanged, so no update goes out for it.
            base.SetSyncVar<string>(value, ref equippedArmorHead, 4u);
        }
    }

    /// <summary>
    /// Command handlers run on the server. Each reads the arguments in the order its CallCmd
    /// method wrote them and calls the Cmd method on the target object.
    /// </summary>
    protected static void InvokeCmdCmdProvideWalkingToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        // Every command handler starts with this guard. On a peer where the server is not active,
        // it logs and returns before reading any argument, so the Cmd method never runs there. On
        // a host that is both server and client, NetworkServer.active is true and the command runs
        // locally.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdProvideWalkingToServer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdProvideWalkingToServer(reader.ReadBoolean());
    }

    /// <summary>
    /// The rotation arrives as a packed unsigned 32-bit value and is cast to int. In C#'s default
    /// unchecked context the cast keeps the bits, so a rotation of -90 sent as its uint form
    /// 4294967206 reads back as -90.
    /// </summary>
    protected static void InvokeCmdCmdProvideRotationToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            // The log text names the command, so a misrouted call can be traced to its sender.
            Debug.LogError("Command CmdProvideRotationToServer called on client.");
            // Returning drops the call without any reply, so the sender gets no signal that the
            // command was not run.
            return;
        }
        ((ObjectMult)obj).CmdProvideRotationToServer((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Only the low 8 bits survive the cast to byte, so any angle above 255 wraps: 300 arrives as
    /// 44. The usable range of this argument is therefore 0 to 255.
    /// </summary>
    protected static void InvokeCmdCmdProvideInfluenceAngleToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdProvideInfluenceAngleToServer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdProvideInfluenceAngleToServer((byte)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// C# evaluates arguments left to right, so the reads happen in parameter order: network id
    /// first, then the flag. Swapping the parameters of CmdAttackMeleeObject without changing the
    /// order in its Call method would read the id bytes as a bool and throw off everything after
    /// them.
    /// </summary>
    protected static void InvokeCmdCmdAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackMeleeObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackMeleeObject(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// This has the same shape as the object variant, with a Vector2 target position in place of
    /// the id. The two are separate messages with separate ids, so which one is used is decided
    /// where the call is sent.
    /// </summary>
    protected static void InvokeCmdCmdAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackMeleePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackMeleePos(reader.ReadVector2(), reader.ReadBoolean());
    }

    /// <summary>
    /// The values are read as network id, bool, then packed int. Packed values up to 240 take one
    /// byte. A negative int becomes a large unsigned number and takes five, but still casts back to
    /// the same int.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectileObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectileObject(reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is the position variant of the one above: Vector2, bool, packed int. Only the
    /// first read differs, so the two handlers cannot share a Call method.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectilePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectilePos(reader.ReadVector2(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The flag sits between two arrays. The Vector2 array from
    /// GeneratedNetworkCode._ReadArrayVector2_None must be consumed in full before the bool can be
    /// read, so any mismatch in how that array was written shifts the flag and the int array after
    /// it.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectilePosMore called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectilePosMore(GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// Five values in fixed order: a string, a Vector2, a packed int, a bool and a 4-byte float
    /// from ReadSingle. The float is read last, so it is correct only if every earlier value used
    /// exactly its expected bytes.
    /// </summary>
    protected static void InvokeCmdCmdThrowItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdThrowItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdThrowItem(reader.ReadString(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadSingle());
    }

    /// <summary>
    /// Each melee hit handler reads one network id and nothing else. CmdMeleeHitAgent,
    /// CmdMeleeHitMelee, CmdMeleeHitObjectReal, CmdMeleeHitItem and CmdMeleeHitWall differ only in
    /// which message id and method they use.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitAgent(reader.ReadNetworkId());
    }

    /// <summary>
    /// The payload matches CmdMeleeHitAgent, a single id. Only the registered id tells the two
    /// apart, so sending on the wrong id calls the other method with a valid-looking argument.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitMelee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitMelee called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitMelee(reader.ReadNetworkId());
    }

    /// <summary>
    /// The payload is a single id, read the same way as the other melee hits.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitObjectReal called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitObjectReal(reader.ReadNetworkId());
    }

    /// <summary>
    /// The payload is a single id. An item target uses the same encoding as agents and walls.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitItem(reader.ReadNetworkId());
    }

    /// <summary>
    /// The wall is identified by a network id, like the other melee targets, not by a position.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitWall(reader.ReadNetworkId());
    }

    /// <summary>
    /// Bullet hits carry the target id and then a packed int. The four bullet handlers share this
    /// layout, but each Call method writes its own, so a change to one does not carry over to the
    /// others.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitAgent(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is id then packed int, the same as CmdBulletHitAgent.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitObjectReal called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitObjectReal(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is id then packed int. The int is cast back from uint, so negative values survive
    /// the trip.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitItem(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is id then packed int, as for the other bullet hits, with the wall also addressed
    /// by network id.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitWall(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The touched agent is the only argument read. The component this runs on supplies the other
    /// side of the contact.
    /// </summary>
    protected static void InvokeCmdCmdAgentTouchAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentTouchAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentTouchAgent(reader.ReadNetworkId());
    }

    /// <summary>
    /// ReadQuaternion reads four floats, so this message carries 16 bytes of rotation between the
    /// id and the packed int. The int can only be read after all four floats.
    /// </summary>
    protected static void InvokeCmdCmdKnockBack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdKnockBack called on client.");
            return;
        }
        ((ObjectMult)obj).CmdKnockBack(reader.ReadNetworkId(), reader.ReadQuaternion(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The interaction target is a single network id. The handler passes it on without checking it.
    /// </summary>
    protected static void InvokeCmdCmdInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdInteract called on client.");
            return;
        }
        ((ObjectMult)obj).CmdInteract(reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout matches CmdInteract, a single id. Near and far interaction are told apart only by
    /// message id.
    /// </summary>
    protected static void InvokeCmdCmdInteractFar(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdInteractFar called on client.");
            return;
        }
        ((ObjectMult)obj).CmdInteractFar(reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout is a single id, the same as the interact commands.
    /// </summary>
    protected static void InvokeCmdCmdStopInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopInteract called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopInteract(reader.ReadNetworkId());
    }

    /// <summary>
    /// The handler reads nothing from the reader, so the message needs only its id. Any extra
    /// payload bytes would be ignored.
    /// </summary>
    protected static void InvokeCmdCmdStartOperating(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStartOperating called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStartOperating();
    }

    /// <summary>
    /// Like CmdStartOperating, this takes no arguments, and the reader is left untouched.
    /// </summary>
    protected static void InvokeCmdCmdStopOperating(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopOperating called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopOperating();
    }

    /// <summary>
    /// The handler reads an id, then a string, and passes the string on as read, without inspecting
    /// it.
    /// </summary>
    protected static void InvokeCmdCmdObjectAction(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdObjectAction called on client.");
            return;
        }
        ((ObjectMult)obj).CmdObjectAction(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Two strings are read back to back. Because both have the same type, swapping them in the
    /// Call method or in CmdObjectActionExtraString compiles and runs but silently swaps their
    /// meaning.
    /// </summary>
    protected static void InvokeCmdCmdObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdObjectActionExtraString called on client.");
            return;
        }
        ((ObjectMult)obj).CmdObjectActionExtraString(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// The layout is id, string, then a 4-byte float. It matches the ExtraString variant except for
    /// the last read.
    /// </summary>
    protected static void InvokeCmdCmdObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdObjectActionExtraFloat called on client.");
            return;
        }
        ((ObjectMult)obj).CmdObjectActionExtraFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadSingle());
    }

    /// <summary>
    /// The layout is id, Vector2, string. The id is read first, so it comes before the destination
    /// position on the wire.
    /// </summary>
    protected static void InvokeCmdCmdAgentGoHere(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentGoHere called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentGoHere(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadString());
    }

    /// <summary>
    /// Two network ids are read in a row. Since both have the same type, reversing them in either
    /// method compiles but swaps which agent acts on which.
    /// </summary>
    protected static void InvokeCmdCmdAgentAttack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentAttack called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentAttack(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout is id then string. It is shared with the shop and agent variants below, which
    /// differ only by message id.
    /// </summary>
    protected static void InvokeCmdCmdTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTakeItemFromChest called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTakeItemFromChest(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// The layout is id then string, the same as CmdTakeItemFromChest.
    /// </summary>
    protected static void InvokeCmdCmdTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTakeItemFromShop called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTakeItemFromShop(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// The layout is id then string, the same as the chest and shop variants.
    /// </summary>
    protected static void InvokeCmdCmdTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTakeItemFromAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTakeItemFromAgent(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Five reads: Vector2, a byte that wraps above 255 like the influence angle, bool, packed int,
    /// bool. The two bools are told apart only by their place, third and fifth.
    /// </summary>
    protected static void InvokeCmdCmdSpawnExplosion(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnExplosion called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnExplosion(reader.ReadVector2(), (byte)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// The layout is id then packed int, the same as the bullet hit messages.
    /// </summary>
    protected static void InvokeCmdCmdExplosionHitObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExplosionHitObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdExplosionHitObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A single network id is the only argument.
    /// </summary>
    protected static void InvokeCmdCmdFireAddTimesDamaged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFireAddTimesDamaged called on client.");
            return;
        }
        ((ObjectMult)obj).CmdFireAddTimesDamaged(reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout is Vector2, id, bool, packed int. The position comes first here, whereas the hit
    /// messages start with the id.
    /// </summary>
    protected static void InvokeCmdCmdSpawnFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnFire called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnFire(reader.ReadVector2(), reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is id, Vector2, then a string array read through
    /// GeneratedNetworkCode._ReadArrayString_None, which comes last so its variable length does not
    /// shift earlier values.
    /// </summary>
    protected static void InvokeCmdCmdSpawnGas(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnGas called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnGas(reader.ReadNetworkId(), reader.ReadVector2(), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// Eighteen values are read in one pass: int, int, bool, int, string, int, string[], int[],
    /// int[], int, bool, bool, string, bool, int, bool, int, int. Each read moves the reader
    /// forward, so inserting a parameter anywhere in CmdDropItem shifts every later read. For
    /// example, a new bool after the first int would make the second int start on the byte meant
    /// for that bool.
    /// </summary>
    protected static void InvokeCmdCmdDropItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDropItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDropItem((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A single string is the only argument. The handler passes it on unchanged.
    /// </summary>
    protected static void InvokeCmdCmdEquipItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdEquipItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdEquipItem(reader.ReadString());
    }

    /// <summary>
    /// The layout is a string followed by a string array. The array is read last, so its length
    /// does not affect the first value.
    /// </summary>
    protected static void InvokeCmdCmdEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdEquipItemWithContent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdEquipItemWithContent(reader.ReadString(), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// This takes no arguments. The handler reads nothing before calling CmdUnequipArmor.
    /// </summary>
    protected static void InvokeCmdCmdUnequipArmor(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdUnequipArmor called on client.");
            return;
        }
        ((ObjectMult)obj).CmdUnequipArmor();
    }

    /// <summary>
    /// Like CmdUnequipArmor, this carries no payload.
    /// </summary>
    protected static void InvokeCmdCmdUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdUnequipArmorHead called on client.");
            return;
        }
        ((ObjectMult)obj).CmdUnequipArmorHead();
    }

    /// <summary>
    /// The layout is float, string, float. The two floats are distinguished only by position, with
    /// the string between them.
    /// </summary>
    protected static void InvokeCmdCmdChangeHealth(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeHealth called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangeHealth(reader.ReadSingle(), reader.ReadString(), reader.ReadSingle());
    }

    /// <summary>
    /// This is the same layout as CmdChangeHealth with a network id in front, so the two share
    /// every read after the first.
    /// </summary>
    protected static void InvokeCmdCmdChangeHealthNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeHealthNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangeHealthNPC(reader.ReadNetworkId(), reader.ReadSingle(), reader.ReadString(), reader.ReadSingle());
    }

    /// <summary>
    /// The layout is id then packed int, the same as the explosion and bullet hit messages.
    /// </summary>
    protected static void InvokeCmdCmdDamageObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamageObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDamageObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The layout is string, id, bool, with the id in the middle. CmdRemoveStatusEffect has no id
    /// at all, so the two layouts cannot be interchanged.
    /// </summary>
    protected static void InvokeCmdCmdAddStatusEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddStatusEffect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// The layout is string then bool. Nothing identifies a second object, unlike the add variant.
    /// </summary>
    protected static void InvokeCmdCmdRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveStatusEffect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// This takes no arguments, so the reader is not touched.
    /// </summary>
    protected static void InvokeCmdCmdEnterBox(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdEnterBox called on client.");
            return;
        }
        ((ObjectMult)obj).CmdEnterBox();
    }

    /// <summary>
    /// This takes no arguments, like CmdEnterBox.
    /// </summary>
    protected static void InvokeCmdCmdExitBox(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExitBox called on client.");
            return;
        }
        ((ObjectMult)obj).CmdExitBox();
    }

    /// <summary>
    /// This takes no arguments. The call runs only on an active server, because of the guard above.
    /// </summary>
    protected static void InvokeCmdCmdRetrieveDestroyedWalls(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRetrieveDestroyedWalls called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRetrieveDestroyedWalls();
    }

    /// <summary>
    /// A Vector2 (8 bytes) is followed by a Vector3 (12 bytes) and a bool. The two vectors have
    /// different sizes, so reordering them would misread every later byte.
    /// </summary>
    protected static void InvokeCmdCmdDestroyWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDestroyWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDestroyWall(reader.ReadVector2(), reader.ReadVector3(), reader.ReadBoolean());
    }

    /// <summary>
    /// Two strings come before the id, so the id is read last. Mixing up the two strings compiles
    /// but swaps their meaning.
    /// </summary>
    protected static void InvokeCmdCmdSpawnStatusText(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnStatusText called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnStatusText(reader.ReadString(), reader.ReadString(), reader.ReadNetworkId());
    }

    /// <summary>
    /// A single string is the only argument. The server runs CmdSendChatMessage with whatever text
    /// was read.
    /// </summary>
    protected static void InvokeCmdCmdSendChatMessage(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendChatMessage called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSendChatMessage(reader.ReadString());
    }

    /// <summary>
    /// The layout is string then id. CmdStopAudio below reads the same two types in the opposite
    /// order, so the two cannot share a writer.
    /// </summary>
    protected static void InvokeCmdCmdPlayAudioPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayAudioPlayer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdPlayAudioPlayer(reader.ReadString(), reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout is id then string, the reverse of CmdPlayAudioPlayer.
    /// </summary>
    protected static void InvokeCmdCmdStopAudio(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopAudio called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopAudio(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// The layout is id, string, then two packed ints that are distinguished only by order.
    /// </summary>
    protected static void InvokeCmdCmdOwnCheck(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOwnCheck called on client.");
            return;
        }
        ((ObjectMult)obj).CmdOwnCheck(reader.ReadNetworkId(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Seven reads: Vector3, float, id, string, id, bool, id. The three network ids sit at the
    /// third, fifth and seventh places and can be told apart only by position, so the order in the
    /// Call method must match exactly.
    /// </summary>
    protected static void InvokeCmdCmdSpawnNoise(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnNoise called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnNoise(reader.ReadVector3(), reader.ReadSingle(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// The layout is Vector2, id, then two strings. The strings are read last and in order, so
    /// swapping them compiles but exchanges their meaning.
    /// </summary>
    protected static void InvokeCmdCmdSpawnAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnAgent(reader.ReadVector2(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }
}
