// Stand-in for Vectrosity's VectorLine (headless): keeps its name, points, texture, width, canvas, material
// and color; Draw draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public string name;
		public List<Vector2> points2;
		public Texture texture;
		public float lineWidth;
		public Canvas canvas;
		public Material material;
		public Color color = Color.white;

		public VectorLine(string name, List<Vector2> points, Texture texture, float width)
		{
			this.name = name;
			points2 = points;
			this.texture = texture;
			lineWidth = width;
		}

		public void SetCanvas(Canvas canvas) { this.canvas = canvas; }

		/// <summary>Rendering: nothing to draw headless; the points stay in points2.</summary>
		public void Draw() { }
	}
}
