// Stand-in for UnityEngine's Material and Shader (headless): a material keeps its shader, colour and the
// float properties set on it; Shader.Find gives one shader object per name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
	}
}
