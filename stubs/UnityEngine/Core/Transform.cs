// Stand-in for UnityEngine's Transform (headless): parent and children, local and world position,
// rotation and scale, Translate, Find/FindChild by name or "a/b" path, GetChild, enumeration.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT is null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Local scales are multiplied axis by axis up the parent chain. Unity derives lossyScale
		/// from the full world matrix, so under a rotated parent with non-uniform scale Unity's
		/// values differ from these.
		/// </summary>
		public Vector3 lossyScale { get { return parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentT is null ? v : parentT.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (parentT is null ? p : parentT.InverseTransformPoint(p)) - localPos;
			v = Quaternion.Inverse(localRot) * v;
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!(t.parentT is null)) t = t.parentT;
				return t;
			}
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p is null && parentT is null || ReferenceEquals(p, parentT)) return;
			bool was = go.activeInHierarchy;
			SetParentQuiet(p, worldPositionStays);
			bool now = go.activeInHierarchy;
			if (was != now && !go.destroyed)
			{
				if (now) Engine.Activate(go); else Engine.Deactivate(go);
			}
		}

		internal void SetParentQuiet(Transform p, bool worldPositionStays)
		{
			if (!(p is null) && (ReferenceEquals(p, this) || p.IsChildOf(this))) return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (!(parentT is null)) parentT.children.Remove(this);
			parentT = p;
			if (!(p is null)) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
		}

		// Puts another Transform (RectTransform) in this one's place: same parent slot, children and values.
		internal void ReplaceWith(Transform n)
		{
			n.localPos = localPos;
			n.localRot = localRot;
			n.localScl = localScl;
			n.parentT = parentT;
			if (!(parentT is null)) parentT.children[parentT.children.IndexOf(this)] = n;
			n.children = children;
			foreach (Transform c in children) c.parentT = n;
			children = new List<Transform>();
			parentT = null;
		}

		internal bool IsChildOf(Transform p)
		{
			for (Transform t = this; !(t is null); t = t.parentT)
				if (ReferenceEquals(t, p)) return true;
			return false;
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		/// <summary>
		/// Enumerates a snapshot, so children reparented during a foreach are all still visited.
		/// Unity walks the live child list by index and can skip them.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
