// Stand-in for UnityEngine's Time (headless): the clock of the Engine's player loop. Game time is
// scaled by timeScale; the "real" time is the sum of the host's unscaled frame times (deterministic).
// Inside a FixedUpdate step deltaTime is fixedDeltaTime and time is the fixed step's time, as in Unity.
namespace UnityEngine
{
	public static class Time
	{
		static double timeD, fixedTimeD, unscaledTimeD;
		static float frameDelta, unscaledDelta;
		static bool inFixedStep;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static int frameCount { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float time { get { return (float)timeDouble; } }
		public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }

		internal static double timeDouble { get { return inFixedStep ? fixedTimeD : timeD; } }
		internal static double fixedTimeDouble { get { return fixedTimeD; } }

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDelta = dt;
			frameDelta = dt * timeScale;
			timeD += frameDelta;
			unscaledTimeD += dt;
		}

		internal static void BeginFixedStep()
		{
			fixedTimeD += fixedDeltaTime;
			inFixedStep = true;
		}

		internal static void EndFixedStep() { inFixedStep = false; }

		internal static void Reset()
		{
			timeD = fixedTimeD = unscaledTimeD = 0;
			frameDelta = unscaledDelta = 0f;
			inFixedStep = false;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
