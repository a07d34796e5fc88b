using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: lays out the scene (Scene), steps the player loop at 60 frames a
/// second, turns typed commands into device state, and prints what the game shows: its log and, on
/// request, a text view of the screen.
/// </summary>
public class GameHost
{
	public const float frameTime = 1f / 60f;

	public HostOptions options;
	public TextWriter output;
	public List<string> log = new List<string>();

	// Buttons and keys held by "hold", with the frames left.
	Dictionary<string, int> held = new Dictionary<string, int>();

	public GameHost(HostOptions options, TextWriter output)
	{
		this.options = options;
		this.output = output;
	}

	public GameController gc { get { return GameController.gameController; } }

	/// <summary>
	/// Loads the game's scene and runs it until the floor has loaded.
	/// </summary>
	public void Start()
	{
		if (options.dataPath != null)
		{
			Directory.CreateDirectory(options.dataPath);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.GetFullPath(options.dataPath));
		}

		// A new start of the program: the session's kept objects begin anew.
		Engine.Reset();
		Application.quitRequested = false;
		SessionData.sessionData = null;
		SessionDataBig.sessionDataBig = null;
		UnityEngine.Random.InitState(options.seed);
		NetworkServer.active = true;
		NetworkClient.active = true;
		NetworkConnection.Reset();
		Debug.logHandler = message => { log.Add(message); output.WriteLine("log: " + message); };
		SceneManager.sceneLoader = sceneName => { sceneStart = UnityEngine.Time.time; Scene.Build(sceneName, options); };
		sceneStart = UnityEngine.Time.time;
		Scene.Build("MainGame", options);
		// A new run's first floor is 1 (LoadLevel.RestartGame2); floor 0 is the lobby (HomeBase).
		if (options.levelType == "Normal")
			GameObject.Find("SessionDataBig").GetComponent<SessionDataBig>().curLevel = 1;
		RunUntilLoaded();
	}

	// Online: the client played in this process, and what each side's process holds on its own.
	NetworkConnection client;
	Side hostSide;
	Side clientSide;
	GameController spawnedFor;
	float sceneStart;

	class Side
	{
		public bool serverPlayer;
		public Agent playerAgent;
		public Agent playerAgent2;
		public Chatlog chatLog;
		public PlayerControl playerControl;
	}

	/// <summary>
	/// The network manager's part, once the game controller has waited for its real start (online,
	/// GameController leaves spawning the players to it): the game runs as host; player 1 is spawned
	/// for the host's connection through CreateMultPlayerAgent, which makes player 2 (co-op's), and
	/// player 2 becomes the client's, with the client's interfaces and input (Player2GUI).
	/// </summary>
	void SpawnPlayers()
	{
		spawnedFor = gc;
		NetworkConnection.Reset();
		gc.serverPlayer = true;
		GameObject hostPlayer = (GameObject)UnityEngine.Object.Instantiate(gc.spawnerMain.agentPrefab, new Vector3(7.0f, 1.0f, -1.5f), Quaternion.Euler(0, 0, 270));
		NetworkServer.AddPlayerForConnection(NetworkConnection.local, hostPlayer, 0);
		gc.CreateMultPlayerAgent(hostPlayer, 1);

		client = new NetworkConnection(1);
		Chatlog clientChatlog = gc.mainGUI2.transform.Find("Chatlog").GetComponent<Chatlog>();
		PlayerControl clientControl = GameObject.Find("Player2GUI").GetComponent<PlayerControl>();
		hostSide = new Side { serverPlayer = true, playerAgent = gc.playerAgent, playerAgent2 = gc.playerAgent2, chatLog = gc.chatLog, playerControl = gc.playerControl };
		clientSide = new Side { serverPlayer = false, playerAgent = gc.playerAgent2, playerAgent2 = gc.playerAgent, chatLog = clientChatlog, playerControl = clientControl };
		NetworkConnection.onEnter = conn => EnterSide(conn == client ? clientSide : hostSide);
		NetworkServer.AddPlayerForConnection(client, gc.playerAgent2.gameObject, 0);
		client.Own(GameObject.Find("Player2GUI"));
		EnterSide(hostSide);

		NetworkConnection side = NetworkConnection.Enter(client);
		clientControl.RealAwake();
		clientControl.RealStart();
		NetworkConnection.Enter(side);
	}

	void EnterSide(Side side)
	{
		gc.serverPlayer = side.serverPlayer;
		gc.playerAgent = side.playerAgent;
		gc.playerAgent2 = side.playerAgent2;
		gc.chatLog = side.chatLog;
		gc.playerControl = side.playerControl;
		side.playerAgent.localPlayer = true;
		side.playerAgent2.localPlayer = false;
		side.playerAgent.GetComponent<NetworkIdentity>().isLocalPlayer = true;
		side.playerAgent2.GetComponent<NetworkIdentity>().isLocalPlayer = false;
	}

	/// <summary>
	/// Steps until the game says the floor is loaded (or gives up after a minute of game time).
	/// </summary>
	public bool RunUntilLoaded()
	{
		for (int i = 0; i < 3600; i++)
		{
			Step();

			if (gc != null && gc.loadComplete && gc.playerAgent != null)
			{
				gc.playerAgent.GetComponent<UnityEngine.Networking.NetworkIdentity>().isLocalPlayer = true;
				KeyboardPlayer();
				output.WriteLine("Loaded " + gc.levelType + " floor " + gc.sessionDataBig.curLevel + " (" + gc.floorName + ")");
				return true;
			}
		}

		output.WriteLine("The floor did not finish loading.");
		return false;
	}

	// Player 1 plays on the keyboard, as if chosen on the menu: this floor's player and the later
	// floors' (GameController reads the choice from SessionDataBig once a game has started).
	void KeyboardPlayer()
	{
		gc.sessionDataBig.startedGame = true;
		gc.sessionDataBig.coopMode = gc.coopMode;
		gc.sessionDataBig.player1Controller = "Keyboard";
		gc.playerAgent.controllerTypeSpecific = "Keyboard";
		gc.playerControl.RealStart();
	}

	public void Step()
	{
		foreach (string name in held.Keys.ToList())
		{
			if (--held[name] < 0)
			{
				SetInput(name, false);
				held.Remove(name);
			}
		}

		Engine.Step(frameTime);

		// The game controller waits 0.1 s for its real start before players may come.
		if (options.online && gc != null && gc != spawnedFor && UnityEngine.Time.time - sceneStart > 0.1f)
			SpawnPlayers();

		// The HUD's weapon slot opens once its player exists.
		if (gc != null)
			foreach (NonClickableGUI gui in new[] { gc.nonClickableGUI, gc.nonClickableGUI2 })
				if (gui != null && gui.agent != null)
					gui.transform.Find("WeaponSlot").gameObject.SetActive(true);
	}

	public void Step(int frames)
	{
		for (int i = 0; i < frames; i++)
			Step();
	}

	// The stick's directions, which set the move axes that Movement reads for a gamepad player.
	static readonly Dictionary<string, KeyValuePair<string, float>> stick = new Dictionary<string, KeyValuePair<string, float>>
	{
		{ "MoveLeftJ", new KeyValuePair<string, float>("MoveXJ", -1f) },
		{ "MoveRightJ", new KeyValuePair<string, float>("MoveXJ", 1f) },
		{ "MoveUpJ", new KeyValuePair<string, float>("MoveYJ", 1f) },
		{ "MoveDownJ", new KeyValuePair<string, float>("MoveYJ", -1f) },
	};

	// A name is a key (KeyCode), a mouse button (Mouse0..2), a stick direction ("P2:MoveLeftJ") or a
	// named button or action.
	void SetInput(string name, bool down)
	{
		KeyCode key;
		string prefix = name.Substring(0, name.IndexOf(':') + 1);
		string action = name.Substring(prefix.Length);

		if (stick.ContainsKey(action))
			Input.SetAxis(prefix + stick[action].Key, down ? stick[action].Value : 0f);
		else if (name.StartsWith("Mouse") && name.Length == 6 && char.IsDigit(name[5]))
			Input.SetMouseButton(name[5] - '0', down);
		else if (Enum.TryParse(name, out key))
			Input.SetKey(key, down);
		else
			Input.SetButton(name, down);
	}

	public void Hold(string name, int frames)
	{
		SetInput(name, true);
		held[name] = frames;
	}

	/// <summary>
	/// Points the mouse at a place in the world.
	/// </summary>
	public void Aim(float x, float y)
	{
		Camera camera = gc.playerAgent.agentCamera.actualCamera.ScreenCamera;
		Input.SetMousePosition(camera.WorldToScreenPoint(new Vector3(x, y, 0f)));
	}

	/// <summary>
	/// Pushes an interface button (or inventory slot) that is showing, by its object's name.
	/// </summary>
	public bool Click(string name)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
		{
			if (go.name != name || !go.activeInHierarchy)
				continue;

			ButtonHelper buttonHelper = go.GetComponent<ButtonHelper>();
			if (buttonHelper != null)
			{
				if (buttonHelper.scrollingMenu != null)
					buttonHelper.PressedScrollingMenuButton();
				else
					buttonHelper.PushButton();
				return true;
			}

			InvSlot invSlot = go.GetComponent<InvSlot>();
			if (invSlot != null)
			{
				invSlot.PressedSlot();
				return true;
			}

			Button button = go.GetComponent<Button>();
			if (button != null && button.interactable)
			{
				button.onClick.Invoke();
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Types text into an input field that is showing, by its object's name (clicked first, so it
	/// has the focus until Return or another selection); "P2:" names player 2's.
	/// </summary>
	public bool Type(string name, string text)
	{
		InputField field = UnityEngine.Object.FindObjectsOfType<InputField>().FirstOrDefault(f => "P2:" + f.name == name == (f.transform.root.name == "Player2GUI")
			&& f.name == name.Replace("P2:", string.Empty) && f.gameObject.activeInHierarchy);

		if (field != null)
		{
			field.Select();
			field.text = text;
		}

		return field != null;
	}

	/// <summary>
	/// Runs one typed command; false on quit.
	/// </summary>
	public bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;

		try
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "wait":
					Step(words.Length > 1 ? int.Parse(words[1]) : 1);
					break;
				case "hold":
					Hold(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
					Step(words.Length > 2 ? int.Parse(words[2]) : 1);
					break;
				case "press":
					Hold(words[1], 1);
					Step(2);
					break;
				case "aim":
					Aim(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					Step();
					break;
				case "click":
					if (!Click(words[1]))
						output.WriteLine("No button " + words[1] + " is showing.");
					Step(2);
					break;
				case "type":
					if (!Type(words[1], string.Join(" ", words.Skip(2))))
						output.WriteLine("No input field " + words[1] + " is showing.");
					Step();
					break;
				case "show":
					output.Write(Screen());
					break;
				default:
					output.WriteLine("Commands: wait N, hold NAME N, press NAME, aim X Y, click NAME, type NAME TEXT, show, quit");
					break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + e.Message);
		}

		return !Application.quitRequested;
	}

	/// <summary>
	/// The text view of the screen.
	/// </summary>
	public string Screen()
	{
		StringBuilder text = new StringBuilder();
		Agent player = gc != null ? gc.playerAgent : null;

		if (player == null)
			return "== the floor is loading\n";

		text.AppendLine("== " + gc.floorName + " (" + gc.levelType + "), time " + UnityEngine.Time.time.ToString("0.0", CultureInfo.InvariantCulture));
		text.AppendLine(ScreenView.Player(player));
		text.Append(ScreenView.Hud(player));
		text.Append(ScreenView.Nearby(player, 4f));
		text.Append(ScreenView.Interfaces(player));
		if (options.online && client != null)
		{
			// The client's screen, read on its side: its player, HUD, interfaces and chat log.
			text.AppendLine(Chat());
			NetworkConnection side = NetworkConnection.Enter(client);
			text.AppendLine("== the client's screen");
			text.AppendLine(ScreenView.Player(gc.playerAgent));
			text.Append(ScreenView.Hud(gc.playerAgent));
			text.Append(ScreenView.Nearby(gc.playerAgent, 4f));
			text.Append(ScreenView.Interfaces(gc.playerAgent));
			text.AppendLine(Chat());
			NetworkConnection.Enter(side);
		}
		return text.ToString();
	}

	// The side's chat log, its lines joined, without the markup.
	string Chat()
	{
		return "Chat: " + System.Text.RegularExpressions.Regex.Replace(gc.chatLog.chatlogText.text, "<[^>]*>", string.Empty).Trim().Replace("\n", " | ");
	}
}
