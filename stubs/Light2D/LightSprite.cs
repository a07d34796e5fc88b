// Stand-in for Light2D's LightSprite (headless): a 2D light's sprite and color, kept and not drawn.
using UnityEngine;

namespace Light2D
{
	public class LightSprite : MonoBehaviour
	{
		public Sprite Sprite;
		public Color Color = Color.white;
	}
}
