// Stand-in for UnityEngine's Object (headless): Unity's null for destroyed objects, deferred Destroy,
// Instantiate as a deep copy of a GameObject hierarchy, DontDestroyOnLoad, FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceID = 1;
		int instanceID = nextInstanceID++;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		public int GetInstanceID() { return instanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return instanceID; }

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		/// <summary>
		/// Marks any GameObject, child ones included, while Unity only keeps root GameObjects and
		/// warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component) go = ((Component)target).gameObject;
			if (!IsNull(go)) go.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.gameObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		// Instantiate: every overload src/ uses ends in Clone.
		public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, false, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, position, rotation); }

		static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go is null && comp is null)
			{
				// MemberwiseClone copies every field first, so fields Unity wouldn't serialize
				// keep the original's values and share its referenced objects, while Unity would
				// leave them as the constructor sets them.
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceID = nextInstanceID++;
				Dictionary<object, object> plainMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				plainMap[original] = copy;
				CopyFields(original, copy, plainMap);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (go is null) go = comp.gameObject;

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyHierarchy(go, null, map, pairs);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

			Transform rt = root.transform;
			if (parent is null)
			{
				rt.localPosition = go.transform.position;
				rt.localRotation = go.transform.rotation;
			}
			else rt.SetParentQuiet(parent, worldSpace);
			if (position.HasValue) rt.position = position.Value;
			if (rotation.HasValue) rt.rotation = rotation.Value;

			if (root.activeInHierarchy) Engine.Activate(root);
			return comp is null ? (Object)root : (Object)map[comp];
		}

		static GameObject CopyHierarchy(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, src.transform.GetType(), true);
			dst.activeSelfState = src.activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isStatic = src.isStatic;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			pairs.Add(new KeyValuePair<Component, Component>(st, dt));
			if (!(parent is null)) dt.SetParentQuiet(parent, false);
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = dst.AddComponentQuiet(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children.ToArray())
				if (!child.destroyed) CopyHierarchy(child.gameObject, dt, map, pairs);
			return dst;
		}

		// Copies the fields of one object onto its copy. The engine's own stand-in types keep all their
		// state; the game's types copy what Unity serializes (public or [SerializeField], not
		// [NonSerialized], of a serializable type); the rest keeps the value the constructor gave.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in CopiedFields(src.GetType()))
			{
				object value;
				if (CopyValue(f.GetValue(src), f.DeclaringType.Assembly == typeof(Object).Assembly, map, out value)) f.SetValue(dst, value);
			}
			Behaviour sb = src as Behaviour;
			if (!(sb is null)) ((Behaviour)dst).enabledState = sb.enabledState;
		}

		static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] found;
			if (copiedFields.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && !IsCoreBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || IsSerialized(f)) list.Add(f);
			}
			found = list.ToArray();
			copiedFields[type] = found;
			return found;
		}

		static bool IsCoreBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(GameObject);
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool IsSerializableType(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (IsSerializableClass(t) && !t.IsGenericType);
		}

		static bool CopyValue(object v, bool engine, Dictionary<object, object> map, out object result)
		{
			result = v;
			// A null reference stays null here, while Unity's serializer fills a null field of a
			// serializable class type with a new instance.
			if (v == null) return true;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return true;
			Object o = v as Object;
			if (!(o is null))
			{
				object mapped;
				if (map.TryGetValue(o, out mapped)) result = mapped;
				return true;
			}
			object done;
			if (map.TryGetValue(v, out done)) { result = done; return true; }
			Array arr = v as Array;
			if (arr != null)
			{
				if (arr.Rank != 1) { result = arr.Clone(); return engine; }
				if (!engine && !IsSerializableType(t.GetElementType())) return false;
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++)
				{
					object e;
					if (CopyValue(arr.GetValue(i), engine, map, out e)) na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (!engine && !IsSerializableType(t.GetGenericArguments()[0])) return false;
				IList src = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in src)
				{
					object e;
					nl.Add(CopyValue(item, engine, map, out e) ? e : null);
				}
				result = nl;
				return true;
			}
			if (engine)
			{
				IDictionary d = v as IDictionary;
				if (d != null && t.GetConstructor(Type.EmptyTypes) != null)
				{
					IDictionary nd = (IDictionary)Activator.CreateInstance(t);
					map[v] = nd;
					foreach (DictionaryEntry de in d)
					{
						object e;
						nd[de.Key] = CopyValue(de.Value, true, map, out e) ? e : null;
					}
					result = nd;
				}
				return true;
			}
			if (!IsSerializableClass(t) || t.IsGenericType) return false;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			// Recording the copy before its fields are copied means a plain object reached twice
			// in one Instantiate comes out as one shared copy, and cycles end. Unity copies such
			// objects separately unless they use SerializeReference.
			map[v] = copy;
			CopyFields(v, copy, map);
			result = copy;
			return true;
		}
	}
}
