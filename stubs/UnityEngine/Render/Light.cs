// Stand-in for UnityEngine's Light (headless): keeps colour, range and intensity; lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10f;
	}
}
