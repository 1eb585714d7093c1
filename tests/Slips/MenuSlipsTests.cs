/*
 * Checks two menu inputs. A submit from player 0 through MenuInputModule must turn a toggle on and
 * call its listener once. A SpriteButton must raise OnMouseDownAction for mouse down only, not for
 * hover or exit.
 */
using Rewired;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Slips
{
	public class MenuSlipsTests : World
	{
		[Fact]
		public void SubmitOnAToggleRunsItsListenersOnce()
		{
			Cursor.visible = false;
			var toggle = new GameObject("Fullscreen", typeof(Toggle)).GetComponent<Toggle>();
			int calls = 0;
			toggle.onValueChanged.AddListener(on => calls++);
			GameObject go = Off.Make("Menu", typeof(EventSystem));
			var module = go.AddComponent<MenuInputModule>();
			module.playerID = new[] { 0 };
			module.firstSelected = toggle;
			go.SetActive(true);
			// One step lets the module select the toggle before the press.
			Engine.Step(0.02f);

			ReInput.players.GetPlayer(0).StandInPress(MyInputs.MenuSubmit);
			Engine.Run(0.1f);
			Assert.True(toggle.isOn);
			Assert.Equal(1, calls);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SpriteButtonRaisesMouseDownOnlyOnMouseDown()
		{
			GameObject go = Off.Make("Button", typeof(SpriteRenderer), typeof(BoxCollider2D));
			var button = go.AddComponent<SpriteButton>();
			button.spriteRenderer = go.GetComponent<SpriteRenderer>();
			go.SetActive(true);
			int downs = 0;
			button.OnMouseDownAction += () => downs++;

			// SendMessage calls each mouse handler by name.
			go.SendMessage("OnMouseOver");
			go.SendMessage("OnMouseExit");
			Assert.Equal(0, downs);
			go.SendMessage("OnMouseDown");
			Assert.Equal(1, downs);
		}
	}
}
