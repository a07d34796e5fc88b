// Stand-in for Light2D's LightObstacleSprite (headless): an obstacle's colors, kept and not drawn.
using UnityEngine;

namespace Light2D
{
	public class LightObstacleSprite : MonoBehaviour
	{
		public Color Color = Color.white;
		public Color AdditiveColor;
	}
}
