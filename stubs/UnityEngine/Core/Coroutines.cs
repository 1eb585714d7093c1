// Stand-in for UnityEngine's coroutines and yield instructions (Unity is not available here): Coroutine,
// WaitForSeconds (scaled time); yield null (or any other value) waits
// one frame, a nested IEnumerator runs to its end, a Coroutine is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			this.owner = owner;
			this.root = root;
			stack.Push(root);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; break; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					c.done = true;
					break;
				}
				if (c.done) break;
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.waitFrame) return false;
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.now + 1e-6 >= c.resumeAt;
				case Coroutine other: return other.done;
				// Any other value resumes on the next frame; in Unity, WaitForEndOfFrame resumes
				// later in the same frame.
				default: return true;
			}
		}

		/// <summary>Resumes the coroutines whose wait is over, after Update.</summary>
		internal static void Run()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, owner)) routine.done = true;
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner) && c.root == routine) c.done = true;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		internal static void Clear()
		{
			foreach (Coroutine c in running) c.done = true;
			running.Clear();
		}
	}
}
