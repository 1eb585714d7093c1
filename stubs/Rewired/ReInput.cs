// Stand-in for Rewired's ReInput (Rewired and the input devices are not available here). On first use
// it builds the players, their controllers and maps from the game's own input settings,
// Resources/Rewired.json (actions, map categories, players, default maps); one gamepad is connected
// for each gamepad player. The host or a test unplugs gamepads with StandInUnplug.
// Everything is rebuilt after StandIn.Engine.Reset.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		static PlayerHelper _players;
		static Dictionary<string, int> actionIds;
		static Dictionary<string, int> categoryIds;
		static List<Joystick> joysticks;
		static Dictionary<Joystick, Player> joystickOwners;

		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		static ReInput()
		{
			StandIn.Engine.Resetting += () =>
			{
				_players = null;
				ControllerDisconnectedEvent = null;
			};
		}

		/// <summary>
		/// Reading this calls the players getter, which loads the settings first. So it never gives
		/// false, unlike Rewired, which reports false until its input manager has initialized.
		/// </summary>
		public static bool isReady
		{
			get { return players != null; }
		}

		public static PlayerHelper players
		{
			get
			{
				if (_players == null) Load();
				return _players;
			}
		}

		/// <summary>Stand-in only: the gamepad with this id is unplugged (ControllerDisconnectedEvent is raised).</summary>
		public static void StandInUnplug(int controllerId)
		{
			Joystick joystick = FindJoystick(controllerId);
			Player owner = joystickOwners[joystick];
			if (!owner.controllers.joysticks.Remove(joystick)) return;
			if (ControllerDisconnectedEvent != null)
			{
				ControllerDisconnectedEvent(new ControllerStatusChangedEventArgs(controllerId, ControllerType.Joystick));
			}
		}

		static Joystick FindJoystick(int controllerId)
		{
			if (_players == null) Load();
			return joysticks.Find(j => j.id == controllerId);
		}

		internal static int ActionId(string actionName)
		{
			if (_players == null) Load();
			return actionIds[actionName];
		}

		internal static int CategoryId(string categoryName)
		{
			if (_players == null) Load();
			return categoryIds[categoryName];
		}

		static void Load()
		{
			Settings settings = JsonSerializer.Deserialize<Settings>(Resources.Load<TextAsset>("Rewired").text,
				new JsonSerializerOptions { IncludeFields = true });

			actionIds = new Dictionary<string, int>();
			foreach (Named action in settings.actions) actionIds[action.name] = action.id;
			categoryIds = new Dictionary<string, int>();
			foreach (Named category in settings.mapCategories) categoryIds[category.name] = category.id;

			joysticks = new List<Joystick>();
			joystickOwners = new Dictionary<Joystick, Player>();
			Keyboard keyboard = new Keyboard();
			List<Player> list = new List<Player>();
			foreach (PlayerSettings ps in settings.players)
			{
				Player player = new Player(ps.id, ps.name);
				Controller controller;
				if (ps.controller == "Keyboard")
				{
					player.controllers.keyboard = keyboard;
					controller = keyboard;
				}
				else
				{
					Joystick joystick = new Joystick(joysticks.Count);
					joysticks.Add(joystick);
					joystickOwners[joystick] = player;
					player.controllers.joysticks.Add(joystick);
					controller = joystick;
				}
				foreach (MapSettings ms in settings.maps[ps.maps])
				{
					player.controllers.maps.all.Add(BuildMap(controller, ms));
				}
				list.Add(player);
			}
			_players = new PlayerHelper(list);
		}

		static ControllerMap BuildMap(Controller controller, MapSettings ms)
		{
			ControllerMap map = new ControllerMap(controller, categoryIds[ms.category], ms.enabled);
			foreach (ElementSettings es in ms.elements)
			{
				Pole pole = es.pole == null ? Pole.Positive : Enum.Parse<Pole>(es.pole);
				ActionElementMap aem = new ActionElementMap(map, actionIds[es.action], pole, es.elementId, es.element);
				if (es.key != null) aem.keyCode = Enum.Parse<KeyCode>(es.key);
				aem.isAxis = es.axis;
				map.elementMaps.Add(aem);
			}
			return map;
		}

		public sealed class PlayerHelper
		{
			readonly List<Player> list;

			internal PlayerHelper(List<Player> list)
			{
				this.list = list;
			}

			public int playerCount
			{
				get { return list.Count; }
			}

			public Player GetPlayer(int playerId)
			{
				return list.Find(p => p.id == playerId);
			}
		}

		// The shape of Resources/Rewired.json.
		sealed class Settings
		{
			public List<Named> actions;
			public List<Named> mapCategories;
			public List<PlayerSettings> players;
			public Dictionary<string, List<MapSettings>> maps;
		}

		sealed class Named
		{
			public int id;
			public string name;
		}

		sealed class PlayerSettings
		{
			public int id;
			public string name;
			public string controller;
			public string maps;
		}

		sealed class MapSettings
		{
			public string category;
			public bool enabled;
			public List<ElementSettings> elements;
		}

		sealed class ElementSettings
		{
			public string action;
			public string key;
			public string element;
			public int elementId;
			public bool axis;
			public string pole;
		}
	}
}
