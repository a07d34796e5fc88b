/*
 * Keeps the object-name rows filled by an import and returns one by rowIds member or by its name
 * as text. Each enum value is also the row's position in Rows, so the rows must be appended in
 * enum order after a Clear. Text that does not parse as a member is logged and produces null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{

    /// <summary>
    /// The GetGenRow overloads satisfy IGoogle2uDB with the shared row type; the GetRow overloads
    /// return ObjectNameDBRow.
    /// </summary>
    public class ObjectNameDB : Google2uComponentBase, IGoogle2uDB
    {
        /// <summary>
        /// Values start at 0 and rise by one with no gaps, because each is used directly as an
        /// index into Rows.
        /// </summary>
        public enum rowIds {
            AmmoDispenser = 0,
            AirConditioner = 1,
            ArcadeGame = 2,
            Ash = 3,
            Bars = 4,
            BarStool = 5,
            Bathtub = 6,
            Bed = 7,
            CapsuleMachine = 8,
            Chair = 9,
            Chair2 = 10,
            ChestBasic = 11,
            CloneMachine = 12,
            Computer = 13,
            Crate = 14,
            Crusher = 15,
            DartTrap = 16,
            Door = 17,
            DoorHard = 18,
            DoorLocked = 19,
            DoorHardLocked = 20,
            DoorNoEntry = 21,
            DoorArmed = 22,
            Elevator = 23,
            ExitPoint = 24,
            ExplodingBarrel = 25,
            Fan = 26,
            FireSpewer = 27,
            FlameGrate = 28,
            FlamingBarrel = 29,
            GasVent = 30,
            Generator = 31,
            Gravestone = 32,
            Jukebox = 33,
            Lamp = 34,
            Laser = 35,
            LaserEmitter = 36,
            Mine = 37,
            Plant = 38,
            PoolTable = 39,
            Refrigerator = 40,
            Safe = 41,
            Shelf = 42,
            Sign = 43,
            SecurityCam = 44,
            SlotMachine = 45,
            Speaker = 46,
            StartingPoint = 47,
            Stove = 48,
            SwitchBasic = 49,
            SwitchFloor = 50,
            Table = 51,
            TableBig = 52,
            Television = 53,
            Toilet = 54,
            Transmogrifier = 55,
            TrapDoor = 56,
            TrashCan = 57,
            Turret = 58,
            Window = 59,
            PawnShopMachine = 60,
            AugmentationBooth = 61,
            ChallengeSetter = 62,
            WasteBasket = 63,
            Apartments = 64,
            Armory = 65,
            Bank = 66,
            Bar = 67,
            Bathroom = 68,
            Casino = 69,
            DrugDen = 70,
            Graveyard = 71,
            Hideout = 72,
            Hospital = 73,
            House = 74,
            Lab = 75,
            OfficeBuilding = 76,
            PoliceStation = 77,
            Prison = 78,
            Shack = 79,
            Shop = 80,
            SlaveShop = 81,
            Empty = 82,
            /// <summary>
            /// Unlocker has the highest value, 83, so a complete table has 84 rows.
            /// </summary>
            Unlocker = 83
        }
        
        public ObjectNameDB() {}

        // Function is used by the Google2u import to fill this database.
        public override void AddRowGeneric(List<string> input) {
            // Reads the first two cells, so input needs at least two entries, and appends, so the
            // Nth call after Clear fills index N-1.
            Rows.Add( new ObjectNameDBRow (
            input[0]
        , input[1]
            ));
        }
        public override void Clear() {
            // Resets positions to 0 so that re-imported rows line up with their ids again instead
            // of following the old ones.
            Rows.Clear();
        }

        /// <summary>
        /// Kept in enum order, so rowNames[17] is "Door" and rowIds.Door is 17.
        /// </summary>
        public string[] rowNames = new string[]
        {
            "AmmoDispenser", "AirConditioner", "ArcadeGame", "Ash", "Bars", "BarStool", "Bathtub", "Bed", "CapsuleMachine", "Chair", "Chair2", "ChestBasic", "CloneMachine", "Computer", "Crate", "Crusher", "DartTrap", "Door", "DoorHard", "DoorLocked", "DoorHardLocked", "DoorNoEntry", "DoorArmed", "Elevator", "ExitPoint", "ExplodingBarrel", "Fan", "FireSpewer", "FlameGrate", "FlamingBarrel", "GasVent", "Generator", "Gravestone", "Jukebox", "Lamp", "Laser", "LaserEmitter", "Mine", "Plant", "PoolTable", "Refrigerator", "Safe", "Shelf", "Sign", "SecurityCam", "SlotMachine", "Speaker", "StartingPoint", "Stove", "SwitchBasic", "SwitchFloor", "Table", "TableBig", "Television", "Toilet", "Transmogrifier", "TrapDoor", "TrashCan", "Turret", "Window", "PawnShopMachine", "AugmentationBooth", "ChallengeSetter", "WasteBasket", "Apartments", "Armory", "Bank", "Bar", "Bathroom", "Casino", "DrugDen", "Graveyard", "Hideout", "Hospital", "House", "Lab", "OfficeBuilding", "PoliceStation", "Prison", "Shack", "Shop", "SlaveShop", "Empty", "Unlocker"
        };
        public List<ObjectNameDBRow> Rows = new List<ObjectNameDBRow>();
        
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow temp = null;
            try
            {
                // "Safe" parses to 41 and reads Rows[41]. Numeric text such as "41" parses to the
                // same value, and matching is case-sensitive, so "safe" fails.
                temp = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                // A null name throws ArgumentNullException, a subclass of ArgumentException, so it
                // is logged here too and null is returned.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return temp;
        }
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow temp = null;
            try
            {
                // The id's integer value is the list index, which needs the import to have kept
                // enum order.
                temp = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return temp;
        }

        /// <summary>
        /// Same index lookup as GetGenRow(rowIds), returned as the concrete row type.
        /// </summary>
        public ObjectNameDBRow GetRow (rowIds in_RowID)
        {
            ObjectNameDBRow temp = null;
            try {
                temp = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return temp;
        }
        public ObjectNameDBRow GetRow(string in_RowString)
        {
            ObjectNameDBRow temp = null;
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
