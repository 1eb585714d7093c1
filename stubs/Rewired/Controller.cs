// Stand-in for Rewired's controllers (Rewired and the input devices are not available here): the one
// keyboard (id 0) shared by the keyboard players and one gamepad per gamepad player (ids 0-3), which
// implements the gamepad template. The host or a test plugs and unplugs gamepads through ReInput.
using System;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public class Controller
	{
		public ControllerType type { get; private set; }
		public int id { get; private set; }
		public string name { get; private set; }

		internal Controller(ControllerType type, int id, string name)
		{
			this.type = type;
			this.id = id;
			this.name = name;
		}
	}

	public sealed class Keyboard : Controller
	{
		internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard")
		{
		}
	}

	public sealed class Joystick : Controller
	{
		/// <summary>The stand-in gamepad's own hardware type, and the gamepad template it implements.</summary>
		internal static readonly Guid GamepadHardware = new Guid("5d1c2a3e-7b40-4f2e-9a61-0c8e7d3b9f14");
		internal static readonly Guid GamepadTemplate = new Guid("83b427e4-086f-47f3-bb06-be266abd1ca5");

		public Guid hardwareTypeGuid { get { return GamepadHardware; } }

		internal Joystick(int id) : base(ControllerType.Joystick, id, "Gamepad " + (id + 1))
		{
		}

		public bool ImplementsTemplate(Guid templateGuid)
		{
			return templateGuid == GamepadTemplate;
		}
	}

	public sealed class ControllerStatusChangedEventArgs : EventArgs
	{
		public int controllerId { get; private set; }
		public ControllerType controllerType { get; private set; }

		internal ControllerStatusChangedEventArgs(int controllerId, ControllerType controllerType)
		{
			this.controllerId = controllerId;
			this.controllerType = controllerType;
		}
	}
}
