using UnityEngine;
using UnityEngine.Networking;
using Pathfinding.Serialization.JsonFx;

public partial class ObjectMult : NetworkBehaviour {
}
