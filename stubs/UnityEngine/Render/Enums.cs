// Stand-in for UnityEngine's small rendering enums (headless): Space, FilterMode, TextAnchor.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
