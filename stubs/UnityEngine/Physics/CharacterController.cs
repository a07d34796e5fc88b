// Stand-in for UnityEngine's CharacterController (headless): src/ only declares a field of this type.
namespace UnityEngine
{
	public class CharacterController : Component { }
}
