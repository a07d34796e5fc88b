// Stand-in for UnityEngine's Camera (headless): an orthographic camera over a screen of Screen.width x
// Screen.height pixels; maps screen and world points. Camera.main is the first live camera tagged
// "MainCamera", else the first live camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public float orthographicSize = 5f;

		public Camera() { all.Add(this); }

		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				Camera first = null;
				foreach (Camera c in all)
				{
					if (!c.enabledState || c.gameObject == null || !c.gameObject.activeInHierarchy) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = c.x + (p.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect;
			float y = c.y + (p.y / pixelHeight - 0.5f) * 2f * orthographicSize;
			return new Vector3(x, y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = ((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth;
			float y = ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * pixelHeight;
			return new Vector3(x, y, p.z - c.z);
		}
	}
}
