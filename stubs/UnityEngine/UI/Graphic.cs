// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text and Image (headless): keep what is set
// (text, sprite, colour, alignment); draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		// A graphic lives on a RectTransform (added in place of the plain Transform if missing).
		public RectTransform rectTransform
		{
			get
			{
				RectTransform rt = transform as RectTransform;
				return rt ?? gameObject.AddComponent<RectTransform>();
			}
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}
}
