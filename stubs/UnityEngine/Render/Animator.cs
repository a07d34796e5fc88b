// Stand-in for UnityEngine's Animator (headless): keeps the state last played and the parameters set,
// readable back; plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string currentState = "";
		public bool playing;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName) { currentState = stateName; playing = true; }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void Stop() { playing = false; }

		/// <summary>
		/// Any name is stored and read back here. Unity's Animator accepts only parameters defined
		/// in its controller and warns on others.
		/// </summary>
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}
}
