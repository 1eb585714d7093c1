// The stand-in's own frame loop (not Unity API; Unity's player loop is not available here): the host and
// tests advance frames with Engine.Step/Run; it runs fixed steps, Start, Update, coroutines, LateUpdate and
// deferred destruction over the live objects, and lets the other stand-ins hook in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		/// <summary>Set by Application.Quit; cleared by Reset.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Errors logged since the last Reset (Debug.LogError/LogException and exceptions thrown by scripts).</summary>
		public static IReadOnlyList<string> Errors => errors;

		internal static event Action<float> FixedStepped;   // argument: Time.fixedDeltaTime
		internal static event Action<float> Updated;        // argument: Time.deltaTime (scaled)
		internal static event Action Resetting;

		internal static readonly List<string> errors = new List<string>();
		internal static readonly List<GameObject> GameObjects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
		internal static bool Stepping;

		public static void Step(float deltaTime)
		{
			Stepping = true;
			try
			{
				Time.BeginFrame(deltaTime);
				RunStarts();
				float fixedDt = Time.fixedDeltaTime;
				while (Time.fixedNow + fixedDt <= Time.now + 1e-7)
				{
					Time.fixedNow += fixedDt;
					Time.inFixed = true;
					foreach (Component c in Components.ToArray())
						if (c.live && c.started) Messages.Call(c, c.Msg.FixedUpdate);
					Raise(FixedStepped, fixedDt);
					Time.inFixed = false;
				}
				RunStarts();
				foreach (Component c in Components.ToArray())
					if (c.live && c.started) Messages.Call(c, c.Msg.Update);
				Coroutines.Run();
				Raise(Updated, Time.deltaTime);
				foreach (Component c in Components.ToArray())
					if (c.live && c.started) Messages.Call(c, c.Msg.LateUpdate);
				FlushDestroy(false);
				Components.RemoveAll(c => c.destroyed);
				GameObjects.RemoveAll(g => g.destroyed);
			}
			finally
			{
				Time.inFixed = false;
				Stepping = false;
			}
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			int steps = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < steps; i++) Step(deltaTime);
		}

		public static void Reset()
		{
			foreach (GameObject go in GameObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Lifecycle.DestroyNow(go);
			foreach (GameObject go in GameObjects.ToArray())
				if (!go.destroyed) Lifecycle.DestroyNow(go);
			GameObjects.Clear();
			Components.Clear();
			pendingDestroy.Clear();
			Coroutines.Clear();
			Time.ResetState();
			SceneManager.ResetState();
			QuitRequested = false;
			errors.Clear();
			Resetting?.Invoke();
		}

		static void RunStarts()
		{
			foreach (Component c in Components.ToArray())
			{
				if (!c.live || c.started) continue;
				c.started = true;
				// Calling a Start that returns IEnumerator here only yields its iterator, and
				// RunStarts drops it, so none of its body runs; Unity runs such a Start as a
				// coroutine.
				Messages.Call(c, c.Msg.Start);
			}
		}

		static void Raise(Action<float> handlers, float value)
		{
			if (handlers == null) return;
			foreach (Action<float> h in handlers.GetInvocationList())
			{
				try { h(value); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add((obj, Time.now + delay));
		}

		internal static void FlushDestroy(bool all)
		{
			if (pendingDestroy.Count == 0) return;
			var due = new List<Object>();
			for (int i = 0; i < pendingDestroy.Count; i++)
			{
				if (!all && pendingDestroy[i].at > Time.now + 1e-7) continue;
				due.Add(pendingDestroy[i].obj);
				pendingDestroy.RemoveAt(i--);
			}
			foreach (Object o in due) Lifecycle.DestroyNow(o);
		}
	}

	/// <summary>Unity's messages (Awake, Update...) found by reflection, public or not, cached per type.</summary>
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo> named = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static Messages Of(Type t)
		{
			if (cache.TryGetValue(t, out Messages m)) return m;
			m = new Messages
			{
				Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
				FixedUpdate = Find(t, "FixedUpdate"), Update = Find(t, "Update"), LateUpdate = Find(t, "LateUpdate"),
				OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
			};
			cache[t] = m;
			return m;
		}

		static bool IsCore(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component)
			|| t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);

		static MethodInfo Find(Type t, string name)
		{
			for (; t != null && !IsCore(t); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>A method for SendMessage: that name, with 0 or 1 parameter.</summary>
		public static MethodInfo Named(Type type, string name)
		{
			if (named.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				if (found != null) break;
			}
			named[(type, name)] = found;
			return found;
		}

		public static object Call(object target, MethodInfo m, object[] args = null)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
	}
}
