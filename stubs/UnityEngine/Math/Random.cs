// Stand-in for UnityEngine's Random (headless): a seedable xorshift128 generator.
// Range(float, float) includes both ends; Range(int, int) excludes max.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Seeds from the tick count on first use; InitState makes value, Range and insideUnitCircle
	/// repeatable.
	/// </summary>
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random() { InitState(Environment.TickCount); }

		public static void InitState(int seed)
		{
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
			if ((s0 | s1 | s2 | s3) == 0u) s3 = 1u;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1 inclusive
		public static float value { get { return (Next() & 0x7FFFFFu) / 8388607f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (max > min) return min + (int)(Next() % (uint)((long)max - min));
			return min - (int)(Next() % (uint)((long)min - max));
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float ang = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(ang) * r, Mathf.Sin(ang) * r);
			}
		}
	}
}
