// Stand-in for UnityEngine's Input and KeyCode (headless): one device state that the host sets
// (SetKey, SetButton, SetAxis, SetMouseButton, SetMousePosition) and everything reads. Down/Up edges
// are recorded when the state changes and last until the end of the next Engine frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		static readonly HashSet<int> mouse = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mousePos;

		public static void SetKey(KeyCode key, bool down) { Set(keys, keysDown, keysUp, key, down); }
		public static void SetButton(string name, bool down) { Set(buttons, buttonsDown, buttonsUp, name, down); }
		public static void SetMouseButton(int button, bool down) { Set(mouse, mouseDown, mouseUp, button, down); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMousePosition(Vector3 position) { mousePos = position; }

		static void Set<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T item, bool pressed)
		{
			if (pressed ? held.Add(item) : held.Remove(item)) (pressed ? down : up).Add(item);
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		/// <summary>
		/// A button name that was never set reads false here, while Unity throws for a button not
		/// set up in its input settings.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }

		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis not set up.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}

		/// <summary>
		/// Gives the same value as GetAxis because this stub applies no smoothing, while in Unity
		/// GetAxis is smoothed and only this call is not.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		public static bool GetMouseButton(int button) { return mouse.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }

		public static Vector3 mousePosition { get { return mousePos; } }

		public static bool anyKey { get { return keys.Count > 0 || buttons.Count > 0 || mouse.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0 || mouseDown.Count > 0; } }

		internal static void EndFrame()
		{
			keysDown.Clear(); keysUp.Clear();
			buttonsDown.Clear(); buttonsUp.Clear();
			mouseDown.Clear(); mouseUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear(); buttons.Clear(); mouse.Clear(); axes.Clear();
			mousePos = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}
}
