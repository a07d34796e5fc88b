// Stand-in for UnityEngine's RenderSettings and QualitySettings (headless): values kept as set.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientSkyColor = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity = 1f;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
