// Stand-in for UnityEngine.GameObject (Unity is not available here): components, active state with
// OnEnable/OnDisable propagation, layer, tag, GetComponent* (interfaces allowed), SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal int sceneHandle;
		internal bool active = true;
		string goName;
		string tagName = "Untagged";

		/// <summary>
		/// Unity rejects a layer outside 0 to 31 with an error, but this stub stores any int.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get => tagName;
			// Unity throws when the tag is not defined in the tag manager, but this stub stores
			// any string.
			set => tagName = value;
		}

		public Transform transform => tr;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		// Shell for the copy made by Instantiate: the Cloner fills components and registers it.
		internal GameObject(string name, bool withTransform)
		{
			goName = name;
			sceneHandle = SceneManager.active.handle;
			if (!withTransform) return;
			Engine.GameObjects.Add(this);
			Attach(new Transform());
		}

		internal override string GetName() => goName;
		internal override void SetName(string value) => goName = value;

		internal void Attach(Component c)
		{
			c.go = this;
			if (c is Transform t) tr = t;
			components.Add(c);
			Engine.Components.Add(c);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentTr)
					if (!t.go.active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			// On a destroyed object this stub just returns, whereas Unity throws
			// MissingReferenceException when a destroyed object is used.
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now)
			{
				if (now) Lifecycle.Activate(this);
				else Lifecycle.Deactivate(this);
			}
		}

		/// <summary>
		/// A tag that is not defined just compares false here, whereas Unity reports an error for
		/// it.
		/// </summary>
		public bool CompareTag(string tag) => tagName == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (need != null && !need.IsAbstract && !need.IsInterface && GetComponent(need) == null)
						AddComponent(need);
			if (componentType == typeof(Transform)) return tr;
			if (componentType == typeof(RectTransform))
			{
				if (tr is RectTransform rt) return rt;
				return ReplaceTransform(new RectTransform());
			}
			// For an abstract component type Unity logs an error and returns null; here Activator
			// throws instead.
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Cloner.FillNulls(c, 0);
			if (activeInHierarchy) Lifecycle.Wake(c);
			return c;
		}

		RectTransform ReplaceTransform(RectTransform rt)
		{
			Transform old = tr;
			rt.CopyFrom(old);
			rt.parentTr = old.parentTr;
			if (old.parentTr != null) old.parentTr.children[old.parentTr.children.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (Transform child in rt.children) child.parentTr = rt;
			old.children.Clear();
			old.destroyed = true;
			rt.go = this;
			rt.awoken = old.awoken;
			rt.live = old.live;
			components[components.IndexOf(old)] = rt;
			Engine.Components.Add(rt);
			tr = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default;
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in tr.children.ToArray())
			{
				found = child.go.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in tr.children.ToArray()) child.go.CollectInChildren(list, includeInactive);
		}

		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = tr; t != null; t = t.parentTr)
			{
				if (!includeInactive && !t.go.activeInHierarchy) continue;
				T found = t.go.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

		/// <summary>Calls the method of that name (public or not, 0 or 1 parameter) on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		bool Deliver(string methodName, object value)
		{
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Messages.Named(c.GetType(), methodName);
				if (m == null) continue;
				any = true;
				Messages.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			return any;
		}

		internal void SetScene(int handle)
		{
			sceneHandle = handle;
			foreach (Transform child in tr.children) child.go.SetScene(handle);
		}
	}

	/// <summary>Awake/OnEnable/OnDisable/OnDestroy as objects are activated, deactivated and destroyed.</summary>
	internal static class Lifecycle
	{
		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Call(c, c.Msg.Awake);
			}
			if (!c.destroyed && !c.live && c.EnabledFlag && c.go.activeInHierarchy)
			{
				c.live = true;
				Messages.Call(c, c.Msg.OnEnable);
			}
		}

		internal static void Disable(Component c)
		{
			if (!c.live) return;
			c.live = false;
			Messages.Call(c, c.Msg.OnDisable);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				Wake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf && go.activeInHierarchy) Activate(child.go);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Disable(c);
				if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf) Deactivate(child.go);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			switch (obj)
			{
				case GameObject go:
					if (go.activeInHierarchy) Deactivate(go);
					CallOnDestroy(go);
					Transform t = go.transform;
					if (t.parentTr != null) t.parentTr.children.Remove(t);
					MarkDestroyed(go);
					break;
				case Transform _:
					Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
					break;
				case Component c:
					Disable(c);
					if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
					if (c.awoken) Messages.Call(c, c.Msg.OnDestroy);
					c.destroyed = true;
					c.go?.components.Remove(c);
					break;
				case ScriptableObject so:
					Messages.Call(so, Messages.Of(so.GetType()).OnDisable);
					Messages.Call(so, Messages.Of(so.GetType()).OnDestroy);
					so.destroyed = true;
					break;
				default:
					obj.destroyed = true;
					break;
			}
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				// What another's OnDisable turned back on goes off before its OnDestroy, as in Unity.
				Disable(c);
				if (c.awoken && !c.destroyed) Messages.Call(c, c.Msg.OnDestroy);
			}
			foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.go);
		}
	}
}
