// Stand-in for UnityEngine's Canvas and CanvasGroup (headless): keep sorting and alpha; draw nothing.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
