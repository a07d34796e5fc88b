// Stand-in for UnityEngine's ParticleSystem (headless): keeps whether it plays, its emission and shape
// settings; emits nothing. IsAlive is true while playing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool isPlaying = true;
		internal bool emissionEnabled = true;
		internal float shapeLength = 5f, shapeRadius = 1f;

		public void Play() { isPlaying = true; }
		/// <summary>
		/// IsAlive turns false at once, since nothing was emitted. In Unity, IsAlive stays true
		/// after Stop until the emitted particles die out.
		/// </summary>
		public void Stop() { isPlaying = false; }
		public bool IsAlive() { return isPlaying; }

		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
		}

		public struct ShapeModule
		{
			readonly ParticleSystem ps;
			internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
			public float length { get { return ps.shapeLength; } set { ps.shapeLength = value; } }
			public float radius { get { return ps.shapeRadius; } set { ps.shapeRadius = value; } }
		}
	}
}
