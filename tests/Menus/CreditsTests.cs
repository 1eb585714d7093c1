/*
 * Drives the credits book with player input in English and French and checks the page turns in
 * both directions. Each side and language has its own page set, and the left page texture changes
 * only once a turn's animation has run. The language is a static option, so Dispose resets it to
 * English for later tests.
 */
using UnityEngine;
using Xunit;
using static MenuScenes;

public class CreditsTests : World
{
	/// <summary>
	/// GlobalOptions.language is static, and a French run would otherwise leak into later tests.
	/// </summary>
	public override void Dispose()
	{
		GlobalOptions.language = SupportedLanguages.English;
		base.Dispose();
	}

	/// <summary>
	/// Three 1×1 textures per set are enough to hold identity; the tests compare by reference.
	/// </summary>
	static Texture2D[] Pages() => new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };

	[Theory]
	[InlineData(SupportedLanguages.English)]
	[InlineData(SupportedLanguages.French)]
	public void PagesOfTheLanguageTurnBothWaysAndCancelOnTheFirstLeaves(SupportedLanguages language)
	{
		Core();
		GlobalOptions.language = language;
		Credits credits = Menu<Credits>();
		CreditPagesTurn book = credits.bookTurn = Fill(Add<CreditPagesTurn>(credits));
		book.pagesLen = Pages();
		book.pagesRen = Pages();
		book.pagesLfr = Pages();
		book.pagesRfr = Pages();
		book.pageTurnSound.clips = new[] { new AudioClip("page", 0.5f) };
		book.animator.AddBehaviour(ScriptableObject.CreateInstance<AnimatorStateEventHolder>());
		Texture2D[] left = language == SupportedLanguages.French ? book.pagesLfr : book.pagesLen;
		Fill(credits).gameObject.SetActive(true);
		Step(2);
		Assert.Same(left[0], book.left.GetTexture("_MainTex"));

		// The page number moves at once, but the left texture waits for the turn to finish.
		Press(0, MyInputs.Right);
		Assert.Equal(1, book.currentPage);
		Assert.Same(left[0], book.left.GetTexture("_MainTex"));
		// A submit during the running turn does not turn another page.
		Press(4, MyInputs.MenuSubmit);
		Assert.Equal(1, book.currentPage);
		StandIn.Engine.Run(1.1f);
		Assert.Same(left[1], book.left.GetTexture("_MainTex"));
		Press(4, MyInputs.MenuSubmit);
		StandIn.Engine.Run(1.1f);
		Press(0, MyInputs.Right);
		// Page 2 is the last of three, so Right does nothing and the right collider is off.
		Assert.Equal((2, false), (book.currentPage, book.rCollider.enabled));

		Push(0, MyInputs.MenuNavX, -1);
		StandIn.Engine.Run(1.1f);
		Press(0, MyInputs.MenuCancel);
		StandIn.Engine.Run(1.1f);
		Assert.Equal((0, false), (book.currentPage, book.lCollider.enabled));
		Assert.Same(left[0], book.left.GetTexture("_MainTex"));
		// Four turns made sounds: 0 to 1, 1 to 2, 2 to 1 and 1 to 0. The ignored presses made
		// none.
		Assert.Equal(4, book.audioSource.oneShotCount);
		// Cancel on the first page leaves the credits.
		Press(0, MyInputs.MenuCancel);
		Transition();
		Assert.Equal("Menu Start", Loaded);
		NoErrors();
	}
}
