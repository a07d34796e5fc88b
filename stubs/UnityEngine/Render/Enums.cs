// Stand-in for UnityEngine's small rendering enums (headless): Space, FilterMode, TextAnchor, TextureWrapMode.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
