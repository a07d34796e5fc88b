// Stand-in for UNET's attributes ([SyncVar], [Command], [ClientRpc], [TargetRpc], [NetworkSettings]). They mark
// code only: the generated Call.../Invoke... methods and Network... properties in src/ do the work.
using System;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ClientRpcAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class TargetRpcAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class NetworkSettingsAttribute : Attribute
	{
		public int channel;
		public float sendInterval = 0.1f;
	}
}
