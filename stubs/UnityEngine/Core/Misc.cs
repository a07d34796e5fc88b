// Stand-ins for UnityEngine's Debug, Application, Resources, TextAsset, Screen, Resolution, Cursor,
// CursorMode and the inspector attributes (headless). Debug writes to a settable sink (stdout by
// default); Resources reads text assets from Resources/ beside the running assembly and gives blank
// placeholders for everything else; Screen and Cursor keep what is set.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static Action<string> logHandler = Console.WriteLine;

		static void Write(string text)
		{
			Action<string> h = logHandler;
			if (h != null) h(text);
		}

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(Str(message)); }
		/// <summary>
		/// The context object is ignored here, while Unity uses it to link the console entry to
		/// that object.
		/// </summary>
		public static void Log(object message, Object context) { Write(Str(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Str(message)); }
		public static void LogWarning(object message, Object context) { Write("Warning: " + Str(message)); }
		public static void LogError(object message) { Write("Error: " + Str(message)); }
		public static void LogError(object message, Object context) { Write("Error: " + Str(message)); }
	}

	public static class Application
	{
		// Set by Quit; the host stops when it sees it.
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }

		public static string persistentDataPath
		{
			get
			{
				// Unity gives a fixed user folder for each platform, but here the path comes from
				// this environment variable or a data folder under the working directory, and it
				// is created on every read.
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static GameObject holder;

		// The host hands in the assets (prefabs) that the game loads by path.
		public static void Register(string path, Object asset) { registered[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (registered.TryGetValue(path, out asset) && asset && type.IsInstanceOfType(asset)) return asset;
			string key = type.FullName + ":" + path;
			if (cache.TryGetValue(key, out asset) && asset) return asset;
			string file = FindFile(path);
			string shortName = Path.GetFileName(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset(File.ReadAllText(file)) { name = shortName };
			else if (type == typeof(TextAsset) || type.IsAbstract)
				return null;
			else if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				// For a path with no file or registration Unity returns null, but this stub builds
				// a blank, cached GameObject or component under an inactive holder.
				if (!holder)
				{
					holder = new GameObject("Resources");
					holder.SetActive(false);
					holder.dontDestroyOnLoad = true;
				}
				GameObject go = new GameObject(shortName);
				go.transform.SetParentQuiet(holder.transform, false);
				asset = typeof(Component).IsAssignableFrom(type) ? (Object)go.AddComponentQuiet(type) : go;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = shortName;
			}
			cache[key] = asset;
			return asset;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			if (File.Exists(full)) return full;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			return files.Length > 0 ? files[0] : null;
		}

		/// <summary>
		/// Does nothing and returns nothing, while Unity frees unused assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		internal static void Reset()
		{
			registered.Clear();
			cache.Clear();
			holder = null;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;

		public static Resolution[] resolutions
		{
			get
			{
				int[,] sizes = { { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1920, 1080 } };
				Resolution[] list = new Resolution[sizes.GetLength(0)];
				for (int i = 0; i < list.Length; i++)
					list[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1] };
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum CursorMode
	{
		Auto = 0,
		ForceSoftware = 1
	}

	public static class Cursor
	{
		public static bool visible = true;
		public static Texture2D texture;
		public static Vector2 hotspot;

		/// <summary>
		/// cursorMode is ignored here, while Unity uses it to choose hardware or software drawing.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture;
			Cursor.hotspot = hotspot;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

}
