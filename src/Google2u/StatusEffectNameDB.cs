/*
 * Keeps the status-effect-name rows an import appends one at a time and serves them by rowIds
 * member or by name. Every lookup turns its key into the member's integer value and reads Rows at
 * that index, so the list order and the enum order must agree. Clear resets the list before a new
 * import, since AddRowGeneric never replaces an existing row. A name that Enum.Parse rejects is
 * logged and gives null, so string callers must handle a null result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{

    /// <summary>
    /// Acts as a component via Google2uComponentBase. Through IGoogle2uDB it offers GetGenRow,
    /// which returns IGoogle2uRow, alongside GetRow, which returns the concrete
    /// StatusEffectNameDBRow.
    /// </summary>
    public class StatusEffectNameDB : Google2uComponentBase, IGoogle2uDB
    {
        /// <summary>
        /// Members are numbered 0 to 151 without gaps; each number is the row's index in Rows, so
        /// changing the numbering without changing the imported order makes ids read the wrong
        /// rows.
        /// </summary>
        public enum rowIds {
            AboveTheLaw = 0,
            Accurate = 1,
            Acid = 2,
            AlwaysCrit = 3,
            Attractive = 4,
            BadHearing = 5,
            BadVision = 6,
            Backstabber = 7,
            BananaLover = 8,
            BigBullets = 9,
            BigMelee = 10,
            BloodyMess = 11,
            BulletForceField = 12,
            CanSpeakAllLanguages = 13,
            CantSpeakEnglish = 14,
            CantUseGuns = 15,
            CantUseWeapons = 16,
            CantUseWeapons2 = 17,
            DontTriggerFloorHazards = 18,
            Drunk = 19,
            ElectroTouch = 20,
            Enraged = 21,
            /// <summary>
            /// Enraged_B is a separate member from Enraged, with its own value, 22, and its own
            /// row.
            /// </summary>
            Enraged_B = 22,
            Fast = 23,
            FastLunge = 24,
            FastMelee = 25,
            GoodThrower = 26,
            GoodTrader = 27,
            BadTrader = 28,
            GunKnockback = 29,
            HearingBlocked = 30,
            IdentifyScience = 31,
            IncreasedCritChance = 32,
            IncreaseAllStats = 33,
            DecreaseAllStats = 34,
            IgnoreLasers = 35,
            IncreaseStrength = 36,
            IncreaseEndurance = 37,
            IncreaseAccuracy = 38,
            IncreaseSpeed = 39,
            DecreaseStrength = 40,
            DecreaseEndurance = 41,
            DecreaseAccuracy = 42,
            DecreaseSpeed = 43,
            Giant = 44,
            HatesGorilla = 45,
            HatesScientist = 46,
            HatesRivalGang = 47,
            Invincible = 48,
            Invisible = 49,
            InvisibleLimited = 50,
            InvisibleToCameras = 51,
            InvisibleToHumans = 52,
            KillerThrower = 53,
            KnockbackLess = 54,
            KnockbackMore = 55,
            LessDamageAligned = 56,
            Likeable = 57,
            Unlikeable = 58,
            LowCostJobs = 59,
            HighCostJobs = 60,
            NoCostJobs = 61,
            MedicalProfessional = 62,
            MoreFollowers = 63,
            NoFollowers = 64,
            NiceSmelling = 65,
            Nicotine = 66,
            NoEffect = 67,
            NumbToPain = 68,
            OnFire = 69,
            Paralyzed = 70,
            Pickpocket = 71,
            Poisoned = 72,
            RegenerateHealth = 73,
            RegenerateHealthWhenLow = 74,
            ResistDamageSmall = 75,
            ResistDamageMedium = 76,
            ResistDamageLarge = 77,
            ResistBullets = 78,
            ResistBulletsSmall = 79,
            ResistFire = 80,
            ResistGas = 81,
            Resurrection = 82,
            ScienceExpert = 83,
            Shrunk = 84,
            Frozen = 85,
            SleepKiller = 86,
            Slow = 87,
            StatusEffectsLonger = 88,
            StatusEffectsShorter = 89,
            Strength = 90,
            StrengthPlus1 = 91,
            Weak = 92,
            StrongLunge = 93,
            SuperchargeHealth = 94,
            TechExpert = 95,
            NoTechSkill = 96,
            TheLaw = 97,
            TouchDamage = 98,
            Tranquilized = 99,
            Loud = 100,
            Confused = 101,
            MoreKnockingThroughWalls = 102,
            StrongFists = 103,
            StartWithFollowers = 104,
            NoOwnCheckOnBreak = 105,
            GenericAgentsAligned = 106,
            LongLunge = 107,
            HardToShoot = 108,
            DontHitAligned = 109,
            BloodRestoresHealth = 110,
            ServeDrinks = 111,
            ArtOfTheDeal = 112,
            Recharged = 113,
            Dizzy = 114,
            DizzyB = 115,
            FullHealth = 116,
            Diminutive = 117,
            Naked = 118,
            ExtraLife = 119,
            Backstab = 120,
            Ghost = 121,
            Suspicious = 122,
            Cyanide = 123,
            MeleeMobility = 124,
            MeleeLastLonger = 125,
            MapFilled = 126,
            OperateQuickly = 127,
            MoreSkillPoints = 128,
            MoreSkillPoints2 = 129,
            MoreTraitChoices = 130,
            FastWhenHealthLow = 131,
            MoreDamageWhenHealthLow = 132,
            ScareEnemiesEasier = 133,
            FollowersExtraHealth = 134,
            ChanceToSlowEnemies = 135,
            NoStealPenalty = 136,
            HardToSeeFromDistance = 137,
            ChanceToKnockWeapons = 138,
            Scary = 139,
            Addict = 140,
            DroppedWeapon = 141,
            Withdrawal = 142,
            FeelingGood = 143,
            WerewolfEffect = 144,
            Bloodlust = 145,
            IncreaseStatEvery2Levels = 146,
            InDebt = 147,
            InDebt2 = 148,
            InDebt3 = 149,
            CanBorrowMoney = 150,
            /// <summary>
            /// CantInteract has the highest value, 151, so Rows needs 152 rows before every member
            /// can be looked up.
            /// </summary>
            CantInteract = 151
        }
        
        public StatusEffectNameDB() {}

        // Function is used by the Google2u import to fill this database.
        public override void AddRowGeneric(List<string> input) {
            // Only input[0] and input[1] are read, so a row with fewer than two cells cannot be
            // added. Each call appends, so after Clear the twentieth call fills index 19, which
            // rowIds.Drunk maps to.
            Rows.Add( new StatusEffectNameDBRow (
            input[0]
        , input[1]
            ));
        }
        public override void Clear() {
            // Without this reset, a second import would append after the first, and ids would keep
            // returning the earlier rows.
            Rows.Clear();
        }

        /// <summary>
        /// Holds the enum names in value order, so rowNames[i] matches the member whose value is i;
        /// for example, rowNames[19] is "Drunk" and rowIds.Drunk is 19.
        /// </summary>
        public string[] rowNames = new string[]
        {
            "AboveTheLaw", "Accurate", "Acid", "AlwaysCrit", "Attractive", "BadHearing", "BadVision", "Backstabber", "BananaLover", "BigBullets", "BigMelee", "BloodyMess", "BulletForceField", "CanSpeakAllLanguages", "CantSpeakEnglish", "CantUseGuns", "CantUseWeapons", "CantUseWeapons2", "DontTriggerFloorHazards", "Drunk", "ElectroTouch", "Enraged", "Enraged_B", "Fast", "FastLunge", "FastMelee", "GoodThrower", "GoodTrader", "BadTrader", "GunKnockback", "HearingBlocked", "IdentifyScience", "IncreasedCritChance", "IncreaseAllStats", "DecreaseAllStats", "IgnoreLasers", "IncreaseStrength", "IncreaseEndurance", "IncreaseAccuracy", "IncreaseSpeed", "DecreaseStrength", "DecreaseEndurance", "DecreaseAccuracy", "DecreaseSpeed", "Giant", "HatesGorilla", "HatesScientist", "HatesRivalGang", "Invincible", "Invisible", "InvisibleLimited", "InvisibleToCameras", "InvisibleToHumans", "KillerThrower", "KnockbackLess", "KnockbackMore", "LessDamageAligned", "Likeable", "Unlikeable", "LowCostJobs", "HighCostJobs", "NoCostJobs", "MedicalProfessional", "MoreFollowers", "NoFollowers", "NiceSmelling", "Nicotine", "NoEffect", "NumbToPain", "OnFire", "Paralyzed", "Pickpocket", "Poisoned", "RegenerateHealth", "RegenerateHealthWhenLow", "ResistDamageSmall", "ResistDamageMedium", "ResistDamageLarge", "ResistBullets", "ResistBulletsSmall", "ResistFire", "ResistGas", "Resurrection", "ScienceExpert", "Shrunk", "Frozen", "SleepKiller", "Slow", "StatusEffectsLonger", "StatusEffectsShorter", "Strength", "StrengthPlus1", "Weak", "StrongLunge", "SuperchargeHealth", "TechExpert", "NoTechSkill", "TheLaw", "TouchDamage", "Tranquilized", "Loud", "Confused", "MoreKnockingThroughWalls", "StrongFists", "StartWithFollowers", "NoOwnCheckOnBreak", "GenericAgentsAligned", "LongLunge", "HardToShoot", "DontHitAligned", "BloodRestoresHealth", "ServeDrinks", "ArtOfTheDeal", "Recharged", "Dizzy", "DizzyB", "FullHealth", "Diminutive", "Naked", "ExtraLife", "Backstab", "Ghost", "Suspicious", "Cyanide", "MeleeMobility", "MeleeLastLonger", "MapFilled", "OperateQuickly", "MoreSkillPoints", "MoreSkillPoints2", "MoreTraitChoices", "FastWhenHealthLow", "MoreDamageWhenHealthLow", "ScareEnemiesEasier", "FollowersExtraHealth", "ChanceToSlowEnemies", "NoStealPenalty", "HardToSeeFromDistance", "ChanceToKnockWeapons", "Scary", "Addict", "DroppedWeapon", "Withdrawal", "FeelingGood", "WerewolfEffect", "Bloodlust", "IncreaseStatEvery2Levels", "InDebt", "InDebt2", "InDebt3", "CanBorrowMoney", "CantInteract"
        };
        /// <summary>
        /// Being public, this list can be changed by any caller; anything that inserts or removes
        /// entries shifts which row each id reaches.
        /// </summary>
        public List<StatusEffectNameDBRow> Rows = new List<StatusEffectNameDBRow>();
        
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            // Left null on a failed parse so that the caller gets null rather than an exception.
            IGoogle2uRow temp = null;
            try
            {
                // "Poisoned" parses to 72 and reads Rows[72]. Enum.Parse is case-sensitive,
                // accepts numeric text such as "72", and ORs together comma-separated names.
                temp = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                // ArgumentNullException from a null name derives from ArgumentException, so that
                // case is logged here as well and returns null.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return temp;
        }
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow temp = null;
            try
            {
                // Uses the enum's integer value as the index, which is correct only if the import
                // appended rows in enum order.
                temp = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return temp;
        }

        /// <summary>
        /// Gives callers the concrete row type without a cast, using the same index lookup as
        /// GetGenRow(rowIds).
        /// </summary>
        public StatusEffectNameDBRow GetRow (rowIds in_RowID)
        {
            StatusEffectNameDBRow temp = null;
            try {
                temp = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return temp;
        }
        /// <summary>
        /// Follows GetGenRow(string): parse, cast to int, index. Unknown or null names are logged
        /// and return null.
        /// </summary>
        public StatusEffectNameDBRow GetRow(string in_RowString)
        {
            StatusEffectNameDBRow temp = null;
            try
            {
                temp = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return temp;
        }
    }
}
