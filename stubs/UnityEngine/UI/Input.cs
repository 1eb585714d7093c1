// Stand-in for UnityEngine's legacy Input, Cursor and IMGUI Event (Unity is not available here): the
// device state is set by the host/tests through the StandIn* methods; a key pressed or released between
// frames is seen in the next frame (Time.frameCount), so GetKeyDown/GetKeyUp hold for that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		struct KeyFrames { public int down, up; }

		static readonly Dictionary<KeyCode, KeyFrames> keys = new Dictionary<KeyCode, KeyFrames>();
		static string[] joysticks = new string[0];

		static Input()
		{
			StandIn.Engine.Resetting += () =>
			{
				keys.Clear();
				joysticks = new string[0];
			};
		}

		static int NextFrame { get { return Time.frameCount + 1; } }

		public static bool GetKeyDown(KeyCode key)
		{
			KeyFrames k;
			return keys.TryGetValue(key, out k) && k.down == Time.frameCount;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			KeyFrames k;
			return keys.TryGetValue(key, out k) && k.up == Time.frameCount;
		}

		public static bool GetKey(KeyCode key)
		{
			KeyFrames k;
			int now = Time.frameCount;
			return keys.TryGetValue(key, out k) && k.down <= now && now < k.up;
		}

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		// Nothing here moves the pointer or the wheel.
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }

		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }

		// Stand-in only (as the Rewired stand-in's): a tap, the key (mouse buttons are KeyCode.Mouse0..6)
		// goes down in the next frame and up in the one after.
		public static void StandInPress(KeyCode key)
		{
			keys[key] = new KeyFrames { down = NextFrame, up = NextFrame + 1 };
		}

		// Stand-in only: the connected joysticks' names ("" for an unplugged slot).
		public static void StandInJoysticks(params string[] names) { joysticks = (string[])names.Clone(); }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		static Cursor()
		{
			StandIn.Engine.Resetting += () => visible = true;
		}

		public static bool visible { get; set; } = true;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	// IMGUI event: Event.current is set by the host/tests (null when none).
	public class Event
	{
		static Event() { StandIn.Engine.Resetting += () => current = null; }

		public static Event current { get; set; }

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public int button { get; set; }

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; }
		}
	}
}
