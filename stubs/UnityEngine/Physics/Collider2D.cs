// Stand-in for UnityEngine's Collider2D (headless): a 2D shape on a GameObject that Physics2D queries and
// simulates. Registers itself on construction; destroyed, disabled or inactive colliders are skipped.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();

		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

		protected Collider2D() { all.Add(this); }

		internal bool Live { get { return !destroyed && enabledState && !(go is null) && !go.destroyed && go.activeInHierarchy; } }

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parentT)
				{
					Rigidbody2D rb = t.go.GetComponent<Rigidbody2D>();
					if (!(rb is null)) return rb;
				}
				return null;
			}
		}

		internal abstract Shape2D WorldShape();

		// World centre of the offset and the collider's z-rotation as cos/sin of its right axis, from one walk
		// up the hierarchy (world position, rotation and scale together).
		internal void Frame(out Vector2 center, out Vector3 scale, out float cos, out float sin)
		{
			Transform t = transform;
			Quaternion rot = t.localRotation;
			scale = t.localScale;
			Vector3 p = Rotate(rot, new Vector3(offset.x * scale.x, offset.y * scale.y, 0f)) + t.localPosition;
			for (Transform a = t.parentT; !(a is null); a = a.parentT)
			{
				Quaternion ar = a.localRotation;
				Vector3 s = a.localScale;
				p = Rotate(ar, Vector3.Scale(s, p)) + a.localPosition;
				rot = IsIdentity(ar) ? rot : ar * rot;
				scale = Vector3.Scale(s, scale);
			}
			if (IsIdentity(rot)) { cos = 1f; sin = 0f; }
			else
			{
				Vector3 right = rot * Vector3.right;
				float m = (float)Math.Sqrt(right.x * right.x + right.y * right.y);
				if (m > 1E-06f) { cos = right.x / m; sin = right.y / m; } else { cos = 1f; sin = 0f; }
			}
			center = new Vector2(p.x, p.y);
		}

		static bool IsIdentity(Quaternion q) { return q.x == 0f && q.y == 0f && q.z == 0f; }
		static Vector3 Rotate(Quaternion q, Vector3 v) { return IsIdentity(q) ? v : q * v; }

		public Bounds bounds
		{
			get
			{
				Shape2D s = WorldShape();
				float z = transform.position.z;
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(s.minX, s.minY, z), new Vector3(s.maxX, s.maxY, z));
				return b;
			}
		}

		public bool OverlapPoint(Vector2 point) { return Live && WorldShape().Contains(point); }
	}
}
