// Stand-in for UnityEngine.UI's layout parts (headless): ContentSizeFitter, LayoutRebuilder, ScrollRect
// keep what is set; there is no layout to compute without drawing.
namespace UnityEngine.UI
{
	public class ContentSizeFitter : EventSystems.UIBehaviour
	{
		public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}

	public class ScrollRect : EventSystems.UIBehaviour
	{
	}
}
