// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and ScriptableObject (Unity is not available
// here): the link to the GameObject, enabled with OnEnable/OnDisable, coroutines, ScriptableObject.CreateInstance.
using System;
using System.Collections;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live, started;
		Messages msg;

		internal Messages Msg => msg ??= Messages.Of(GetType());
		internal virtual bool EnabledFlag => true;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;

		internal override string GetName() => go != null ? go.name : base.GetName();
		internal override void SetName(string value)
		{
			if (go != null) go.name = value;
			else base.SetName(value);
		}

		public bool CompareTag(string tag) => go.CompareTag(tag);

		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		internal override bool EnabledFlag => isEnabled;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go == null || destroyed || !awoken || !go.activeInHierarchy) return;
				if (value) Lifecycle.Wake(this);
				else Lifecycle.Disable(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && go != null && !destroyed && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now, then once a frame after Update (see Coroutines.cs).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
					| BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
					return StartCoroutine((IEnumerator)m.Invoke(this, null));
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
		public void StopAllCoroutines() => Coroutines.StopAll(this);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			// For an abstract type Unity logs an error and returns null, but here Activator
			// throws; a type that is not a ScriptableObject makes the cast throw.
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Cloner.FillNulls(so, 0);
			so.Wake();
			return so;
		}

		internal void Wake()
		{
			Messages m = Messages.Of(GetType());
			Messages.Call(this, m.Awake);
			Messages.Call(this, m.OnEnable);
		}
	}
}
