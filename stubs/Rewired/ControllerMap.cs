// Stand-in for Rewired's controller maps (Rewired is not available here): a player's bindings for one
// controller in one map category, built from the game's Resources/Rewired.json. Keys and elements only
// describe the bindings (the game shows and rebinds them); input comes in by action (see Player).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum ModifierKey
	{
		None,
		Control,
		Alt,
		Shift
	}

	public enum Pole
	{
		Positive,
		Negative
	}

	public sealed class ControllerMap
	{
		public Controller controller { get; private set; }
		public int categoryId { get; private set; }
		public bool enabled { get; set; }

		internal readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();

		internal ControllerMap(Controller controller, int categoryId, bool enabled)
		{
			this.controller = controller;
			this.categoryId = categoryId;
			this.enabled = enabled;
		}
	}

	public sealed class ActionElementMap
	{
		KeyCode _keyCode;

		public int actionId { get; private set; }
		public ControllerMap controllerMap { get; private set; }
		public Pole axisContribution { get; private set; }
		public ModifierKey modifierKey1 { get; set; }
		public int elementIdentifierId { get; private set; }
		public string elementIdentifierName { get; private set; }

		/// <summary>True for a stick axis, false for a button or key.</summary>
		internal bool isAxis;

		/// <summary>The bound key on a keyboard map (KeyCode.None elsewhere); rebinding changes the
		/// element too.</summary>
		public KeyCode keyCode
		{
			get { return _keyCode; }
			set
			{
				_keyCode = value;
				elementIdentifierId = (int)value;
				elementIdentifierName = value.ToString();
			}
		}

		internal ActionElementMap(ControllerMap controllerMap, int actionId, Pole axisContribution, int elementIdentifierId, string elementIdentifierName)
		{
			this.controllerMap = controllerMap;
			this.actionId = actionId;
			this.axisContribution = axisContribution;
			this.elementIdentifierId = elementIdentifierId;
			this.elementIdentifierName = elementIdentifierName;
		}
	}
}
