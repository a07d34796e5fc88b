// Stand-in for UnityEngine.Networking's NetworkWriter (UNET): writes values into a growing byte buffer,
// little-endian, with UNET's packed encoding for unsigned ints and length-prefixed UTF-8 strings.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkWriter
	{
		byte[] buffer = new byte[64];
		int position;

		public short Position { get { return (short)position; } }

		public byte[] ToArray()
		{
			byte[] result = new byte[position];
			Array.Copy(buffer, result, position);
			return result;
		}

		void Put(byte value)
		{
			if (position == buffer.Length) Array.Resize(ref buffer, buffer.Length * 2);
			buffer[position++] = value;
		}

		void PutBytes(ulong value, int count)
		{
			for (int i = 0; i < count; i++) Put((byte)(value >> (8 * i)));
		}

		public void Write(byte value) { Put(value); }
		public void Write(bool value) { Put(value ? (byte)1 : (byte)0); }
		public void Write(short value) { PutBytes((ushort)value, 2); }
		public void Write(ushort value) { PutBytes(value, 2); }
		public void Write(int value) { PutBytes((uint)value, 4); }
		public void Write(uint value) { PutBytes(value, 4); }
		public void Write(float value) { PutBytes((uint)BitConverter.SingleToInt32Bits(value), 4); }

		/// <summary>UTF-8 bytes after a ushort byte count; null is written as the empty string.</summary>
		public void Write(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			if (bytes.Length > ushort.MaxValue) throw new IndexOutOfRangeException("NetworkWriter: string too long (" + bytes.Length + " bytes)");
			Write((ushort)bytes.Length);
			foreach (byte b in bytes) Put(b);
		}

		public void Write(Vector2 value) { Write(value.x); Write(value.y); }
		public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
		public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
		public void Write(Color value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }
		public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }

		/// <summary>A GameObject travels as the net id of its NetworkIdentity (0 for none).</summary>
		public void Write(GameObject value)
		{
			NetworkIdentity identity = value == null ? null : value.GetComponent<NetworkIdentity>();
			WritePackedUInt32(identity == null ? 0u : identity.netId.Value);
		}

		/// <summary>0-240 in one byte; up to 2287 in two; up to 67823 in three; else a marker and 3 or 4 raw bytes.</summary>
		public void WritePackedUInt32(uint value)
		{
			WritePackedUInt64(value);
		}

		public void WritePackedUInt64(ulong value)
		{
			if (value <= 240)
			{
				Put((byte)value);
			}
			else if (value <= 2287)
			{
				Put((byte)((value - 240) / 256 + 241));
				Put((byte)((value - 240) % 256));
			}
			else if (value <= 67823)
			{
				Put(249);
				Put((byte)((value - 2288) / 256));
				Put((byte)((value - 2288) % 256));
			}
			else
			{
				int count = 3;
				while (count < 8 && (value >> (8 * count)) != 0) count++;
				Put((byte)(250 + count - 3));
				PutBytes(value, count);
			}
		}
	}
}
