// Stand-in for UnityEngine's LayerMask (headless): a 32-bit layer mask; layer names map to fixed numbers
// (Unity's built-in names, then each other name the next free number from 8 on first use).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = default(LayerMask); m.m_Mask = intVal; return m; }

		static readonly string[] names = new string[32];
		static int nextFree = 8;

		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (names)
			{
				for (int i = 0; i < 32; i++)
					if (names[i] == layerName) return i;
				if (nextFree >= 32) return -1;
				names[nextFree] = layerName;
				return nextFree++;
			}
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= 32) return "";
			return names[layer] ?? "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}
}
