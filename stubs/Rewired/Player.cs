// Stand-in for Rewired's Player (Rewired and the input devices are not available here). Devices are
// not read: the host or a test presses, holds, releases or moves a player's actions (by id)
// with the StandIn* methods, and the game reads them back. An action only reads as pressed or moved
// while one of the player's connected controllers has an enabled map binding it. A press made between
// frames (or during a frame) is down in the next frame and up in the frame after.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public sealed class Player
	{
		sealed class ActionState
		{
			public int downFrame = -1;
			public int upFrame = -1;
			public float axis;
		}

		readonly Dictionary<int, ActionState> states = new Dictionary<int, ActionState>();

		public int id { get; private set; }
		public string name { get; private set; }
		public bool isPlaying { get; set; }
		public ControllerHelper controllers { get; private set; }

		internal Player(int id, string name)
		{
			this.id = id;
			this.name = name;
			controllers = new ControllerHelper();
		}

		public bool GetButtonDown(int actionId)
		{
			ActionState s = Read(actionId);
			return s != null && Time.frameCount == s.downFrame;
		}

		public bool GetButtonDown(string actionName)
		{
			return GetButtonDown(ReInput.ActionId(actionName));
		}

		public bool GetButtonUp(int actionId)
		{
			ActionState s = Read(actionId);
			return s != null && Time.frameCount == s.upFrame;
		}

		/// <summary>The value the axis was set to, else 1 while the action's button is held.</summary>
		public float GetAxis(int actionId)
		{
			ActionState s = Read(actionId);
			if (s == null) return 0f;
			if (s.axis != 0f) return s.axis;
			return Held(s) ? 1f : 0f;
		}

		public float GetAxis(string actionName)
		{
			return GetAxis(ReInput.ActionId(actionName));
		}

		public Vector2 GetAxis2D(int xAxisActionId, int yAxisActionId)
		{
			return new Vector2(GetAxis(xAxisActionId), GetAxis(yAxisActionId));
		}

		public bool GetAnyButtonDown()
		{
			foreach (int actionId in states.Keys)
			{
				if (GetButtonDown(actionId)) return true;
			}
			return false;
		}

		/// <summary>Stand-in only: the action's button goes down in the next frame and up in the one after.</summary>
		public void StandInPress(int actionId)
		{
			ActionState s = State(actionId);
			s.downFrame = Time.frameCount + 1;
			s.upFrame = Time.frameCount + 2;
		}

		/// <summary>Stand-in only: the action's button goes down in the next frame and stays down.</summary>
		public void StandInHold(int actionId)
		{
			ActionState s = State(actionId);
			s.downFrame = Time.frameCount + 1;
			s.upFrame = int.MaxValue;
		}

		/// <summary>Stand-in only: a held button comes up in the next frame.</summary>
		public void StandInRelease(int actionId)
		{
			ActionState s = State(actionId);
			if (s.upFrame == int.MaxValue) s.upFrame = Mathf.Max(Time.frameCount + 1, s.downFrame + 1);
		}

		/// <summary>Stand-in only: the action's axis (a stick) stays at value until set again.</summary>
		public void StandInSetAxis(int actionId, float value)
		{
			State(actionId).axis = value;
		}

		ActionState State(int actionId)
		{
			ActionState s;
			if (!states.TryGetValue(actionId, out s)) states[actionId] = s = new ActionState();
			return s;
		}

		/// <summary>The action's state if a connected controller has an enabled map binding it.</summary>
		ActionState Read(int actionId)
		{
			ActionState s;
			if (!states.TryGetValue(actionId, out s)) return null;
			return controllers.maps.GetFirstElementMapWithAction(actionId, true) != null ? s : null;
		}

		static bool Held(ActionState s)
		{
			return Time.frameCount >= s.downFrame && Time.frameCount < s.upFrame;
		}

		public sealed class ControllerHelper
		{
			internal readonly List<Joystick> joysticks = new List<Joystick>();
			internal Keyboard keyboard;

			public MapHelper maps { get; private set; }
			public int joystickCount { get { return joysticks.Count; } }
			public bool hasKeyboard { get { return keyboard != null; } }
			public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }
			public Keyboard Keyboard { get { return keyboard; } }

			internal ControllerHelper()
			{
				maps = new MapHelper(this);
			}

			internal bool Has(Controller controller)
			{
				return controller != null && (controller == keyboard || joysticks.Contains(controller as Joystick));
			}

			public sealed class MapHelper
			{
				readonly ControllerHelper controllers;

				/// <summary>Every map of the player, also those of an unplugged gamepad (kept for its return).</summary>
				internal readonly List<ControllerMap> all = new List<ControllerMap>();

				internal MapHelper(ControllerHelper controllers)
				{
					this.controllers = controllers;
				}

				public void SetMapsEnabled(bool state, string categoryName)
				{
					int categoryId = ReInput.CategoryId(categoryName);
					foreach (ControllerMap map in all)
					{
						if (map.categoryId == categoryId) map.enabled = state;
					}
				}

				public ActionElementMap GetFirstElementMapWithAction(string actionName, bool skipDisabledMaps)
				{
					return GetFirstElementMapWithAction(ReInput.ActionId(actionName), skipDisabledMaps);
				}

				public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps)
				{
					foreach (ActionElementMap aem in Find(actionId, skipDisabledMaps))
					{
						if (aem.controllerMap.controller == controller) return aem;
					}
					return null;
				}

				public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
				{
					results.Clear();
					foreach (ActionElementMap aem in Find(actionId, skipDisabledMaps))
					{
						if (aem.controllerMap.controller == controller) results.Add(aem);
					}
					return results.Count;
				}

				public int GetElementMapsWithAction(ControllerType controllerType, int controllerId, int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
				{
					results.Clear();
					foreach (ActionElementMap aem in Find(actionId, skipDisabledMaps))
					{
						if (Is(aem.controllerMap.controller, controllerType, controllerId)) results.Add(aem);
					}
					return results.Count;
				}

				public ActionElementMap GetFirstButtonMapWithAction(ControllerType controllerType, int controllerId, int actionId, bool skipDisabledMaps)
				{
					foreach (ActionElementMap aem in Find(actionId, skipDisabledMaps))
					{
						if (!aem.isAxis && Is(aem.controllerMap.controller, controllerType, controllerId)) return aem;
					}
					return null;
				}

				internal ActionElementMap GetFirstElementMapWithAction(int actionId, bool skipDisabledMaps)
				{
					foreach (ActionElementMap aem in Find(actionId, skipDisabledMaps)) return aem;
					return null;
				}

				/// <summary>The bindings of actionId in the maps of the player's connected controllers.</summary>
				IEnumerable<ActionElementMap> Find(int actionId, bool skipDisabledMaps)
				{
					foreach (ControllerMap map in all)
					{
						if (!controllers.Has(map.controller) || (skipDisabledMaps && !map.enabled)) continue;
						foreach (ActionElementMap aem in map.elementMaps)
						{
							if (aem.actionId == actionId) yield return aem;
						}
					}
				}

				static bool Is(Controller controller, ControllerType type, int id)
				{
					return controller.type == type && controller.id == id;
				}
			}
		}
	}
}
