// Stand-in for UnityEngine's Physics2D (headless): queries over the live colliders of the scene (point,
// circle, ray, line; layer masks; triggers are hit) and Simulate, which the engine loop calls each fixed
// step: moves the bodies, pushes dynamic bodies out of solid colliders (never across another; none on layer 1, where broken things go), and sends the trigger and
// collision messages (Enter/Stay/Exit) to the objects of both colliders and of their bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		const float ContactMargin = 0.01f;
		const float CellSize = 1.28f;

		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (collider1 is null || collider2 is null) return;
			if (ignore) ignored.Add(Key(collider1, collider2)); else ignored.Remove(Key(collider1, collider2));
		}
		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) { return ignored.Contains(Key(collider1, collider2)); }

		// ---- queries ----

		static bool Candidate(Collider2D c, int mask) { return c.Live && (mask & (1 << (c.go.layer & 31))) != 0; }

		static List<Collider2D> Overlapping(Vector2 point, float radius, bool isPoint, int mask)
		{
			List<Collider2D> found = new List<Collider2D>();
			Shape2D probe = Shape2D.Circle(point, radius);
			List<Collider2D> all = Collider2D.all;
			for (int i = 0; i < all.Count; i++)
			{
				Collider2D c = all[i];
				if (!Candidate(c, mask)) continue;
				Shape2D s = c.WorldShape();
				Vector2 n;
				if (isPoint ? s.Contains(point) : (s.BoundsOverlap(probe, 0f) && Shape2D.Depth(s, probe, out n) >= 0f)) found.Add(c);
			}
			return found;
		}

		static int Fill(List<Collider2D> found, Collider2D[] results)
		{
			int n = Math.Min(found.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = found[i];
			return n;
		}

		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) { List<Collider2D> f = Overlapping(point, 0f, true, layerMask); return f.Count > 0 ? f[0] : null; }
		public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, DefaultRaycastLayers); }
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask) { return Overlapping(point, 0f, true, layerMask).ToArray(); }
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results) { return OverlapPointNonAlloc(point, results, DefaultRaycastLayers); }
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask) { return Fill(Overlapping(point, 0f, true, layerMask), results); }

		public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers); }
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) { List<Collider2D> f = Overlapping(point, radius, false, layerMask); return f.Count > 0 ? f[0] : null; }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) { return Overlapping(point, radius, false, layerMask).ToArray(); }
		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results) { return OverlapCircleNonAlloc(point, radius, results, DefaultRaycastLayers); }
		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask) { return Fill(Overlapping(point, radius, false, layerMask), results); }

		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int mask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			float len = direction.magnitude;
			if (len < 1E-09f) return hits;
			Vector2 dir = direction / len;
			if (float.IsInfinity(distance) || distance > 1E+07f) distance = 1E+07f;
			if (distance < 0f) distance = 0f;
			float ex = origin.x + dir.x * distance, ey = origin.y + dir.y * distance;
			float minX = Math.Min(origin.x, ex), maxX = Math.Max(origin.x, ex), minY = Math.Min(origin.y, ey), maxY = Math.Max(origin.y, ey);
			List<Collider2D> all = Collider2D.all;
			for (int i = 0; i < all.Count; i++)
			{
				Collider2D c = all[i];
				if (!Candidate(c, mask)) continue;
				Shape2D s = c.WorldShape();
				if (s.maxX < minX || s.minX > maxX || s.maxY < minY || s.minY > maxY) continue;
				float t; Vector2 n;
				if (!s.Raycast(origin, dir, distance, out t, out n)) continue;
				RaycastHit2D h = new RaycastHit2D();
				h.collider = c;
				h.distance = t;
				h.point = origin + dir * t;
				h.normal = n;
				h.fraction = distance > 0f ? t / distance : 0f;
				hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> h = Cast(origin, direction, distance, layerMask);
			return h.Count > 0 ? h[0] : new RaycastHit2D();
		}
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Cast(origin, direction, distance, layerMask).ToArray(); }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results) { return RaycastNonAlloc(origin, direction, results, float.PositiveInfinity, DefaultRaycastLayers); }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance) { return RaycastNonAlloc(origin, direction, results, distance, DefaultRaycastLayers); }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			List<RaycastHit2D> h = Cast(origin, direction, distance, layerMask);
			int n = Math.Min(h.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = h[i];
			return n;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			List<RaycastHit2D> h = Cast(start, end - start, (end - start).magnitude, layerMask);
			return h.Count > 0 ? h[0] : new RaycastHit2D();
		}
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return LinecastAll(start, end, DefaultRaycastLayers); }
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) { return Cast(start, end - start, (end - start).magnitude, layerMask).ToArray(); }

		// ---- simulation ----

		sealed class Entry
		{
			public Collider2D col;
			public Rigidbody2D body;
			public Shape2D shape;
			public int stamp;
		}

		struct Contact
		{
			public Collider2D a, b;
			public bool trigger;
		}

		static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();
		static readonly Dictionary<long, List<Entry>> grid = new Dictionary<long, List<Entry>>();
		static readonly List<Entry> bigEntries = new List<Entry>();
		static int stampCounter;

		static long Cell(int x, int y) { return ((long)x << 32) ^ (uint)y; }

		static void BuildGrid(List<Entry> entries, bool solidStaticOnly)
		{
			foreach (List<Entry> l in grid.Values) l.Clear();
			bigEntries.Clear();
			foreach (Entry e in entries)
			{
				if (solidStaticOnly && (e.col.isTrigger || e.col.go.layer == 1 || (!(e.body is null) && e.body.Dynamic))) continue;
				int x0 = (int)Math.Floor(e.shape.minX / CellSize), x1 = (int)Math.Floor(e.shape.maxX / CellSize);
				int y0 = (int)Math.Floor(e.shape.minY / CellSize), y1 = (int)Math.Floor(e.shape.maxY / CellSize);
				if ((long)(x1 - x0 + 1) * (y1 - y0 + 1) > 64) { bigEntries.Add(e); continue; }
				for (int x = x0; x <= x1; x++)
					for (int y = y0; y <= y1; y++)
					{
						List<Entry> l;
						if (!grid.TryGetValue(Cell(x, y), out l)) { l = new List<Entry>(); grid[Cell(x, y)] = l; }
						l.Add(e);
					}
			}
		}

		static void Near(Shape2D s, float margin, List<Entry> result)
		{
			result.Clear();
			int stamp = ++stampCounter;
			int x0 = (int)Math.Floor((s.minX - margin) / CellSize), x1 = (int)Math.Floor((s.maxX + margin) / CellSize);
			int y0 = (int)Math.Floor((s.minY - margin) / CellSize), y1 = (int)Math.Floor((s.maxY + margin) / CellSize);
			for (int x = x0; x <= x1; x++)
				for (int y = y0; y <= y1; y++)
				{
					List<Entry> l;
					if (!grid.TryGetValue(Cell(x, y), out l)) continue;
					foreach (Entry e in l)
						if (e.stamp != stamp) { e.stamp = stamp; result.Add(e); }
				}
			foreach (Entry e in bigEntries)
				if (e.stamp != stamp) { e.stamp = stamp; result.Add(e); }
		}

		/// <summary>
		/// Only bounciness is read from the two materials, combined as the larger value. Friction
		/// never slows a body here, unlike Unity, whose solver applies the materials' friction at
		/// every contact.
		/// </summary>
		static float Bounce(Collider2D a, Collider2D b)
		{
			float x = a.sharedMaterial == null ? 0f : a.sharedMaterial.bounciness;
			float y = b.sharedMaterial == null ? 0f : b.sharedMaterial.bounciness;
			return Math.Max(x, y);
		}

		static void MoveBody(List<Entry> parts, Vector2 d)
		{
			foreach (Entry e in parts) e.shape.Translate(d);
		}

		static readonly List<Entry> across = new List<Entry>();
		static readonly HashSet<Rigidbody2D> pinned = new HashSet<Rigidbody2D>();

		// True when pushing a body's part by d out of the collider "from" would carry the part's centre
		// through another solid collider (or out of one it is in), as out through a wall.
		static bool Crosses(Rigidbody2D body, Entry e, Entry from, Vector2 d)
		{
			float len = d.magnitude;
			if (len < 1E-09f) return false;
			Near(e.shape, len, across);
			foreach (Entry o in across)
			{
				if (o == from || o.body == body || ignored.Contains(Key(e.col, o.col))) continue;
				float t; Vector2 n;
				if (o.shape.Raycast(e.shape.c, d / len, len, out t, out n)) return true;
			}
			return false;
		}

		// Pushes one dynamic body's solid parts out of the static and kinematic solid colliders; a push
		// that would carry a part's centre across another solid collider pins the body where it is, for
		// this push and the next, so a block that runs it against a solid keeps touching it.
		static Vector2 ResolveStatic(Rigidbody2D body, List<Entry> parts, List<Entry> near)
		{
			Vector2 moved = Vector2.zero;
			if (pinned.Remove(body)) return moved;
			for (int pass = 0; pass < 2; pass++)
				foreach (Entry e in parts)
				{
					if (e.col.isTrigger) continue;
					Near(e.shape, 0f, near);
					foreach (Entry o in near)
					{
						if (o.body == body || ignored.Contains(Key(e.col, o.col))) continue;
						if (!o.shape.BoundsOverlap(e.shape, 0f)) continue;
						Vector2 n;
						float depth = Shape2D.Depth(e.shape, o.shape, out n);
						if (depth <= 0f) continue;
						Vector2 d = n * depth;
						if (Crosses(body, e, o, d)) { pinned.Add(body); return moved; }
						MoveBody(parts, d);
						moved += d;
						float vn = Vector2.Dot(body.velocity, n);
						// Contacts here change only linear velocity, never angularVelocity, so no
						// contact sets a body spinning. In Unity, an off-centre contact does.
						if (vn < 0f) body.velocity -= (1f + Bounce(e.col, o.col)) * vn * n;
					}
				}
			return moved;
		}

		/// <summary>
		/// Returns nothing, whereas Unity's Physics2D.Simulate returns a bool telling whether the
		/// step ran; here a step of zero or less simply returns at once.
		/// </summary>
		public static void Simulate(float step)
		{
			if (step <= 0f) return;
			Collider2D.all.RemoveAll(c => c.destroyed);
			Rigidbody2D.all.RemoveAll(b => b.destroyed);

			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (Rigidbody2D b in Rigidbody2D.all)
			{
				if (!b.Live) continue;
				bodies.Add(b);
				if (b.hasMoveRotation) { b.hasMoveRotation = false; b.SetAngle(b.moveRotation); }
				else
				{
					if (b.Dynamic) b.angularVelocity *= 1f / (1f + step * b.angularDrag);
					if (b.angularVelocity != 0f) b.SetAngle(b.rotation + b.angularVelocity * step);
				}
			}

			List<Entry> entries = new List<Entry>();
			Dictionary<Rigidbody2D, List<Entry>> parts = new Dictionary<Rigidbody2D, List<Entry>>();
			foreach (Collider2D c in Collider2D.all)
			{
				if (!c.Live) continue;
				Entry e = new Entry { col = c, body = c.attachedRigidbody, shape = c.WorldShape() };
				if (!(e.body is null) && !e.body.Live) e.body = null;
				entries.Add(e);
				if (e.body is null) continue;
				List<Entry> l;
				if (!parts.TryGetValue(e.body, out l)) { l = new List<Entry>(); parts[e.body] = l; }
				l.Add(e);
			}
			List<Entry> none = new List<Entry>();

			// Integrate and move: kinematic bodies first, so the dynamic ones are stopped where they now are.
			Dictionary<Rigidbody2D, Vector2> start = new Dictionary<Rigidbody2D, Vector2>();
			foreach (Rigidbody2D b in bodies)
			{
				start[b] = b.position;
				if (b.Dynamic)
				{
					b.velocity += b.force * (b.InvMass * step);
					b.velocity *= 1f / (1f + step * b.drag);
				}
				b.force = Vector2.zero;
			}
			List<Entry> near = new List<Entry>();
			for (int phase = 0; phase < 2; phase++)
			{
				if (phase == 1) BuildGrid(entries, true);
				foreach (Rigidbody2D b in bodies)
				{
					if (b.Dynamic != (phase == 1)) continue;
					List<Entry> p;
					if (!parts.TryGetValue(b, out p)) p = none;
					Vector2 pos = start[b];
					Vector2 target = b.hasMovePosition ? b.movePosition : pos + b.velocity * step;
					b.hasMovePosition = false;
					Vector2 delta = target - pos;
					if (phase == 0 || p.Count == 0)
					{
						MoveBody(p, delta);
						b.position = target;
						continue;
					}
					float ext = float.MaxValue;
					foreach (Entry e in p)
						if (!e.col.isTrigger) ext = Math.Min(ext, Math.Min(e.shape.maxX - e.shape.minX, e.shape.maxY - e.shape.minY));
					// collisionDetectionMode plays no part. Instead the move is split into at most
					// 16 equal substeps of no more than half the body's smallest solid extent: a
					// move of 1.0 with a smallest extent of 0.2 gives ceil(1.0 / 0.1) = 10
					// substeps. Unity's Continuous mode sweeps the shape instead.
					int n = ext == float.MaxValue || ext <= 0f ? 1 : Mathf.Clamp((int)Math.Ceiling(delta.magnitude / (ext * 0.5f)), 1, 16);
					Vector2 moved = Vector2.zero;
					for (int i = 0; i < n; i++)
					{
						MoveBody(p, delta / n);
						moved += delta / n;
						moved += ResolveStatic(b, p, near);
					}
					b.position = pos + moved;
				}
			}

			// Dynamic bodies push each other apart (by their masses), then walls win again.
			List<Entry> dyn = entries.FindAll(e => !(e.body is null) && e.body.Dynamic && !e.col.isTrigger);
			Dictionary<Rigidbody2D, Vector2> shift = new Dictionary<Rigidbody2D, Vector2>();
			for (int i = 0; i < dyn.Count; i++)
				for (int j = i + 1; j < dyn.Count; j++)
				{
					Entry a = dyn[i], o = dyn[j];
					if (a.body == o.body || !a.shape.BoundsOverlap(o.shape, 0f) || ignored.Contains(Key(a.col, o.col))) continue;
					Vector2 n;
					float depth = Shape2D.Depth(a.shape, o.shape, out n);
					if (depth <= 0f) continue;
					float ia = a.body.InvMass, ib = o.body.InvMass;
					if (ia + ib <= 0f) { ia = 1f; ib = 1f; }
					float wa = ia / (ia + ib), wb = ib / (ia + ib);
					MoveBody(parts[a.body], n * (depth * wa));
					MoveBody(parts[o.body], -n * (depth * wb));
					Vector2 sa, sb;
					shift.TryGetValue(a.body, out sa); shift[a.body] = sa + n * (depth * wa);
					shift.TryGetValue(o.body, out sb); shift[o.body] = sb - n * (depth * wb);
					float vn = Vector2.Dot(a.body.velocity - o.body.velocity, n);
					if (vn < 0f)
					{
						float jm = -(1f + Bounce(a.col, o.col)) * vn / (ia + ib);
						a.body.velocity += n * (jm * ia);
						o.body.velocity -= n * (jm * ib);
					}
				}
			foreach (KeyValuePair<Rigidbody2D, Vector2> s in shift)
			{
				Vector2 extra = ResolveStatic(s.Key, parts[s.Key], near);
				s.Key.position = s.Key.position + s.Value + extra;
			}

			FindContacts(entries, near);
		}

		static void FindContacts(List<Entry> entries, List<Entry> near)
		{
			BuildGrid(entries, false);
			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry a = entries[i];
				if (a.body is null) continue;
				Near(a.shape, ContactMargin, near);
				foreach (Entry o in near)
				{
					if (o == a || o.body == a.body) continue;
					if (!(o.body is null) && o.col.GetInstanceID() < a.col.GetInstanceID()) continue;
					if (!a.shape.BoundsOverlap(o.shape, ContactMargin)) continue;
					(int, int) key = Key(a.col, o.col);
					// Only pairs set through IgnoreCollision are skipped here. No layer collision
					// matrix is consulted, unlike Unity's Physics2D settings.
					if (ignored.Contains(key)) continue;
					bool trigger = a.col.isTrigger || o.col.isTrigger;
					if (!trigger && !a.body.Dynamic && (o.body is null || !o.body.Dynamic)) continue;
					Vector2 n;
					float depth = Shape2D.Depth(a.shape, o.shape, out n);
					if (trigger ? depth < 0f : depth <= -ContactMargin) continue;
					now[key] = new Contact { a = a.col, b = o.col, trigger = trigger };
				}
			}

			List<KeyValuePair<string, Contact>> events = new List<KeyValuePair<string, Contact>>();
			foreach (KeyValuePair<(int, int), Contact> kv in now)
			{
				Contact old;
				bool had = contacts.TryGetValue(kv.Key, out old) && old.trigger == kv.Value.trigger;
				events.Add(new KeyValuePair<string, Contact>(had ? "Stay2D" : "Enter2D", kv.Value));
			}
			foreach (KeyValuePair<(int, int), Contact> kv in contacts)
			{
				Contact cur;
				if (!now.TryGetValue(kv.Key, out cur) || cur.trigger != kv.Value.trigger)
					events.Add(new KeyValuePair<string, Contact>("Exit2D", kv.Value));
			}
			contacts = now;
			foreach (KeyValuePair<string, Contact> ev in events)
			{
				Contact c = ev.Value;
				if (c.trigger)
				{
					Send(c.a, "OnTrigger" + ev.Key, c.b);
					Send(c.b, "OnTrigger" + ev.Key, c.a);
				}
				else
				{
					Send(c.a, "OnCollision" + ev.Key, MakeCollision(c.a, c.b));
					Send(c.b, "OnCollision" + ev.Key, MakeCollision(c.b, c.a));
				}
			}
		}

		static Collision2D MakeCollision(Collider2D self, Collider2D other)
		{
			Collision2D col = new Collision2D();
			col.collider = other;
			col.otherCollider = self;
			return col;
		}

		// To the collider's object, and to its body's object when that is another one.
		static void Send(Collider2D target, string message, object arg)
		{
			if (target.destroyed || target.go is null || target.go.destroyed) return;
			GameObject go = target.go;
			// On the side (the host's or a client's) of the object told.
			Networking.NetworkConnection side = Networking.NetworkConnection.EnterFor(target);
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Networking.NetworkConnection.Leave(side);
			Rigidbody2D rb = target.attachedRigidbody;
			if (!(rb is null) && !rb.destroyed && !(rb.gameObject is null) && rb.gameObject != go)
			{
				side = Networking.NetworkConnection.EnterFor(rb);
				rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
				Networking.NetworkConnection.Leave(side);
			}
		}
	}
}
