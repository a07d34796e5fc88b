// Stand-in for the array readers and writers that UNET's code generator emits into Unity.GeneratedNetworkCode:
// a ushort element count, then each element (ints packed). A null array goes out as empty and reads back empty.
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
	public static class GeneratedNetworkCode
	{
		static int WriteCount(NetworkWriter writer, System.Array value)
		{
			int count = value == null ? 0 : value.Length;
			writer.Write((ushort)count);
			return count;
		}

		public static void _WriteArrayVector2_None(NetworkWriter writer, Vector2[] value)
		{
			int count = WriteCount(writer, value);
			for (int i = 0; i < count; i++) writer.Write(value[i]);
		}

		public static void _WriteArrayInt32_None(NetworkWriter writer, int[] value)
		{
			int count = WriteCount(writer, value);
			for (int i = 0; i < count; i++) writer.WritePackedUInt32((uint)value[i]);
		}

		public static void _WriteArrayString_None(NetworkWriter writer, string[] value)
		{
			int count = WriteCount(writer, value);
			for (int i = 0; i < count; i++) writer.Write(value[i]);
		}

		public static void _WriteArrayBoolean_None(NetworkWriter writer, bool[] value)
		{
			int count = WriteCount(writer, value);
			for (int i = 0; i < count; i++) writer.Write(value[i]);
		}

		public static Vector2[] _ReadArrayVector2_None(NetworkReader reader)
		{
			Vector2[] result = new Vector2[reader.ReadUInt16()];
			for (int i = 0; i < result.Length; i++) result[i] = reader.ReadVector2();
			return result;
		}

		public static int[] _ReadArrayInt32_None(NetworkReader reader)
		{
			int[] result = new int[reader.ReadUInt16()];
			for (int i = 0; i < result.Length; i++) result[i] = (int)reader.ReadPackedUInt32();
			return result;
		}

		public static string[] _ReadArrayString_None(NetworkReader reader)
		{
			string[] result = new string[reader.ReadUInt16()];
			for (int i = 0; i < result.Length; i++) result[i] = reader.ReadString();
			return result;
		}

		public static bool[] _ReadArrayBoolean_None(NetworkReader reader)
		{
			bool[] result = new bool[reader.ReadUInt16()];
			for (int i = 0; i < result.Length; i++) result[i] = reader.ReadBoolean();
			return result;
		}
	}
}
