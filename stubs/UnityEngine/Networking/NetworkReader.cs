// Stand-in for UnityEngine.Networking's NetworkReader (UNET): reads back, in order, what a NetworkWriter wrote.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkReader
	{
		readonly byte[] buffer;
		int position;

		public NetworkReader(byte[] buffer) { this.buffer = buffer; }
		public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }

		public uint Position { get { return (uint)position; } }

		byte Take()
		{
			if (position >= buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end (" + buffer.Length + " bytes)");
			return buffer[position++];
		}

		ulong TakeBytes(int count)
		{
			ulong value = 0;
			for (int i = 0; i < count; i++) value |= (ulong)Take() << (8 * i);
			return value;
		}

		public byte ReadByte() { return Take(); }
		public bool ReadBoolean() { return Take() != 0; }
		public short ReadInt16() { return (short)TakeBytes(2); }
		public ushort ReadUInt16() { return (ushort)TakeBytes(2); }
		public int ReadInt32() { return (int)TakeBytes(4); }
		public uint ReadUInt32() { return (uint)TakeBytes(4); }
		public float ReadSingle() { return BitConverter.Int32BitsToSingle((int)TakeBytes(4)); }

		public string ReadString()
		{
			int count = ReadUInt16();
			// UNET throws when a string's byte count reaches 32768; this stub sets no such limit.
			if (position + count > buffer.Length) throw new IndexOutOfRangeException("NetworkReader: string runs past the end");
			string value = Encoding.UTF8.GetString(buffer, position, count);
			position += count;
			return value;
		}

		public Vector2 ReadVector2() { return new Vector2(ReadSingle(), ReadSingle()); }
		public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }
		public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
		public Color ReadColor() { return new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
		public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }

		/// <summary>The object whose NetworkIdentity has the net id read, or null.</summary>
		public GameObject ReadGameObject()
		{
			uint id = ReadPackedUInt32();
			// Always asks NetworkServer. UNET uses ClientScene.FindLocalObject when no server is
			// active, so a pure client gets null here where Unity finds the object.
			return id == 0 ? null : NetworkServer.FindLocalObject(new NetworkInstanceId(id));
		}

		public uint ReadPackedUInt32()
		{
			ulong value = ReadPackedUInt64();
			if (value > uint.MaxValue) throw new IndexOutOfRangeException("NetworkReader: packed value " + value + " is larger than a uint");
			return (uint)value;
		}

		public ulong ReadPackedUInt64()
		{
			byte first = Take();
			if (first <= 240) return first;
			if (first <= 248) return 240 + 256 * (ulong)(first - 241) + Take();
			if (first == 249) return 2288 + 256 * (ulong)Take() + Take();
			return TakeBytes(first - 250 + 3);
		}
	}
}
