// Stand-in for UnityEngine's coroutine types (headless): Coroutine handles and the yield instructions
// (WaitForSeconds in scaled time, WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction).
// The Engine resumes them; a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double resumeAt;
		// The side (the host's or a client's) that started it, on which it resumes.
		internal readonly Networking.NetworkConnection side = Networking.NetworkConnection.current;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		// Runs the coroutine up to its next yield.
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					Stop();
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Finish(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				Coroutine other = y as Coroutine;
				if (other != null && other.done) continue;
				wait = y;
				waitFrame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) resumeAt = Time.timeDouble + w.seconds;
				return;
			}
		}

		internal bool ReadyInUpdate()
		{
			if (done || Time.frameCount <= waitFrame) return false;
			if (wait is WaitForEndOfFrame || wait is WaitForFixedUpdate) return false;
			if (wait is WaitForSeconds) return Time.timeDouble >= resumeAt - 1e-7;
			Coroutine other = wait as Coroutine;
			if (other != null) return other.done;
			return true;
		}

		internal void Stop() { done = true; }

		// A coroutine that waits on this one goes on at once, as in Unity.
		void Finish()
		{
			Stop();
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (!c.done && ReferenceEquals(c.wait, this) && !c.owner.destroyed) Engine.Advance(c);
		}
	}
}
