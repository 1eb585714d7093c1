/*
 * Drives the message box and the error hint through menu input and engine frames, then checks what
 * ends up current, shown and interactable. The box test opens three boxes in turn over one menu
 * below: a plain one, one with two options, and one whose option opens another box. It checks the
 * text, the button labels and which menu is current after each submit. The hint test checks the
 * camera shake, the bump scale and the fade timing.
 */
using System;
using UnityEngine;
using Xunit;
using static MenuScenes;

public class MessageBoxTests : World
{
	/// <summary>
	/// Reads the label of each ButtonStyleView under the button container, in child order, so it
	/// can be compared with the options the box was given.
	/// </summary>
	static string[] Options(MessageBox box) =>
		Array.ConvertAll(box.buttonContainer.GetComponentsInChildren<ButtonStyleView>(), b => b.tmpText.text);

	[Fact]
	public void TheBoxHoldsTheMenuBelowShowsTheTextWithOkOrTheOptionsGivenAndRunsTheChosenOne()
	{
		Menu below = Menu<Menu>();
		below.gameObject.SetActive(true);
		MessageBox box = Box();
		Step(2);

		// With no options given, the box builds a single OK button. Submitting it closes the box
		// and makes the menu below interactable again.
		MessageBox.OpenMessageBox("Saved");
		Step(2);
		Assert.Same(box, Menu.Current);
		Assert.False(below.GetComponent<CanvasGroup>().interactable);
		Assert.Equal("Saved", box.textBox.text);
		Assert.Equal(new[] { "OK" }, Options(box));
		Press(0, MyInputs.MenuSubmit);
		Assert.False(box.gameObject.activeSelf);
		Assert.True(below.GetComponent<CanvasGroup>().interactable);

		string chosen = null;
		MessageBox.OpenMessageBox("Keep?", new MessageBoxOption("Yes", () => chosen = "Yes"), new MessageBoxOption("No", () => chosen = "No"));
		Step(2);
		Assert.Equal(new[] { "Yes", "No" }, Options(box));
		// One push right moves the selection from Yes to No, so submit runs the second option's
		// action. Player 4 drives the box here, where player 0 did before.
		Push(4, MyInputs.MenuNavX, 1);
		Press(4, MyInputs.MenuSubmit);
		Assert.Equal("No", chosen);
		Assert.Same(below, Menu.Current);

		// An option that opens a follow-up message leaves it open.
		MessageBox.OpenMessageBox("Quit?", new MessageBoxOption("Yes", () => MessageBox.OpenMessageBox("Sure?")));
		Step(2);
		Press(4, MyInputs.MenuSubmit);
		Assert.Same(box, Menu.Current);
		Assert.Equal("Sure?", box.textBox.text);
		Assert.Equal(new[] { "OK" }, Options(box));
		Press(4, MyInputs.MenuSubmit);
		Assert.Same(below, Menu.Current);
		NoErrors();
	}

	[Fact]
	public void AnErrorHintBumpsAndShakesTheCameraThenFadesOutAndTheCameraSettles()
	{
		// A fixed seed makes the shake offsets the same on every run.
		UnityEngine.Random.InitState(3);
		MenuErrorHint hint = Root("Error hint").AddComponent<MenuErrorHint>();
		// With one second on, the alpha is still partway at 1.1 s, and it reaches 0 by 1.6 s, when
		// the hint is also inactive.
		hint.timeOn = 1;
		GameObject camera = new GameObject("Camera", typeof(Camera));
		// The camera must return to this position once the shake settles, as the last checks
		// assert.
		camera.transform.localPosition = new Vector3(0, 1, -10);
		hint.shaker = camera.AddComponent<CameraShake>();
		Fill(hint).PromptError();
		Step(3);
		CanvasGroup group = hint.fader.fadedComponent;
		Assert.Equal(1f, group.alpha);
		Assert.NotEqual(new Vector3(0, 1, -10), hint.shaker.transform.localPosition);
		Assert.NotEqual(Vector3.one, hint.bump.transform.localScale);

		StandIn.Engine.Run(1.1f);
		Assert.InRange(group.alpha, 0.01f, 0.99f);
		StandIn.Engine.Run(0.5f);
		Assert.Equal(0f, group.alpha);
		Assert.False(hint.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 1, -10), hint.shaker.transform.localPosition);
		NoErrors();
	}
}
