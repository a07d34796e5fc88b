// Stand-in for UnityEngine.UI's layout parts (headless): ContentSizeFitter, LayoutRebuilder, ScrollRect;
// there is no layout to compute without drawing.
namespace UnityEngine.UI
{
	public class ContentSizeFitter : EventSystems.UIBehaviour { }

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}

	public class ScrollRect : EventSystems.UIBehaviour { }
}
