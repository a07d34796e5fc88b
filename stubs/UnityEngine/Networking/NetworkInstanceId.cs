// Stand-in for UnityEngine.Networking's NetworkInstanceId (UNET): the net id of a spawned object.
// 0 is empty (never assigned); Invalid is uint.MaxValue.
using System;

namespace UnityEngine.Networking
{
	[Serializable]
	public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
	{
		uint m_Value;

		public NetworkInstanceId(uint value) { m_Value = value; }

		public uint Value { get { return m_Value; } }
		public bool IsEmpty() { return m_Value == 0; }

		public static readonly NetworkInstanceId Invalid = new NetworkInstanceId(uint.MaxValue);
		internal static readonly NetworkInstanceId Zero = new NetworkInstanceId(0);

		public bool Equals(NetworkInstanceId other) { return m_Value == other.m_Value; }
		public override bool Equals(object obj) { return obj is NetworkInstanceId && Equals((NetworkInstanceId)obj); }
		public override int GetHashCode() { return (int)m_Value; }
		public override string ToString() { return m_Value.ToString(); }
		public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value == b.m_Value; }
		public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value != b.m_Value; }
	}
}

namespace UnityEngine.Networking.Types
{
	// The namespace is named by a `using` in src/ObjectMult.RpcCalls.cs; nothing in it is used.
	public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}
