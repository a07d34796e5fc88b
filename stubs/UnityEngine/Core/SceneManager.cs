// Stand-ins for UnityEngine.SceneManagement.SceneManager (headless: LoadScene, at the end of the frame,
// destroys every root object not kept by DontDestroyOnLoad and hands the scene name to the host's
// sceneLoader), and the namespaces UnityEngine.Events (UnityAction) and UnityEngine.Serialization
// (FormerlySerializedAs) that src/ names.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Action<string> sceneLoader;

		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public readonly string oldName;
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
