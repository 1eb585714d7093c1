// Stand-in for UnityEngine.Object (Unity is not available here): name, instance id, Unity's "destroyed is null"
// comparisons, Instantiate (deep copy, see Cloner.cs), deferred Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int instanceId = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get => GetName();
			set => SetName(value);
		}

		internal virtual string GetName() => objectName;
		internal virtual void SetName(string value) => objectName = value;

		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => instanceId;
		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		// Instantiate: a deep copy; the copy of a component copies its whole GameObject.
		public static T Instantiate<T>(T original) where T : Object
		{
			Transform t = TransformOf(original);
			return t == null ? Cloner.Clone(original, null, false, default, default)
				: Cloner.Clone(original, null, true, t.position, t.rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object =>
			Instantiate(original, parent, false);

		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
		{
			Transform t = TransformOf(original);
			if (t != null && instantiateInWorldSpace) return Cloner.Clone(original, parent, true, t.position, t.rotation);
			return Cloner.Clone(original, parent, false, default, default);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			Cloner.Clone(original, null, true, position, rotation);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			Cloner.Clone(original, parent, true, position, rotation);

		static Transform TransformOf(Object o) => o is GameObject g ? g.transform : o is Component c ? c.transform : null;

		/// <summary>Destroyed at the end of the current frame (or of the next one, outside a frame), or after t seconds.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Lifecycle.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.SetScene(SceneManager.DontDestroyHandle);
		}

		/// <summary>Live objects on active GameObjects (components, or GameObjects themselves).</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Engine.GameObjects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.components)
					if (!c.destroyed && c is T tc) found.Add(tc);
			}
			return found.ToArray();
		}
	}
}
