// Stand-in for Rewired's ControllerType, ControllerMap and ActionElementMap (headless): the default maps list
// which key or button each action is bound to, in a fixed order, for the prompts that show them.
using System.Collections.Generic;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard = 0,
		Mouse = 1,
		Joystick = 2,
		Custom = 20
	}

	public class ActionElementMap
	{
		public readonly string actionDescriptiveName;
		public readonly string elementIdentifierName;

		public ActionElementMap(string actionName, string elementName)
		{
			actionDescriptiveName = actionName;
			elementIdentifierName = elementName;
		}
	}

	public class ControllerMap
	{
		public readonly ControllerType controllerType;
		public readonly string categoryName;
		readonly List<ActionElementMap> maps = new List<ActionElementMap>();

		public ControllerMap(ControllerType type, string category, string[] actionsAndElements)
		{
			controllerType = type;
			categoryName = category;
			for (int i = 0; i + 1 < actionsAndElements.Length; i += 2)
			{
				maps.Add(new ActionElementMap(actionsAndElements[i], actionsAndElements[i + 1]));
			}
		}

		public IEnumerable<ActionElementMap> AllMaps
		{
			get { return maps; }
		}

		// Order matters: the prompts read the keyboard map's entries 10 (interact) and 11 (inventory) and the
		// gamepad map's entries 6 (interact) and 8 (inventory).
		static readonly string[] keyboard =
		{
			"MoveUpK", "W", "MoveDownK", "S", "MoveLeftK", "A", "MoveRightK", "D",
			"Item1K", "1", "Item2K", "2", "Item3K", "3", "Item4K", "4", "Item5K", "5",
			"SpecialAbilityK", "Space", "InteractK", "E", "InventoryK", "Tab", "QuestsK", "Q",
			"StatsK", "C", "UseHealthK", "H", "Menu", "Escape", "TeleportToObjective", "T"
		};
		static readonly string[] mouse =
		{
			"AttackK", "Left Mouse Button", "InteractK", "Right Mouse Button"
		};
		static readonly string[] gamepad =
		{
			"MoveXJ", "Left Stick X", "MoveYJ", "Left Stick Y", "AimXJ", "Right Stick X", "AimYJ", "Right Stick Y",
			"AttackJ", "Right Trigger", "SpecialAbilityJ", "Left Trigger", "InteractJ", "A", "CancelJ", "B",
			"InventoryJ", "Y", "UseHealthJ", "X", "SelectLeftJ", "Left Shoulder", "SelectRightJ", "Right Shoulder",
			"QuestsJ", "Back", "Menu", "Start"
		};

		public static ControllerMap Default(ControllerType type)
		{
			switch (type)
			{
				case ControllerType.Keyboard:
					return new ControllerMap(type, "Keyboard", keyboard);
				case ControllerType.Mouse:
					return new ControllerMap(type, "Mouse", mouse);
				case ControllerType.Joystick:
					return new ControllerMap(type, "Gamepad", gamepad);
			}
			return null;
		}
	}
}
