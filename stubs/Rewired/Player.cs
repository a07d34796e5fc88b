// Stand-in for Rewired's Player (headless): buttons and axes are read by action name from the engine's Input
// device state that the host sets. Player 0 reads the plain name ("InteractK"); player n > 0 reads the name
// with the prefix "P<n+1>:" ("P2:InteractJ"), so the host presses each player's actions by name.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		public readonly int id;
		public readonly string name;
		public readonly ControllerHelper controllers;

		public Player(int playerId)
		{
			id = playerId;
			name = "Player" + playerId;
			controllers = new ControllerHelper(this);
		}

		/// The engine Input name of an action for this player.
		public string InputName(string actionName)
		{
			return id == 0 ? actionName : "P" + (id + 1) + ":" + actionName;
		}

		public bool GetButton(string actionName)
		{
			return Input.GetButton(InputName(actionName));
		}

		public bool GetButtonDown(string actionName)
		{
			return Input.GetButtonDown(InputName(actionName));
		}

		public bool GetButtonUp(string actionName)
		{
			return Input.GetButtonUp(InputName(actionName));
		}

		public float GetAxis(string actionName)
		{
			return Input.GetAxis(InputName(actionName));
		}

		public float GetAxisRaw(string actionName)
		{
			return Input.GetAxisRaw(InputName(actionName));
		}

		public class ControllerHelper
		{
			public readonly MapHelper maps;
			readonly Player player;

			public ControllerHelper(Player owner)
			{
				player = owner;
				maps = new MapHelper(owner);
			}

			/// The keyboard and mouse belong to player 0, as in Rewired's default assignment.
			public bool hasKeyboard
			{
				get { return player.id == 0; }
			}

			public bool hasMouse
			{
				get { return player.id == 0; }
			}
		}

		public class MapHelper
		{
			readonly Player player;
			readonly Dictionary<ControllerType, ControllerMap> maps = new Dictionary<ControllerType, ControllerMap>();

			public MapHelper(Player owner)
			{
				player = owner;
				LoadDefaultMaps(ControllerType.Keyboard);
				LoadDefaultMaps(ControllerType.Mouse);
				LoadDefaultMaps(ControllerType.Joystick);
			}

			/// Puts back the default map of a controller type (the keyboard's and mouse's for player 0 only).
			public void LoadDefaultMaps(ControllerType controllerType)
			{
				ControllerMap map = ControllerMap.Default(controllerType);
				if (map != null && (controllerType == ControllerType.Joystick || player.id == 0))
				{
					maps[controllerType] = map;
				}
				else
				{
					maps.Remove(controllerType);
				}
			}

			/// The map of that controller type and category, or null when this player has none.
			public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, string categoryName)
			{
				ControllerMap map;
				if (maps.TryGetValue(controllerType, out map) && map.categoryName == categoryName)
				{
					return map;
				}
				return null;
			}
		}
	}
}
