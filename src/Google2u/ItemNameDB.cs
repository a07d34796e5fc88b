/*
 * Keeps a table of item-name rows that an import fills one row per call, and lets game code fetch
 * a row either by a rowIds member or by that member's name as text. The integer value of each enum
 * member doubles as a list position, so every lookup casts the id, or the parsed name, to int and
 * indexes Rows directly. Clear has to run before a fresh import because AddRowGeneric only
 * appends, and positions follow the order of the calls. Name lookups log an error and return null
 * when the text does not parse as a rowIds value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{

    /// <summary>
    /// Works as a component through Google2uComponentBase and supplies the lookups IGoogle2uDB asks
    /// for. The GetGenRow overloads hand rows back as the shared IGoogle2uRow type, while the
    /// GetRow overloads return the concrete ItemNameDBRow.
    /// </summary>
    public class ItemNameDB : Google2uComponentBase, IGoogle2uDB
    {
        /// <summary>
        /// Values run without gaps from 0 upward, one per row, and each value is used as that row's
        /// index in Rows. Inserting or reordering a member shifts every later lookup unless the
        /// imported rows move the same way.
        /// </summary>
        public enum rowIds {
            Money = 0,
            BaconCheeseburger = 1,
            Banana = 2,
            Beer = 3,
            FirstAidKit = 4,
            HamSandwich = 5,
            Whiskey = 6,
            Cigarettes = 7,
            Cocaine = 8,
            Flask = 9,
            Steroids = 10,
            Syringe = 11,
            BalletShoes = 12,
            BraceletStrength = 13,
            BulletproofVest = 14,
            CodPiece = 15,
            Condom = 16,
            FireproofSuit = 17,
            GasMask = 18,
            MoodRing = 19,
            SlaveHelmet = 20,
            SoldierHelmet = 21,
            HardHat = 22,
            Note = 23,
            Newspaper = 24,
            Map = 25,
            BananaPeel = 26,
            Rag = 27,
            Rock = 28,
            CigaretteLighter = 29,
            Crowbar = 30,
            GasCan = 31,
            GrapplingHook = 32,
            HackingTool = 33,
            ItemTeleporter = 34,
            Jackhammer = 35,
            Key = 36,
            KeyCard = 37,
            Laptop = 38,
            Lockpick = 39,
            MagicLamp = 40,
            Matches = 41,
            MindReaderDevice = 42,
            MiniFridge = 43,
            RemoteControl = 44,
            Rope = 45,
            SafeCombination = 46,
            SafeCrackingTool = 47,
            Saw = 48,
            Shovel = 49,
            Teleporter = 50,
            Translator = 51,
            VisionDetector = 52,
            VoodooDoll = 53,
            Wrench = 54,
            ZombieReanimator = 55,
            AccuracyMod = 56,
            Silencer = 57,
            BFG = 58,
            FireExtinguisher = 59,
            Flamethrower = 60,
            FreezeRay = 61,
            GuidedMissileLauncher = 62,
            LeafBlower = 63,
            MachineGun = 64,
            Pistol = 65,
            RocketLauncher = 66,
            Shotgun = 67,
            SniperRifle = 68,
            WaterPistol = 69,
            Axe = 70,
            BaseballBat = 71,
            Blowtorch = 72,
            Chainsaw = 73,
            Fist = 74,
            Knife = 75,
            KnockerMelee = 76,
            PoliceBaton = 77,
            Sledgehammer = 78,
            Sword = 79,
            FlamingSword = 80,
            DartPoison = 81,
            Grenade = 82,
            GrenadeEMP = 83,
            GrenadeKnocker = 84,
            GrenadeDizzy = 85,
            LandMine = 86,
            MolotovCocktail = 87,
            StickyMine = 88,
            TripMine = 89,
            SlaveHelmetRemote = 90,
            RagePoison = 91,
            HologramItem = 92,
            SkeletonKey = 93,
            ResurrectionShampoo = 94,
            TimeBomb = 95,
            QuickEscapeTeleporter = 96,
            WindowCutter = 97,
            ChloroformHankie = 98,
            TranquilizerGun = 99,
            FoodProcessor = 100,
            AmmoProcessor = 101,
            Boombox = 102,
            WarpZoner = 103,
            PropertyDeed = 104,
            WallBypasser = 105,
            HearingBlocker = 106,
            LaserBlazer = 107,
            SlaveHelmetRemover = 108,
            ArmorDurabilityDoubler = 109,
            MeleeDurabilityDoubler = 110,
            CritterUpper = 111,
            ElectroPill = 112,
            Giantizer = 113,
            FourLeafClover = 114,
            FiveLeafClover = 115,
            SixLeafClover = 116,
            Hypnotizer = 117,
            Hypnotizer2 = 118,
            Haterator = 119,
            StealingGlove = 120,
            FreeItemVoucher = 121,
            KillProfiter = 122,
            PowerDrill = 123,
            KillerThrower = 124,
            CubeOfLampey = 125,
            AmmoStealer = 126,
            /// <summary>
            /// Empty is an ordinary member with value 127; lookups treat it like any other id and
            /// return whatever row sits at position 127.
            /// </summary>
            Empty = 127,
            AugmentationCanister = 128,
            SafeBuster = 129,
            CircuitBoard = 130,
            HardDrive = 131,
            Tooth = 132,
            Will = 133,
            Blueprints = 134,
            Evidence = 135,
            IncriminatingPhoto = 136,
            SignedBaseball = 137,
            MacguffinMuffin = 138,
            Briefcase = 139,
            Cologne = 140,
            Shrinker = 141,
            ShrinkRay = 142,
            BodyVanisher = 143,
            DoorDetonator = 144,
            FriendPhone = 145,
            BearTrap = 146,
            CardboardBox = 147,
            IdentifyWand = 148,
            BigBomb = 149,
            Lunge = 150,
            WerewolfLunge = 151,
            Handcuffs = 152,
            GhostBlaster = 153,
            Charge = 154,
            Bite = 155,
            Cocktail = 156,
            DrinkMixer = 157,
            PortableSellOMatic = 158,
            Joke = 159,
            InvisibleLimitedItem = 160,
            Possess = 161,
            Depossessor = 162,
            Toss = 163,
            Shuriken = 164,
            PlasmaSword = 165,
            Necronomicon = 166,
            ForceField = 167,
            HiringVoucher = 168,
            CyanidePill = 169,
            KillProfiterAmmo = 170,
            KillProfiterHealth = 171,
            Blindenizer = 172,
            ParalyzerTrap = 173,
            WerewolfTransform = 174,
            /// <summary>
            /// TwitchMystery has the highest value, 175, so Rows must hold 176 rows before every
            /// member resolves to a row.
            /// </summary>
            TwitchMystery = 175
        }
        
        public ItemNameDB() {}

        // Function is used by the Google2u import to fill this database.
        public override void AddRowGeneric(List<string> input) {
            // Only the first two cells are read, so input needs at least two entries. The new row
            // lands at the index equal to Rows.Count before the call; for example, the first call
            // after Clear fills index 0, which rowIds.Money maps to.
            Rows.Add( new ItemNameDBRow (
            input[0]
        , input[1]
            ));
        }
        public override void Clear() {
            // Empties the list so the next import's appends start again at index 0. Without this,
            // a second import would append after the old rows, and every id would still reach the
            // old data.
            Rows.Clear();
        }

        /// <summary>
        /// Lists every rowIds name in the same order as the enum values, so rowNames[i] names the
        /// member with value i; for example, rowNames[3] is "Beer" and rowIds.Beer is 3.
        /// </summary>
        public string[] rowNames = new string[]
        {
            "Money", "BaconCheeseburger", "Banana", "Beer", "FirstAidKit", "HamSandwich", "Whiskey", "Cigarettes", "Cocaine", "Flask", "Steroids", "Syringe", "BalletShoes", "BraceletStrength", "BulletproofVest", "CodPiece", "Condom", "FireproofSuit", "GasMask", "MoodRing", "SlaveHelmet", "SoldierHelmet", "HardHat", "Note", "Newspaper", "Map", "BananaPeel", "Rag", "Rock", "CigaretteLighter", "Crowbar", "GasCan", "GrapplingHook", "HackingTool", "ItemTeleporter", "Jackhammer", "Key", "KeyCard", "Laptop", "Lockpick", "MagicLamp", "Matches", "MindReaderDevice", "MiniFridge", "RemoteControl", "Rope", "SafeCombination", "SafeCrackingTool", "Saw", "Shovel", "Teleporter", "Translator", "VisionDetector", "VoodooDoll", "Wrench", "ZombieReanimator", "AccuracyMod", "Silencer", "BFG", "FireExtinguisher", "Flamethrower", "FreezeRay", "GuidedMissileLauncher", "LeafBlower", "MachineGun", "Pistol", "RocketLauncher", "Shotgun", "SniperRifle", "WaterPistol", "Axe", "BaseballBat", "Blowtorch", "Chainsaw", "Fist", "Knife", "KnockerMelee", "PoliceBaton", "Sledgehammer", "Sword", "FlamingSword", "DartPoison", "Grenade", "GrenadeEMP", "GrenadeKnocker", "GrenadeDizzy", "LandMine", "MolotovCocktail", "StickyMine", "TripMine", "SlaveHelmetRemote", "RagePoison", "HologramItem", "SkeletonKey", "ResurrectionShampoo", "TimeBomb", "QuickEscapeTeleporter", "WindowCutter", "ChloroformHankie", "TranquilizerGun", "FoodProcessor", "AmmoProcessor", "Boombox", "WarpZoner", "PropertyDeed", "WallBypasser", "HearingBlocker", "LaserBlazer", "SlaveHelmetRemover", "ArmorDurabilityDoubler", "MeleeDurabilityDoubler", "CritterUpper", "ElectroPill", "Giantizer", "FourLeafClover", "FiveLeafClover", "SixLeafClover", "Hypnotizer", "Hypnotizer2", "Haterator", "StealingGlove", "FreeItemVoucher", "KillProfiter", "PowerDrill", "KillerThrower", "CubeOfLampey", "AmmoStealer", "Empty", "AugmentationCanister", "SafeBuster", "CircuitBoard", "HardDrive", "Tooth", "Will", "Blueprints", "Evidence", "IncriminatingPhoto", "SignedBaseball", "MacguffinMuffin", "Briefcase", "Cologne", "Shrinker", "ShrinkRay", "BodyVanisher", "DoorDetonator", "FriendPhone", "BearTrap", "CardboardBox", "IdentifyWand", "BigBomb", "Lunge", "WerewolfLunge", "Handcuffs", "GhostBlaster", "Charge", "Bite", "Cocktail", "DrinkMixer", "PortableSellOMatic", "Joke", "InvisibleLimitedItem", "Possess", "Depossessor", "Toss", "Shuriken", "PlasmaSword", "Necronomicon", "ForceField", "HiringVoucher", "CyanidePill", "KillProfiterAmmo", "KillProfiterHealth", "Blindenizer", "ParalyzerTrap", "WerewolfTransform", "TwitchMystery"
        };
        /// <summary>
        /// A row's position in this list is its id. The list is public, so any code that adds,
        /// removes or reorders entries directly changes what each id returns.
        /// </summary>
        public List<ItemNameDBRow> Rows = new List<ItemNameDBRow>();
        
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            // Stays null when parsing fails, so an unknown name gives the caller null instead of
            // an exception.
            IGoogle2uRow temp = null;
            try
            {
                // Enum.Parse matches names case-sensitively, so "Banana" gives 2 and reads
                // Rows[2]. It also accepts numeric text, so "2" reaches the same row, and
                // comma-separated names combine their values by bitwise OR.
                temp = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                // A null name raises ArgumentNullException, which derives from ArgumentException,
                // so it also ends here and the method returns null.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return temp;
        }
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow temp = null;
            try
            {
                // Casts the id to int and uses it as the list index. This depends on the import
                // having added that id's row at the matching position.
                temp = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return temp;
        }

        /// <summary>
        /// Returns the concrete row type so callers can read its fields without a cast, and takes
        /// the same index path as GetGenRow(rowIds).
        /// </summary>
        public ItemNameDBRow GetRow (rowIds in_RowID)
        {
            ItemNameDBRow temp = null;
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
        /// Takes the same parse-then-index path as GetGenRow(string) but is typed as ItemNameDBRow;
        /// an unknown or null name logs the error and yields null.
        /// </summary>
        public ItemNameDBRow GetRow(string in_RowString)
        {
            ItemNameDBRow temp = null;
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
