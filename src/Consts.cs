using UnityEngine;

public class Consts {
	//Globally Adjustable Numbers
    public const float tileSize = 0.64f; //The actual stored size of a TILE in unity coordinates
	/// <summary>
	/// Half of 0.64, so 0.32 units; use it to reach a tile's centre from its edge.
	/// </summary>
	public const float halfTileSize = tileSize / 2f;

	public const float defaultZoom = 0.9f;
	public const float splitScreenZoom = 0.8f;

	/// <summary>
	/// Ranges written as N * tileSize count in tiles, here 21 tiles, which is 13.44 units.
	/// </summary>
	public const float inactiveDistance = 21f * tileSize; //How far away from the player can something be and remain active?
	public const float inactiveDistanceObjects = 28.125f * tileSize; //How far away from the player can something be and remain active?
	public const float interestDistance = 16f * tileSize; //How close do they have to get to a "danger" for it to trigger interest handling?
	/// <summary>
	/// Unlike its neighbours this is in raw Unity units, not tiles (about 8.4 tiles).
	/// </summary>
	public const float wanderDistance = 5.4f; //How far away from its home tile does something try to wander?
	public const float canTeleportDistance = 16f * tileSize; //How far away from the player is a valid teleport destination?
	public const float objectInfoDistanceCoopFull = 46.875f * tileSize; //For co-op only, how far away from ANY player does an object have to be before sending out an init?
	/// <summary>
	/// Raw units, not multiplied by tileSize, so 13 units is about 20.3 tiles.
	/// </summary>
	public const float bulletDisappearDistance = 13f; //How far away from the player can a bullet go before it disappears?

	//Stuff with AI
	public const float lineOfSightRange = 21 * tileSize; //How far away a line of sight bit can see to a player
	/// <summary>
	/// Cone sizes are angles, not distances, so they are not scaled by tileSize.
	/// </summary>
	public const float lineOfSightCone = 96; //How big the cone of line of sight is
	/// <summary>
	/// Raw units, not tiles, unlike lineOfSightRange above.
	/// </summary>
	public const float cameraSightRange = 9f; //How far away a line of sight bit can see to a player
	public const float cameraSightCone = 50; //How big the cone of line of sight is
	public const float cameraRotationAmount = 45; //How much does the camera rotate when it does so?

	public const float aimAssistCone = 45; //How big the cone of is for aim assist for attack processor

	/// <summary>
	/// Raw units; the Y range is shorter than the X range.
	/// </summary>
	public const float inVisionDistX = 12f;
	public const float inVisionDistY = 7.5f;

	/// <summary>
	/// 33.75 tiles is 21.6 units, which is farther than lineOfSightRange (13.44 units).
	/// </summary>
	public const float fleeDistance = 33.75f * tileSize; //How far away from a danger will it move to when fleeing?
	public const float leashGuardDistance = 31.25f * tileSize; //How far away is too far from its guard position, position?
	public const float leashFollowDistance = 12.5f * tileSize; //How far away from the players will agents try to stick?

	/// <summary>
	/// 18.75 tiles is 12 units.
	/// </summary>
	public const float dangerMinorRange = 18.75f * tileSize; //How far away a danger has to be before it counts as minor?
	public const float hearingDistanceSoft = 2 * tileSize; //How far away the player has to be for it to hear really soft things like the same area again?
	public const float hearingDistanceSoftish = 3 * tileSize; //How far away the player has to be for it to hear soft things like footsteps, hides, a dragged corpse, being tempted, itemsearching, picking something up/dropping something?
	public const float hearingDistanceMed = 11.5625f * tileSize; //How far away the player has to be for it to hear noises like closed vents or medium noises like alarms?
	public const float hearingDistanceLoud = 16.875f * tileSize; //How far away the player has to be for it to hear loud noises like guns, explosions, loud noises?
	public const float hearingDistanceLoudest = 37.5f * tileSize; //How far away the player has to be for it to hear the loudest noises like broken walls/objects?
	/// <summary>
	/// Raw units, not tiles, and far larger than hearingDistanceLoudest (37.5 tiles, 24 units).
	/// </summary>
	public const float hearingRange = 100f;

	/// <summary>
	/// Draw depths. More negative values sit nearer the camera, so buttons and text draw over
	/// tiles. Keep the ordering when adding layers.
	/// </summary>
	public const float zWorldSpaceButtons = -9;
	public const float zTalkText = -8;
	public const float zStatusText = -7;
	public const float zQuestMarker = -6;
	public const float zLightReal = -0.5f;
	public const float zOverlayTiles = -5;
	public const float zObjects = -2;
	public const float zShadowTiles = -0.3f;
	public const float zWallTopTiles = -0.2f;
	/// <summary>
	/// Equal to zWallTopTiles, so these two layers share a depth.
	/// </summary>
	public const float zWallTiles = -0.2f;
	/// <summary>
	/// The floor layers differ by 0.001, and the order is 3, then 1, then 2, from nearest to
	/// farthest.
	/// </summary>
	public const float zFloorTiles = -0.002f;
	public const float zFloorTiles2 = -0.001f;
	public const float zFloorTiles3 = -0.003f;

