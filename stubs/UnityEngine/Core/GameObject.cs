// Stand-in for UnityEngine's GameObject (headless): components by type, base type or interface,
// AddComponent (Awake and OnEnable at once on active objects), SetActive, tags, layers, Find by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfState = true;
		internal bool dontDestroyOnLoad;
		Transform tr;
		string tagName = "Untagged";

		/// <summary>
		/// Any int is accepted here, while Unity's layer setter only takes 0 to 31 and logs an
		/// error for other values.
		/// </summary>
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, typeof(Transform), true) { }

		public GameObject(string name, params Type[] components) : this(name, typeof(Transform), true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, Type transformType, bool quiet)
		{
			Engine.gameObjects.Add(this);
			this.name = name;
			tr = (Transform)Activator.CreateInstance(transformType);
			tr.go = this;
			this.components.Add(tr);
		}

		public override string name
		{
			get { return base.name; }
			set { Engine.Rename(this, base.name, value ?? ""); base.name = value; }
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfState; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; !(t is null); t = t.parentT)
					if (!t.go.activeSelfState) return false;
				return true;
			}
		}

		/// <summary>
		/// Any string is taken as a tag and null turns into Untagged, while Unity throws for a tag
		/// that isn't defined in its tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }

		public bool CompareTag(string tag) { return tagName == tag; }

		public void SetActive(bool value)
		{
			if (activeSelfState == value) return;
			bool was = activeInHierarchy;
			activeSelfState = value;
			bool now = activeInHierarchy;
			if (was == now || destroyed) return;
			if (now) Engine.Activate(this); else Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentQuiet(componentType);
			if (c is MonoBehaviour && activeInHierarchy) Engine.AwakeAndEnable((MonoBehaviour)c);
			return c;
		}

		internal Component AddComponentQuiet(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (tr.GetType() == type) return tr;
				Transform n = (Transform)Activator.CreateInstance(type);
				n.go = this;
				tr.ReplaceWith(n);
				components[components.IndexOf(tr)] = n;
				tr.destroyed = true;
				tr = n;
				return n;
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(tr, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform child in t.children)
				CollectInChildren(child, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; !(t is null); t = t.parentT)
			{
				if (!t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, options); }

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (GameObject go in Engine.Named(parts[parts.Length - 1]))
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.tr;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parentT;
					match = !(t is null) && t.go.name == parts[i];
				}
				if (match && rooted && !(t.parentT is null)) match = false;
				if (match) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.gameObjects)
				if (!go.destroyed && go.tagName == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
