// Stand-in for UnityEngine's Rigidbody2D (headless): a body that Physics2D.Simulate moves each fixed step
// by its velocity (forces, impulses, drag, MovePosition/MoveRotation); dynamic bodies are pushed out of
// solid colliders. No gravity (the game is top-down).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }
	public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

	public class Rigidbody2D : Component
	{
		internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public CollisionDetectionMode2D collisionDetectionMode;

		internal Vector2 force;
		internal bool hasMovePosition, hasMoveRotation;
		internal Vector2 movePosition;
		internal float moveRotation;

		public Rigidbody2D() { all.Add(this); }

		internal bool Live { get { return !destroyed && !(go is null) && !go.destroyed && go.activeInHierarchy; } }
		internal bool Dynamic { get { return !isKinematic; } }
		internal float InvMass { get { return isKinematic || mass <= 0f ? 0f : 1f / mass; } }

		public Vector2 position
		{
			get { return transform.position; }
			set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
		}

		public float rotation
		{
			// Reads back the transform's Euler angle, which lies in [0, 360). Unity's
			// Rigidbody2D.rotation keeps the body's own angle, which can run past that range.
			get { return transform.eulerAngles.z; }
			set { SetAngle(value); }
		}

		internal void SetAngle(float z)
		{
			Vector3 e = transform.eulerAngles;
			transform.rotation = Quaternion.Euler(e.x, e.y, z);
		}

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode2D.Impulse) velocity += f * InvMass;
			else force += f;
		}

		public void AddRelativeForce(Vector2 f) { AddRelativeForce(f, ForceMode2D.Force); }
		public void AddRelativeForce(Vector2 f, ForceMode2D mode)
		{
			Vector3 w = Quaternion.Euler(0f, 0f, rotation) * new Vector3(f.x, f.y, 0f);
			AddForce(new Vector2(w.x, w.y), mode);
		}

		public void MovePosition(Vector2 p) { movePosition = p; hasMovePosition = true; }
		public void MoveRotation(float angle) { moveRotation = angle; hasMoveRotation = true; }
	}
}
