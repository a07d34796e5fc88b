/*
 * Registers the skin color, hair style, facial hair and hair color lists into the RandomSelection
 * on the "GameController" object. Leaf lists hold concrete names. The per-role Name_HairType and
 * Name_HairColor lists mostly hold names of other lists, which RandomSelect resolves by recursing
 * on the drawn name. Each list keeps its own bag, but a nested list such as MaleStyles is one
 * shared object, so every role that points at it draws from the same bag. No category here is
 * "Items", so RandomSelect's pass-through never applies, and running this twice on one table
 * throws on the first repeated key.
 */
using UnityEngine;

public class RandomSkinHair
{
	public void fillSkinHair()
	{
		RandomList randomList;
		// GameObject.Find returns null when no active object has that name, and GetComponent on
		// null then throws, so that object must exist before this runs.
		RandomSelection component = GameObject.Find("GameController").GetComponent<RandomSelection>();
		// 28 plus six tones at 12 make a 100-entry bag, so each cycle of 100 draws yields
		// WhiteSkin exactly 28 times and every other tone 12 times.
		randomList = component.CreateRandomList("SkinColor", "SkinColors", string.Empty);
		component.CreateRandomElement(randomList, "WhiteSkin", 28);
		component.CreateRandomElement(randomList, "PinkSkin", 12);
		component.CreateRandomElement(randomList, "PaleSkin", 12);
		component.CreateRandomElement(randomList, "MixedSkin", 12);
		component.CreateRandomElement(randomList, "GoldSkin", 12);
		component.CreateRandomElement(randomList, "LightBlackSkin", 12);
		component.CreateRandomElement(randomList, "BlackSkin", 12);
		// Same two tones as ZombieSkinColor but a separate bag: 24 entries with exactly 12 of each
		// per cycle, and drawing here does not advance the zombie bag.
		randomList = component.CreateRandomList("VampireSkinColor", "SkinColors", string.Empty);
		component.CreateRandomElement(randomList, "SuperPaleSkin", 12);
		component.CreateRandomElement(randomList, "BlackSkin", 12);
		// A 64-entry bag in which WhiteSkin fills 28 slots, 28/64 or about 44%, and each of the
		// other three tones fills 12.
		randomList = component.CreateRandomList("ShapeShifterSkinColor", "SkinColors", string.Empty);
		component.CreateRandomElement(randomList, "WhiteSkin", 28);
		component.CreateRandomElement(randomList, "PinkSkin", 12);
		component.CreateRandomElement(randomList, "PaleSkin", 12);
		component.CreateRandomElement(randomList, "MixedSkin", 12);
		// ZombieSkinColor repeats the vampire pair in its own 24-entry bag.
		randomList = component.CreateRandomList("ZombieSkinColor", "SkinColors", string.Empty);
		component.CreateRandomElement(randomList, "SuperPaleSkin", 12);
		component.CreateRandomElement(randomList, "BlackSkin", 12);
		// Every hair style and hair color entry in this file uses weight 3, so those draws are
		// uniform; BaldingStyles is a 9-entry bag giving each style exactly three times per cycle.
		randomList = component.CreateRandomList("BaldingStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Bald", 3);
		component.CreateRandomElement(randomList, "Balding", 3);
		component.CreateRandomElement(randomList, "Sidewinder", 3);
		// Style names recur across lists, but each CreateRandomElement call makes a fresh element,
		// so the same name in two lists keeps separate counts.
		randomList = component.CreateRandomList("BangsStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "BangsMedium", 3);
		component.CreateRandomElement(randomList, "BangsLong", 3);
		// Seven styles in a 21-entry bag, nested under Guard_HairType below.
		randomList = component.CreateRandomList("PunkStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Bald", 3);
		component.CreateRandomElement(randomList, "Mohawk", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "BangsLong", 3);
		component.CreateRandomElement(randomList, "BangsMedium", 3);
		component.CreateRandomElement(randomList, "Leia", 3);
		// Four styles with weight 3, a 12-entry bag.
		randomList = component.CreateRandomList("StylishStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Suave", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		// ShortStyles and ShortFemaleStyles feed Soldier_HairType below. That list's 6-entry bag
		// sends exactly three of every six draws to each before the inner draw.
		randomList = component.CreateRandomList("ShortStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Military", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		// Leia and Ponytail, a 6-entry bag with three of each per cycle.
		randomList = component.CreateRandomList("ShortFemaleStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Leia", 3);
		component.CreateRandomElement(randomList, "Ponytail", 3);
		// Its six names are the first six of FemaleStyles, but the 18-entry bag is its own.
		randomList = component.CreateRandomList("LongStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "BangsLong", 3);
		component.CreateRandomElement(randomList, "BangsMedium", 3);
		component.CreateRandomElement(randomList, "FlatLong", 3);
		component.CreateRandomElement(randomList, "MessyLong", 3);
		component.CreateRandomElement(randomList, "Wave", 3);
		component.CreateRandomElement(randomList, "PuffyLong", 3);
		// Seven head pieces. Several of these names also stand alone as the only entry of a role
		// list below, such as AssassinMask for Assassin_HairType.
		randomList = component.CreateRandomList("NotHairStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "SlavemasterMask", 3);
		component.CreateRandomElement(randomList, "AssassinMask", 3);
		component.CreateRandomElement(randomList, "Hoodie", 3);
		component.CreateRandomElement(randomList, "GorillaHead", 3);
		component.CreateRandomElement(randomList, "RobotHead", 3);
		component.CreateRandomElement(randomList, "HologramHead", 3);
		component.CreateRandomElement(randomList, "WerewolfHead", 3);
		// The fourteen MaleStyles names plus Hoodie: 15 entries in a 45-entry bag.
		randomList = component.CreateRandomList("CanHaveFacialHairStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Military", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		component.CreateRandomElement(randomList, "Suave", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Mohawk", 3);
		component.CreateRandomElement(randomList, "Bald", 3);
		component.CreateRandomElement(randomList, "Balding", 3);
		component.CreateRandomElement(randomList, "Sidewinder", 3);
		component.CreateRandomElement(randomList, "Curtains", 3);
		component.CreateRandomElement(randomList, "Afro", 3);
		component.CreateRandomElement(randomList, "PuffyShort", 3);
		component.CreateRandomElement(randomList, "Hoodie", 3);
		// 14 styles in a 42-entry bag, and the nested target of most role lists. Take
		// Artist_HairType: its 6-entry bag yields MaleStyles on three draws of six, and each of
		// those takes the next of these 42 shared slots. A given style such as Afro therefore
		// comes out on average 1/2 × 1/14 = 1/28 of the time.
		randomList = component.CreateRandomList("MaleStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Military", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		component.CreateRandomElement(randomList, "Suave", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Mohawk", 3);
		component.CreateRandomElement(randomList, "Bald", 3);
		component.CreateRandomElement(randomList, "Balding", 3);
		component.CreateRandomElement(randomList, "Sidewinder", 3);
		component.CreateRandomElement(randomList, "Curtains", 3);
		component.CreateRandomElement(randomList, "Afro", 3);
		component.CreateRandomElement(randomList, "PuffyShort", 3);
		// Nine styles, 27 entries, shared in the same way by every role that names it.
		randomList = component.CreateRandomList("FemaleStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "BangsLong", 3);
		component.CreateRandomElement(randomList, "BangsMedium", 3);
		component.CreateRandomElement(randomList, "FlatLong", 3);
		component.CreateRandomElement(randomList, "MessyLong", 3);
		component.CreateRandomElement(randomList, "Wave", 3);
		component.CreateRandomElement(randomList, "PuffyLong", 3);
		component.CreateRandomElement(randomList, "Leia", 3);
		component.CreateRandomElement(randomList, "Ponytail", 3);
		component.CreateRandomElement(randomList, "Cutoff", 3);
		// Fifteen styles: all nine FemaleStyles plus six from MaleStyles, a 45-entry bag.
		randomList = component.CreateRandomList("CantShowUnderHeadPiece", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "BangsLong", 3);
		component.CreateRandomElement(randomList, "BangsMedium", 3);
		component.CreateRandomElement(randomList, "FlatLong", 3);
		component.CreateRandomElement(randomList, "MessyLong", 3);
		component.CreateRandomElement(randomList, "Wave", 3);
		component.CreateRandomElement(randomList, "PuffyLong", 3);
		component.CreateRandomElement(randomList, "Leia", 3);
		component.CreateRandomElement(randomList, "Ponytail", 3);
		component.CreateRandomElement(randomList, "Cutoff", 3);
		component.CreateRandomElement(randomList, "Afro", 3);
		component.CreateRandomElement(randomList, "PuffyShort", 3);
		component.CreateRandomElement(randomList, "Mohawk", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		// Weights differ here: 21+4+2+4+4 = 35 entries, so each cycle of 35 draws gives None 21
		// times (60%), MustacheCircus twice and the other three four times each.
		randomList = component.CreateRandomList("FacialHairStyles", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "None", 21);
		component.CreateRandomElement(randomList, "Mustache", 4);
		component.CreateRandomElement(randomList, "MustacheCircus", 2);
		component.CreateRandomElement(randomList, "MustacheRedneck", 4);
		component.CreateRandomElement(randomList, "Beard", 4);
		// NormalColors and WildColors each hold five colors in a 15-entry bag; most role color
		// lists below point at NormalColors.
		randomList = component.CreateRandomList("NormalColors", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "Brown", 3);
		component.CreateRandomElement(randomList, "Black", 3);
		component.CreateRandomElement(randomList, "Blonde", 3);
		component.CreateRandomElement(randomList, "Orange", 3);
		component.CreateRandomElement(randomList, "Grey", 3);
		randomList = component.CreateRandomList("WildColors", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "Red", 3);
		component.CreateRandomElement(randomList, "Green", 3);
		component.CreateRandomElement(randomList, "Purple", 3);
		component.CreateRandomElement(randomList, "Pink", 3);
		component.CreateRandomElement(randomList, "Blue", 3);

		// Role lists start here. Lookups are by key, so registration order does not matter, as
		// with Assassin_HairColor coming after Bartender_HairType. Any entry whose name is a
		// registered key is expanded by RandomSelect's recursion, so a new style or color name
		// must not collide with a list key.
		randomList = component.CreateRandomList("Artist_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Artist_HairColor", "HairColors", string.Empty);
		// A lone entry fills all three slots, so every draw returns NormalColors and the recursion
		// then picks one of its five colors.
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// A single leaf: the recursive lookup on AssassinMask finds no list among those registered
		// here, the catch keeps the name, and every draw returns it.
		randomList = component.CreateRandomList("Assassin_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "AssassinMask", 3);

		// Athlete lists ten leaf styles directly in a 30-entry bag of its own, so its draws leave
		// the shared MaleStyles bag untouched.
		randomList = component.CreateRandomList("Athlete_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Military", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		component.CreateRandomElement(randomList, "Suave", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Mohawk", 3);
		component.CreateRandomElement(randomList, "Afro", 3);
		component.CreateRandomElement(randomList, "PuffyShort", 3);
		// The NormalColors shades without Grey, as leaves, so this list never yields Grey.
		randomList = component.CreateRandomList("Athlete_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "Brown", 3);
		component.CreateRandomElement(randomList, "Black", 3);
		component.CreateRandomElement(randomList, "Blonde", 3);
		component.CreateRandomElement(randomList, "Orange", 3);

		// Six leaf styles, 18 entries.
		randomList = component.CreateRandomList("Bartender_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Suave", 3);
		component.CreateRandomElement(randomList, "Pompadour", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		// White is in neither color list above, so these single-entry lists are the only way this
		// file yields it.
		randomList = component.CreateRandomList("Assassin_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "White", 3);
		randomList = component.CreateRandomList("Bartender_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Bouncer, Businessman, Pimp, ShapeShifter, Werewolf and Wrestler name only MaleStyles, so
		// their hair type always comes from that shared bag.
		randomList = component.CreateRandomList("Bouncer_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("Bouncer_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Businessman_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("Businessman_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Comedian and the many roles built the same way hold MaleStyles and FemaleStyles at 3
		// each. Each role has its own 6-entry bag with an exact 3/3 split per cycle, but all feed
		// the same two shared style bags.
		randomList = component.CreateRandomList("Comedian_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Comedian_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Because the style bags are shared, draws for other roles made between two Cop draws
		// shift which MaleStyles or FemaleStyles slot Cop receives next.
		randomList = component.CreateRandomList("Cop_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Cop_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Doctor_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Doctor_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Hoodie alone, returned on every draw like the other single leaf entries.
		randomList = component.CreateRandomList("DrugDealer_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Hoodie", 3);
		randomList = component.CreateRandomList("DrugDealer_HairColor", "HairColors", string.Empty);
		// Hair color has its own key and bag, so a Hoodie type still comes with an ordinary
		// NormalColors draw.
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Farmer_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Farmer_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Firefighter_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Firefighter_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Gangbanger and GangbangerB are identical but have separate keys, so their male/female
		// cycles advance independently.
		randomList = component.CreateRandomList("Gangbanger_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Gangbanger_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("GangbangerB_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("GangbangerB_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Gorilla pairs the GorillaHead leaf with White.
		randomList = component.CreateRandomList("Gorilla_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "GorillaHead", 3);
		randomList = component.CreateRandomList("Gorilla_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "White", 3);

		// Guard draws from PunkStyles and is the only role here whose color list points at
		// WildColors.
		randomList = component.CreateRandomList("Guard_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "PunkStyles", 3);
		randomList = component.CreateRandomList("Guard_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "WildColors", 3);

		randomList = component.CreateRandomList("Hacker_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Hacker_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Hobo_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Hobo_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Hologram pairs a fixed HologramHead with an ordinary NormalColors draw.
		randomList = component.CreateRandomList("Hologram_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "HologramHead", 3);
		randomList = component.CreateRandomList("Hologram_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Janitor_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Janitor_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Mortician and Musician follow the common pattern, so a change to MaleStyles or
		// FemaleStyles reaches every such role at once.
		randomList = component.CreateRandomList("Mortician_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Mortician_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Musician_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Musician_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Eight leaf styles in a 24-entry bag, independent of MaleStyles.
		randomList = component.CreateRandomList("OfficeDrone_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "Military", 3);
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "NormalHigh", 3);
		component.CreateRandomElement(randomList, "Spiky", 3);
		component.CreateRandomElement(randomList, "SpikyShort", 3);
		component.CreateRandomElement(randomList, "Balding", 3);
		component.CreateRandomElement(randomList, "Sidewinder", 3);
		component.CreateRandomElement(randomList, "Curtains", 3);
		randomList = component.CreateRandomList("OfficeDrone_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Pimp_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("Pimp_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Prostitute names only FemaleStyles, the one role here limited to that bag.
		randomList = component.CreateRandomList("Prostitute_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Prostitute_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Only a hair type is registered for Robot here. RandomSelect's top-level lookup sits
		// outside its try block, so asking for a key no filler has registered throws
		// KeyNotFoundException.
		randomList = component.CreateRandomList("Robot_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "RobotHead", 3);

		// Scientist nests BaldingStyles and uses the leaf Grey directly, so every Scientist color
		// draw returns Grey.
		randomList = component.CreateRandomList("Scientist_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "BaldingStyles", 3);
		randomList = component.CreateRandomList("Scientist_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "Grey", 3);

		// MaleStyles only; the skin list ShapeShifterSkinColor is the separate 64-entry bag above.
		randomList = component.CreateRandomList("ShapeShifter_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("ShapeShifter_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Shopkeeper_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Shopkeeper_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Slave and Thief are plain MaleStyles/FemaleStyles roles with NormalColors.
		randomList = component.CreateRandomList("Slave_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Slave_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Slavemaster pairs SlavemasterMask, also listed in NotHairStyles, with White.
		randomList = component.CreateRandomList("Slavemaster_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "SlavemasterMask", 3);
		randomList = component.CreateRandomList("Slavemaster_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "White", 3);

		randomList = component.CreateRandomList("Soldier_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "ShortStyles", 3);
		component.CreateRandomElement(randomList, "ShortFemaleStyles", 3);
		randomList = component.CreateRandomList("Soldier_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		randomList = component.CreateRandomList("Thief_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Thief_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Vampire uses the full style lists but a fixed Black color leaf.
		randomList = component.CreateRandomList("Vampire_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Vampire_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "Black", 3);

		randomList = component.CreateRandomList("Werewolf_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("Werewolf_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// WerewolfB fixes both parts, WerewolfHead and White, while Werewolf draws from MaleStyles
		// and NormalColors.
		randomList = component.CreateRandomList("WerewolfB_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "WerewolfHead", 3);
		randomList = component.CreateRandomList("WerewolfB_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "White", 3);

		randomList = component.CreateRandomList("Worker_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Worker_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Wrestler, like Bouncer, has no FemaleStyles entry.
		randomList = component.CreateRandomList("Wrestler_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		randomList = component.CreateRandomList("Wrestler_HairColor", "HairColors", string.Empty);
		component.CreateRandomElement(randomList, "NormalColors", 3);

		// Zombie follows the common MaleStyles/FemaleStyles plus NormalColors pattern.
		randomList = component.CreateRandomList("Zombie_HairType", "HairTypes", string.Empty);
		component.CreateRandomElement(randomList, "MaleStyles", 3);
		component.CreateRandomElement(randomList, "FemaleStyles", 3);
		randomList = component.CreateRandomList("Zombie_HairColor", "HairColors", string.Empty);
		// Last registration here; any later filler adding one of these keys would throw on
		// Dictionary.Add.
		component.CreateRandomElement(randomList, "NormalColors", 3);
	}
}
