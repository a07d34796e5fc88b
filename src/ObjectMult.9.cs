using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour {
}
