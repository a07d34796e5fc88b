// Stand-in for UnityEngine's Canvas and CanvasGroup (headless): keep sorting and alpha; draw nothing.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}
