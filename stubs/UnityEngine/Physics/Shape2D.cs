// Part of the Physics2D stand-in (headless): a collider's world shape (circle or oriented box) and the
// geometry the queries and the simulation use (containment, overlap with push-out normal, ray casts).
using System;

namespace UnityEngine
{
	internal struct Shape2D
	{
		public bool circle;
		public Vector2 c;
		public float r;
		public float hx, hy;
		public float cos, sin;
		public float minX, minY, maxX, maxY;

		public static Shape2D Circle(Vector2 c, float r)
		{
			Shape2D s = new Shape2D();
			s.circle = true; s.c = c; s.r = Math.Abs(r); s.cos = 1f;
			s.UpdateBounds();
			return s;
		}

		public static Shape2D Box(Vector2 c, float hx, float hy, float cos, float sin)
		{
			Shape2D s = new Shape2D();
			s.c = c; s.hx = Math.Abs(hx); s.hy = Math.Abs(hy); s.cos = cos; s.sin = sin;
			s.UpdateBounds();
			return s;
		}

		public void UpdateBounds()
		{
			float ex, ey;
			if (circle) { ex = r; ey = r; }
			else { ex = Math.Abs(cos) * hx + Math.Abs(sin) * hy; ey = Math.Abs(sin) * hx + Math.Abs(cos) * hy; }
			minX = c.x - ex; maxX = c.x + ex; minY = c.y - ey; maxY = c.y + ey;
		}

		public void Translate(Vector2 d) { c += d; minX += d.x; maxX += d.x; minY += d.y; maxY += d.y; }

		Vector2 ToLocal(Vector2 p) { Vector2 d = p - c; return new Vector2(d.x * cos + d.y * sin, -d.x * sin + d.y * cos); }
		Vector2 DirToWorld(Vector2 l) { return new Vector2(l.x * cos - l.y * sin, l.x * sin + l.y * cos); }

		public bool Contains(Vector2 p)
		{
			if (p.x < minX || p.x > maxX || p.y < minY || p.y > maxY) return false;
			if (circle) return (p - c).sqrMagnitude <= r * r;
			Vector2 l = ToLocal(p);
			return Math.Abs(l.x) <= hx && Math.Abs(l.y) <= hy;
		}

		public bool BoundsOverlap(Shape2D o, float margin)
		{
			return minX - margin <= o.maxX && maxX + margin >= o.minX && minY - margin <= o.maxY && maxY + margin >= o.minY;
		}

		// Signed depth (positive when a and b overlap); n is the unit direction that pushes a out of b.
		public static float Depth(Shape2D a, Shape2D b, out Vector2 n)
		{
			if (a.circle && b.circle)
			{
				Vector2 d = a.c - b.c;
				float dist = d.magnitude;
				n = dist > 1E-06f ? d / dist : Vector2.up;
				return a.r + b.r - dist;
			}
			if (!a.circle && b.circle)
			{
				float depth = BoxCircle(a, b, out n);
				n = -n;
				return depth;
			}
			if (a.circle) return BoxCircle(b, a, out n);
			return BoxBox(a, b, out n);
		}

		// Box against circle: n pushes the circle out of the box.
		static float BoxCircle(Shape2D box, Shape2D cir, out Vector2 n)
		{
			Vector2 p = box.ToLocal(cir.c);
			Vector2 q = new Vector2(Mathf.Clamp(p.x, -box.hx, box.hx), Mathf.Clamp(p.y, -box.hy, box.hy));
			Vector2 diff = p - q;
			float dist = diff.magnitude;
			if (dist > 1E-06f)
			{
				n = box.DirToWorld(diff / dist);
				return cir.r - dist;
			}
			float dx = box.hx - Math.Abs(p.x), dy = box.hy - Math.Abs(p.y);
			if (dx < dy)
			{
				n = box.DirToWorld(new Vector2(p.x < 0f ? -1f : 1f, 0f));
				return cir.r + dx;
			}
			n = box.DirToWorld(new Vector2(0f, p.y < 0f ? -1f : 1f));
			return cir.r + dy;
		}

		static float BoxBox(Shape2D a, Shape2D b, out Vector2 n)
		{
			Vector2 d = a.c - b.c;
			float best = float.MaxValue;
			n = Vector2.up;
			for (int i = 0; i < 4; i++)
			{
				Shape2D s = i < 2 ? a : b;
				Vector2 axis = (i & 1) == 0 ? new Vector2(s.cos, s.sin) : new Vector2(-s.sin, s.cos);
				float ra = a.Extent(axis), rb = b.Extent(axis), dist = Vector2.Dot(d, axis);
				float overlap = ra + rb - Math.Abs(dist);
				if (overlap < best)
				{
					best = overlap;
					n = dist < 0f ? -axis : axis;
				}
			}
			return best;
		}

		float Extent(Vector2 axis)
		{
			if (circle) return r;
			return hx * Math.Abs(axis.x * cos + axis.y * sin) + hy * Math.Abs(-axis.x * sin + axis.y * cos);
		}

		// Ray (unit dir) against the shape; a ray starting inside hits at distance 0.
		public bool Raycast(Vector2 o, Vector2 dir, float maxDist, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = -dir;
			if (circle)
			{
				Vector2 m = o - c;
				float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - r * r;
				if (cc <= 0f) return true;
				float disc = b * b - cc;
				if (disc < 0f || b > 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t > maxDist) return false;
				normal = (o + dir * t - c) / r;
				return true;
			}
			Vector2 lo = ToLocal(o);
			Vector2 ld = new Vector2(dir.x * cos + dir.y * sin, -dir.x * sin + dir.y * cos);
			if (Math.Abs(lo.x) <= hx && Math.Abs(lo.y) <= hy) return true;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector2 ln = Vector2.zero;
			for (int i = 0; i < 2; i++)
			{
				float oi = i == 0 ? lo.x : lo.y, di = i == 0 ? ld.x : ld.y, h = i == 0 ? hx : hy;
				if (Math.Abs(di) < 1E-09f)
				{
					if (Math.Abs(oi) > h) return false;
					continue;
				}
				float t1 = (-h - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin)
				{
					tmin = t1;
					ln = i == 0 ? new Vector2(di > 0f ? -1f : 1f, 0f) : new Vector2(0f, di > 0f ? -1f : 1f);
				}
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmax < 0f || tmin > maxDist || tmin < 0f) return false;
			t = tmin;
			normal = DirToWorld(ln);
			return true;
		}
	}
}
