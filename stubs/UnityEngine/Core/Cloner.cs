// Stand-in for Unity's serialization as Instantiate and object creation use it (Unity is not available here).
// A copy is made fresh (its constructor runs), then the serialized fields are copied: public or [SerializeField]
// fields of the game's types, every field of the stand-in types except [NonSerialized] ones; references to objects
// inside the copied hierarchy point at their copies; [Serializable] classes, arrays and List<> are deep-copied.
// Delegates, dictionaries, interfaces and readonly fields are not serialized: the copy keeps its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;

namespace UnityEngine
{
	internal static class Cloner
	{
		/// <summary>
		/// Unity's serializer goes at most 10 levels deep into nested serializable classes; this
		/// stub stops filling and copying them at depth 8.
		/// </summary>
		const int MaxDepth = 8;
		static readonly Assembly stubs = typeof(Cloner).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> deepStructs = new Dictionary<Type, bool>();

		internal static T Clone<T>(T original, Transform parent, bool setWorld, Vector3 position, Quaternion rotation) where T : Object
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)CreateBlank(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so) so.Wake();
				return (T)copy;
			}
			GameObject root = Shell(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			root.name = source.name + "(Clone)";
			if (parent != null)
			{
				root.tr.parentTr = parent;
				parent.children.Add(root.tr);
				root.SetScene(parent.gameObject.sceneHandle);
			}
			if (setWorld)
			{
				root.tr.position = position;
				root.tr.rotation = rotation;
			}
			if (root.activeInHierarchy) Lifecycle.Activate(root);
			return (T)map[original];
		}

		static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
			g.active = source.activeSelf;
			Engine.GameObjects.Add(g);
			map[source] = g;
			foreach (Component sc in source.components)
			{
				if (sc.destroyed) continue;
				var c = (Component)CreateBlank(sc.GetType());
				if (c is Transform t) t.CopyFrom((Transform)sc);
				if (c is Behaviour b) b.isEnabled = ((Behaviour)sc).isEnabled;
				g.Attach(c);
				map[sc] = c;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = Shell(child.gameObject, map);
				cg.tr.parentTr = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}

		/// <summary>Gives null serialized fields of the game's types the value Unity's serializer gives them:
		/// "" for strings, empty arrays and lists, new instances of [Serializable] classes (also inside those already set).</summary>
		internal static void FillNulls(object o, int depth)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				Type ft = f.FieldType;
				if (f.DeclaringType.Assembly == stubs || ft.IsValueType || typeof(Object).IsAssignableFrom(ft)) continue;
				object v = f.GetValue(o);
				if (v != null)
				{
					if (depth < MaxDepth && ft != typeof(string) && !ft.IsArray && !IsList(ft) && ft.Assembly != stubs)
						FillNulls(v, depth + 1);
					continue;
				}
				if (ft == typeof(string)) v = "";
				else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (IsList(ft)) v = Activator.CreateInstance(ft);
				else if (depth < MaxDepth)
				{
					v = CreateBlank(ft);
					FillNulls(v, depth + 1);
				}
				else continue;
				f.SetValue(o, v);
			}
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (IsList(t))
			{
				var src = (IList)v;
				var n = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object item in src) n.Add(CopyValue(item, map, depth));
				return n;
			}
			if (t.IsValueType)
			{
				if (DeepStruct(t)) CopyFields(v, v, map, depth);   // v is a boxed copy already
				return v;
			}
			if (depth >= MaxDepth || !Serializable(t)) return v;
			object copy = CreateBlank(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
			var list = new List<FieldInfo>();
			for (Type k = type; k != null && k != typeof(object) && k != typeof(ValueType) && !IsCore(k); k = k.BaseType)
			{
				bool stub = k.Assembly == stubs;
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (Serializable(f.FieldType)) list.Add(f);
				}
			}
			return fieldCache[type] = list.ToArray();
		}

		static bool IsCore(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
			|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(GameObject)
			|| t == typeof(Transform) || t == typeof(RectTransform);

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static bool Serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
			if (t.Assembly == stubs) return true;
			string ns = t.Namespace ?? "";
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !ns.StartsWith("System") && !ns.StartsWith("Newtonsoft");
		}

		static bool DeepStruct(Type t)
		{
			if (deepStructs.TryGetValue(t, out bool deep)) return deep;
			deepStructs[t] = false;
			foreach (FieldInfo f in Fields(t))
			{
				Type ft = f.FieldType;
				if (!ft.IsPrimitive && !ft.IsEnum && (!ft.IsValueType || DeepStruct(ft))) deep = true;
			}
			return deepStructs[t] = deep;
		}

		static object CreateBlank(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}
	}
}