	public const float flashLengthAgent = 0.075f; //How long does it flash?
	public const float flashLengthObject = 0.05f; //How long does it flash?

	//Public as this is a universal constant
	public const int penaltyDangerMajor = 100000;
	/// <summary>
	/// Zero means private property adds no path penalty.
	/// </summary>
	public const int penaltyPrivateProperty = 0;

	//These values are for the sprite sheets.
	public const int offsetNormal = 0;
	public const int offsetNormalTop = 0;
	public const int offsetWood = 36;
	public const int offsetWoodTop = 70;
	public const int offsetBorder = 72;
	public const int offsetBorderTop = 140;
	public const int offsetSteel = 108;
	public const int offsetSteelTop = 210;

	/// <summary>
	/// Written as a difference, 260 - 144, which evaluates to 116.
	/// </summary>
	public const int offsetNormalIndustrial = 260 - 144;
	public const int offsetNormalTopIndustrial = 259;
	public const int offsetWoodIndustrial = 130 - 0;
	public const int offsetWoodTopIndustrial = 539;
	public const int offsetBorderIndustrial = 244;
	public const int offsetBorderTopIndustrial = 1015;
	public const int offsetSteelIndustrial = 138;
	public const int offsetSteelTopIndustrial = 819;

	/// <summary>
	/// 296 - 148 evaluates to 148.
	/// </summary>
	public const int offsetNormalOutdoor = 296 - 148;
	public const int offsetNormalTopOutdoor = 329;
	public const int offsetWoodOutdoor = 172;
	public const int offsetWoodTopOutdoor = 609;
	public const int offsetBorderOutdoor = 220;
	public const int offsetBorderTopOutdoor = 1085;
	public const int offsetSteelOutdoor = 196;
	public const int offsetSteelTopOutdoor = 868;

	/// <summary>
	/// 312 - 156 evaluates to 156.
	/// </summary>
	public const int offsetNormalDowntown = 312 - 156;
	public const int offsetNormalTopDowntown = 399;
	public const int offsetWoodDowntown = 180;
	public const int offsetWoodTopDowntown = 679;
    /// <summary>
    /// 448 - 220 evaluates to 228.
    /// </summary>
    public const int offsetBorderDowntown = 448 - 220;
	public const int offsetBorderTopDowntown = 1155;
	public const int offsetSteelDowntown = 204;
	public const int offsetSteelTopDowntown = 917;

	/// <summary>
	/// 328 - 164 evaluates to 164.
	/// </summary>
	public const int offsetNormalWealthy = 328 - 164;
	public const int offsetNormalTopWealthy = 469;
	public const int offsetWoodWealthy = 188;
	public const int offsetWoodTopWealthy = 749;
    /// <summary>
    /// 464 - 228 evaluates to 236.
    /// </summary>
    public const int offsetBorderWealthy = 464 - 228;
	public const int offsetBorderTopWealthy = 1225;
	public const int offsetSteelWealthy = 212;
	public const int offsetSteelTopWealthy = 966;

	public const int talkTextTime = 3;
	public const int talkTextTimeLong = 5;

	//Strength Stats
	public const int strengthMaxDefault = 20;

	//Speed Stats
	public const int speedMaxDefault = 1750;
	public const int wallBreakSpeedWeak = 17;
	public const int wallBreakSpeedNormal = 22;
	public const int objectBreakSpeed = 17;
	public const int holeFallSpeed = 8;
	public const int numWallsCanBeBroken = 5;

	//Health Stats
	public const int healthMaxDefault = 100;
	public const int damageAmtSmall = 5;
	public const int damageAmtMed = 15;
	public const int damageAmtLarge = 30;

	//Danger Stats
	public const int dangerPrisonTime = 15;
	public const int dangerMinorTime = 7;
	public const int dangerReallyMinorTime = 3;

	public const int annoyedCountdown = 10;
	public const int interestValueMax = 50;
	public const int defaultHate = 5;
	public const int extraHate = 15;
	public const int lotsOfHate = 25;

	/// <summary>
	/// This is on a 0 to 100 scale, unlike hardAttackThreshold, which is a fraction.
	/// </summary>
	public const int gamepadAttackDirectionThreshold = 60; //How far the stick must be pointed to a direction to attack ( 0 to 100 )

	public const float hardAttackTime = .75f;
	public const float hardAttackThreshold = 0.35f;

	public const float defaultAISpeed = 0.1f;
	public const float cameraSpeedFast = .3f;
	public const float cameraSpeedNormal = 0.1f;
	public const float cameraSpeedSlow = 0.025f;
}
