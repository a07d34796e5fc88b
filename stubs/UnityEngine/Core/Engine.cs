// The Unity player loop, headless (no Unity counterpart; the host steps it): `Engine.Step(deltaTime)`
// runs one frame (Start, FixedUpdate steps with Physics2D.Simulate, the mouse messages, Update, coroutines, Invokes,
// LateUpdate, end-of-frame coroutines, deferred destroys, scene load); `Engine.Reset()` clears the world;
// `BeginSceneLoad`/`EndSceneLoad` hold Awake back while the host lays out a scene.
// Also the registries and the message machinery (found by reflection, cached per type) of the core types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public int frame;
			public bool cancelled;
		}

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodsByName = new Dictionary<(Type, string), MethodInfo[]>();
		internal static string pendingScene;

		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void Step(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.live && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start");
				}

			float fdt = Time.fixedDeltaTime;
			while (fdt > 0f && Time.fixedTimeDouble + fdt <= Time.timeDouble + 1e-6)
			{
				Time.BeginFixedStep();
				RunMessage("FixedUpdate");
				Physics2D.Simulate(fdt);
				foreach (Coroutine co in coroutines.ToArray())
					if (!co.done && co.wait is WaitForFixedUpdate && !co.owner.destroyed) Advance(co);
				Time.EndFixedStep();
			}

			SendMouseEvents();
			RunMessage("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed) co.Stop();
				else if (co.ReadyInUpdate()) Advance(co);
			}
			RunInvokes();
			RunMessage("LateUpdate");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.wait is WaitForEndOfFrame && !co.owner.destroyed) Advance(co);

			RunDestroys();
			if (pendingScene != null) LoadPendingScene();

			gameObjects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject g in gameObjects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			byName.Clear();
			pendingScene = null;
			sceneLoading = false;
			mouseOver = null;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.live && !mb.destroyed) Call(mb, message);
		}

		// ---- messages ----

		internal static MethodInfo Message(Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m)) return m;
			m = null;
			foreach (MethodInfo c in Methods(type, name))
				if (c.GetParameters().Length == 0) { m = c; break; }
			messages[(type, name)] = m;
			return m;
		}

		// Methods of that name, public or private, the most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodsByName.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AllInstance))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			methodsByName[(type, name)] = found;
			return found;
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			foreach (MethodInfo m in Methods(type, name))
				if (m.GetParameters().Length == argCount) return m;
			return argCount == 1 ? FindMethod(type, name, 0) : null;
		}

		static MethodInfo Receiver(Type type, string name, object value)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				Type pt = ps[0].ParameterType;
				if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
			}
			return none;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				return null;
			}
		}

		// The loop's messages and invokes run on the side (the host's or a client's) of the object they
		// belong to; a coroutine's steps on the side that started it.
		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Message(mb.GetType(), message);
			if (m == null) return;
			Networking.NetworkConnection side = Networking.NetworkConnection.EnterFor(mb);
			IEnumerator routine = Invoke(mb, m, null) as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, null);
			Networking.NetworkConnection.Leave(side);
		}

		internal static void Advance(Coroutine co)
		{
			Networking.NetworkConnection side = Networking.NetworkConnection.Enter(co.side);
			co.Advance();
			Networking.NetworkConnection.Enter(side);
		}

		internal static bool SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (go is null || go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb is null || mb.destroyed || !mb.enabledState) continue;
				MethodInfo m = Receiver(mb.GetType(), name, value);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		// ---- mouse messages ----

		static GameObject mouseOver;

		// As Unity's player does before Update: the topmost collider under the mouse (the nearest to the main
		// camera; at the same depth a child's before its parent's, then the first made) gets OnMouseDown when
		// mouse button 0 goes down, OnMouseEnter when the mouse comes onto it and OnMouseOver each frame; the
		// one it leaves gets OnMouseExit.
		static void SendMouseEvents()
		{
			// Unity also sends OnMouseUp, OnMouseUpAsButton and OnMouseDrag. This loop sends only
			// OnMouseDown, OnMouseEnter, OnMouseOver and OnMouseExit, so a script that relies on
			// the other three gets no call here.
			Camera camera = Camera.main;
			Collider2D top = null;
			if (camera != null)
				foreach (Collider2D c in Physics2D.OverlapPointAll(camera.ScreenToWorldPoint(Input.mousePosition)))
					if (top == null || c.transform.position.z < top.transform.position.z
						|| (c.transform.position.z == top.transform.position.z && c.transform.IsChildOf(top.transform) && c.transform != top.transform))
						top = c;
			GameObject hit = top != null ? top.gameObject : null;
			if (hit != null && Input.GetMouseButtonDown(0))
				SendMessage(hit, "OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			if (mouseOver != hit)
			{
				if (mouseOver != null)
					SendMessage(mouseOver, "OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
				if (hit != null)
					SendMessage(hit, "OnMouseEnter", null, SendMessageOptions.DontRequireReceiver);
				mouseOver = hit;
			}
			if (hit != null)
				SendMessage(hit, "OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
		}

		// ---- activation ----

		internal static void Subtree(GameObject root, List<GameObject> list)
		{
			list.Add(root);
			foreach (Transform c in root.transform.children) Subtree(c.go, list);
		}

		static bool sceneLoading;

		// While a scene is being laid out, components don't wake; EndSceneLoad wakes them all once
		// the whole scene exists, the given types first (Unity's script execution order).
		public static void BeginSceneLoad()
		{
			sceneLoading = true;
		}

		public static void EndSceneLoad(params Type[] firstTypes)
		{
			sceneLoading = false;
			List<MonoBehaviour> waking = behaviours.FindAll(mb => !mb.awoken);
			foreach (Type type in firstTypes)
				foreach (MonoBehaviour mb in waking)
					if (type.IsInstanceOfType(mb)) AwakeAndEnable(mb);
			foreach (MonoBehaviour mb in waking)
				AwakeAndEnable(mb);
		}

		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (sceneLoading || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.live && mb.enabledState && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) AwakeAndEnable((MonoBehaviour)c);
		}

		internal static void Deactivate(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb is null || !mb.live) continue;
					mb.live = false;
					StopCoroutines(mb);
					Call(mb, "OnDisable");
				}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go is null) return;
			if (mb.enabledState)
			{
				if (mb.awoken && !mb.live && mb.go.activeInHierarchy)
				{
					mb.live = true;
					Call(mb, "OnEnable");
				}
			}
			else if (mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		// ---- names ----

		internal static void Rename(GameObject go, string oldName, string newName)
		{
			List<GameObject> list;
			if (byName.TryGetValue(oldName, out list)) list.Remove(go);
			if (go.destroyed) return;
			if (!byName.TryGetValue(newName, out list)) byName[newName] = list = new List<GameObject>();
			list.Add(go);
		}

		static readonly List<GameObject> none = new List<GameObject>();

		internal static List<GameObject> Named(string name)
		{
			List<GameObject> list;
			return byName.TryGetValue(name, out list) ? list : none;
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, methodName);
			coroutines.Add(co);
			co.Advance();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.Stop();
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.timeDouble + time, rate = rate, frame = Time.frameCount });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (!e.cancelled && ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				for (int guard = 0; guard < 100; guard++)
				{
					if (e.cancelled || e.owner.destroyed) { e.cancelled = true; break; }
					if (Time.frameCount <= e.frame || Time.timeDouble < e.due - 1e-7) break;
					if (e.rate > 0f) e.due += e.rate; else e.cancelled = true;
					MethodInfo m = FindMethod(e.owner.GetType(), e.name, 0);
					if (m == null)
					{
						Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
						e.cancelled = true;
						break;
					}
					Networking.NetworkConnection side = Networking.NetworkConnection.EnterFor(e.owner);
					Invoke(e.owner, m, null);
					Networking.NetworkConnection.Leave(side);
				}
			}
		}

		// ---- destroy and scenes ----

		internal static void QueueDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeDouble + t));
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<Object> due = new List<Object>();
				pendingDestroys.RemoveAll(p =>
				{
					if (p.Value > Time.timeDouble + 1e-7) return false;
					due.Add(p.Key);
					return true;
				});
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (!(go is null)) { DestroyGameObject(go); return; }
			Component comp = obj as Component;
			if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (comp is null) { obj.destroyed = true; return; }
			MonoBehaviour mb = comp as MonoBehaviour;
			if (!(mb is null))
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb);
			}
			comp.destroyed = true;
			if (!(comp.go is null)) comp.go.components.Remove(comp);
		}

		static void DestroyGameObject(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!(mb is null) && mb.live && !mb.destroyed) { mb.live = false; Call(mb, "OnDisable"); }
				}
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!(mb is null) && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				}
			foreach (GameObject g in list)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
				}
				Rename(g, g.name, g.name);
			}
			Transform p = root.transform.parentT;
			if (!(p is null)) p.children.Remove(root.transform);
			root.transform.parentT = null;
		}

		static void LoadPendingScene()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject g in gameObjects.ToArray())
				if (!g.destroyed && g.transform.parentT is null && !g.dontDestroyOnLoad) DestroyNow(g);
			if (SceneManagement.SceneManager.sceneLoader != null) SceneManagement.SceneManager.sceneLoader(scene);
		}
	}
}
