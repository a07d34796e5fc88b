/*
 * A serializable record that holds one saved run and carries no logic. Run-wide values such as the
 * level, the seed and the syringe and quest lists are single fields. Character values are arrays,
 * and the status effect, item and trait fields are arrays of lists, so each element carries a
 * whole list. Whatever writes the file fills these fields and whatever reads it copies them back,
 * so a field added here is kept only if both sides handle it. The element types, from
 * StatusEffectLight to HighScore, must be serializable too, or the whole record cannot be written.
 */
using System.Collections.Generic;

/// <summary>
/// The run as SaveGame writes it to SavedGame.dat: SessionData's fields, with items, status
/// effects and colours in their plain serializable forms.
/// </summary>
[System.Serializable]
public class SaveGameData
{
	public bool invalidate;
	public bool filled;
	public int curLevel;

	/// <summary>
	/// The seed is stored as two parts, a letter string and a number, and both are needed to
	/// restore it.
	/// </summary>
	public string randomSeedLetter;
	public int randomSeedNum;

	public string[] agentName;
	public string[] gender;
	public string[] firstName;
	public string[] lastName;

	public float[] health;
	public float[] healthMax;

	public bool[] ghost;
	public bool[] shapeShifter;
	public bool[] inhuman;
	public bool[] enforcer;
	public bool[] shirtless;
	public bool[] pantsless;
	public bool[] scary;
	public bool[] confused;
	public float[] hardToSeeFromDistance;
	public float[] timeSinceLastTookDrugs;

	public int[] enduranceStatDefault;
	public int[] enduranceStatMod;
	public int[] speedMax;
	public int[] speedStatDefault;
	public int[] speedStatMod;
	public int[] strength;
	public int[] strengthMax;
	public int[] strengthStatDefault;
	public int[] strengthStatMod;
	public int[] accuracyStatDefault;
	public int[] accuracyStatMod;
	public int[] critChance;

	public int[] employerNum;
	public int[] debtAmount;

	public int[] modMeleeSkill;
	public int[] modGunSkill;
	public int[] modToughness;
	public int[] modVigilant;

	public List<StatusEffectLight>[] statusEffectList;
	public List<InvItemLight>[] invItemList;
	/// <summary>
	/// Traits are stored as Trait objects themselves, while items and effects use their light
	/// forms.
	/// </summary>
	public List<Trait>[] traitList;

	/// <summary>
	/// Equipped gear is kept in these fields, one InvItemLight per array element, apart from
	/// invItemList.
	/// </summary>
	public InvItemLight[] equippedWeapon;
	public InvItemLight[] equippedSpecialAbility;
	public InvItemLight[] equippedArmor;
	public InvItemLight[] equippedArmorHead;
	public InvItemLight[] defaultArmorHead;

	public int[] skillPoints;
	public int[] skillLevel;

	public Color32Light[] skinColor;
	public Color32Light[] hairColor;
	public Color32Light[] facialHairColor;
	public Color32Light[] bodyColor;
	public Color32Light[] legsColor;
	public Color32Light[] eyesColor;

	public string[] hairType;
	public string[] facialHairType;
	public string[] headPieceType;
	public bool[] canHaveFacialHair;
	public bool[] cantShowHairUnderHeadPiece;

	public HighScore[] endStats;

	public List<string> syringesIdentified;
	public List<SyringeReference> syringeReferences;
	public List<string> syringeColorsAvailable;

	public List<string> questItemsGiven;
}
