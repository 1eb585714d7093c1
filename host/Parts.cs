using System.Reflection;
using UnityEngine;

// Small helpers the builders share: objects placed under a parent, empty clip sets for the
// sound fields (the game asks for a sound, nothing plays), and the input icons' look table.
public static class Parts
{
	public const int Toaster = 9, Goal = 10, Toast = 11, Ball = 12, Ejector = 14;

	public static GameObject Go(string name, Transform parent = null, float x = 0f, float y = 0f, int layer = 0)
	{
		var go = new GameObject(name) { layer = layer };
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, int layer = 0) where T : Component
	{
		return Go(name, parent, x, y, layer).AddComponent<T>();
	}

	public static BoxCollider2D Box(GameObject go, float width, float height, float offsetY = 0f, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0f, offsetY);
		box.isTrigger = trigger;
		return box;
	}

	public static Rigidbody2D Body(GameObject go, float gravityScale, bool kinematic = false)
	{
		var body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		body.isKinematic = kinematic;
		return body;
	}

	/// <summary>Gives every unset AudioClipSet field of o an empty set.</summary>
	public static T Silent<T>(T o)
	{
		foreach (var f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			if (f.FieldType == typeof(AudioClipSet) && f.GetValue(o) == null)
				f.SetValue(o, ScriptableObject.CreateInstance<AudioClipSet>());
		return o;
	}

	// One look table for every input icon under root, with the gamepad template.
	public static void Icons(GameObject root)
	{
		RewiredIconLookTable table = ScriptableObject.CreateInstance<RewiredIconLookTable>();
		table.keyboardIconMap = ScriptableObject.CreateInstance<KeyboardIconMap>();
		ControllerIconMap pad = ScriptableObject.CreateInstance<ControllerIconMap>();
		pad.GUID = "83b427e4-086f-47f3-bb06-be266abd1ca5";
		table.controllerIconMaps.Add(pad);
		foreach (InputIconView view in root.GetComponentsInChildren<InputIconView>(true)) view.lookTable = table;
	}

	/// <summary>Sets a serialized field the inspector shows but code cannot reach.</summary>
	public static void Set(object o, string field, object value)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(o, value); return; }
		}
	}
}
