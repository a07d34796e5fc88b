// Stand-in for UnityEngine's AudioSource and AudioClip (headless): keep what is set; a played clip counts
// as playing until stopped; no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float maxDistance = 500f;
		public bool isPlaying;

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
