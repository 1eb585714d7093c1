/*
 * Drives one player's toaster in a built arena through Rewired inputs and checks what it does:
 * slot pressing and ejection, jumping, flipping, magnetic pick-up, crushing burnt toast, death and
 * revival, return from beyond the limits, and team colours. Most tests call Arena() to get the
 * toaster t and the player p, then hold, release or press an action. They advance time with Run or
 * Step and finish by checking that no errors were logged. The bot test builds its own toasters
 * with ToasterRig.Bot instead.
 */
using UnityEngine;
using Xunit;
using static StandIn.Engine;

// A player's toaster in the arena, driven through the Rewired stand-in (Left 0, Right 1, Action 2).
public class ToasterJobTests : ToasterWorld
{
	[Fact]
	public void HeldSlotGoesDownAndItsReleaseEjectsTheToastAndSpringsBack()
	{
		Arena();
		// A fresh arena starts with a toast detected in both slots. InSlot reads the first object
		// each ejector detects.
		Assert.True(t.leftSlot.ejector.hasObject && t.rightSlot.ejector.hasObject);
		Toast toast = InSlot(t.leftSlot), other = InSlot(t.rightSlot);
		p.StandInHold(MyInputs.Left);
		Run(0.3f);
		// After 0.3 s the slot is partway down, and after 0.8 s in all it is fully down at 1, so a
		// full press takes between 0.3 and 0.8 s.
		Assert.InRange(t.leftSlot.PressProgress, 0.3f, 0.7f);
		Run(0.5f);
		Assert.Equal(1f, t.leftSlot.PressProgress);
		p.StandInRelease(MyInputs.Left);
		Run(0.7f);
		// Release launches the toast upward at more than 20, marks it abandoned, empties the slot
		// and resets the depth to 0, while the other slot's toast stays still.
		Assert.True(toast.rb2D.velocity.y > 20f);
		Assert.True(toast.isAbandonned);
		Assert.False(t.leftSlot.ejector.hasObject);
		Assert.Equal(0f, t.leftSlot.PressProgress);
		Assert.Equal(Vector2.zero, other.rb2D.velocity);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ReleaseWithTheSlotEmptyJumps()
	{
		Arena();
		// With every toast hidden the right slot is empty, so release makes the toaster jump.
		// PressFor with fall frees the rigidbody so the jump can lift it.
		Toast.HideAll();
		PressFor(MyInputs.Right, 0.3f, true);
		Assert.True(t.rb2d.velocity.y > 3f);
		Run(0.2f);
		Assert.True(t.transform.position.y > 0.3f);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ReleaseLyingOnItsSideFlipsItUp()
	{
		Arena();
		// Turned −90° about z, the toaster lies on its side, and a release then spins it at more
		// than 100 degrees per second.
		t.Teleport(new Vector3(-4.5f, 0.64f, 0f), Quaternion.Euler(0f, 0f, -90f));
		PressFor(MyInputs.Left, 0.6f, true);
		Assert.True(t.rb2d.angularVelocity > 100f);
		Assert.Empty(Errors);
	}

	[Fact]
	public void MagnetPullsAFallingToastIntoAnEmptySlot()
	{
		Arena();
		InSlot(t.rightSlot).Hide();
		Vector2 slot = t.rightSlot.transform.position;
		// The toast starts 0.5 to the side of and 3 above the emptied right slot, falling at 6.
		// Over 40 steps at 60 Hz its horizontal distance to the slot must drop below 0.05, which
		// shows the magnet pulls it sideways.
		var toast = ToasterRig.Toast(slot + new Vector2(0.5f, 3f));
		toast.rb2D.velocity = new Vector2(0f, -6f);
		float closest = 1f;
		for (int i = 0; i < 40; i++)
		{
			Step(1f / 60f);
			closest = Mathf.Min(closest, Mathf.Abs(toast.transform.position.x - slot.x));
		}
		Assert.True(closest < 0.05f);
		Assert.Empty(Errors);
	}

	// Also with no shared toast sound in the scene: the crumbling toast makes one.
	[Theory]
	[InlineData(1f, true, true)]
	[InlineData(1f, true, false)]
	[InlineData(0.5f, false, true)]
	public void JumpingOffABurntToastCrushesIt(float burned, bool crushed, bool sharedSound)
	{
		Arena();
		if (!sharedSound) Object.Destroy(SFXToast.Current.gameObject);
		// The toaster is raised 0.5 and the toast placed just under it, and a left press makes it
		// jump off. Only the fully burnt toast (1) hides; the half-burnt one (0.5) stays.
		t.transform.position += Vector3.up * 0.5f;
		var toast = ToasterRig.Toast((Vector2)t.transform.position + new Vector2(0f, -0.1f));
		toast.SetBurnedAmount(burned, 0f);
		p.StandInPress(MyInputs.Left);
		Run(0.1f);
		Assert.Equal(crushed, toast.Hidden);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AHitExplodesTheToasterAndTheNextPointRevivesIt()
	{
		Arena();
		// A burning area with a trigger box at the toaster kills it within one step. It is
		// destroyed before StartNewPoint so it cannot kill the revived toaster.
		var fire = Parts.Add<BurningArea>("Fire", null, t.transform.position.x, 0.5f);
		Parts.Box(fire.gameObject, 1f, 1f, 0f, true);
		Step(0.02f);
		Assert.True(t.Hidden && t.toasterLife.isDead);
		Object.Destroy(fire.gameObject);
		Match.StartNewPoint();
		Assert.False(t.Hidden || t.toasterLife.isDead);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AToasterOutOfTheOuterLimitsComesBackToItsSpawnOnItsNextBump()
	{
		Arena();
		Vector3 spawn = t.transform.position;
		// Placed 1 beyond the map's outer limit on x; the next press brings it back to its spawn x
		// within 0.05 s.
		t.transform.position = new Vector3(a.map.outerLimits.x + 1f, 0f, 0f);
		p.StandInPress(MyInputs.Left);
		Run(0.05f);
		Assert.Equal(spawn.x, t.transform.position.x, 1);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TeamColoursApply()
	{
		Arena();
		// Config for player 2 on the right team. The config keeps its own colour, Yellow, but the
		// built toaster takes the team colour, Blue, and writes it as a float into the _Team
		// property of material slot 0.
		var config = ToasterBuilder.Config(2, PlayerTeam.RightTeam);
		var model = config.toasterSkin.skinModel.gameObject.AddComponent<MeshRenderer>();
		model.sharedMaterials = new[] { new Material(Shader.Find("Toaster/4 Colors")) };
		var toaster = ToasterBuilder.Build(config, Vector3.zero);
		var block = new MaterialPropertyBlock();
		toaster.modelObj.GetComponent<MeshRenderer>().GetPropertyBlock(block, 0);
		Assert.Equal(ToasterColor.Yellow, config.color);
		Assert.Equal(ToasterColor.Blue, toaster.currColor);
		Assert.Equal((float)ToasterColor.Blue, block.GetFloat("_Team"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void BotsPressTheirSlotsByThemselves()
	{
		// The random bot stands at x 5 over a trigger gate driven by EnableColliderIA, and the
		// security bot at 0 watches it. Neither presses in the first second; after TopLargage both
		// press on their own over two seconds, and the security bot never uses its left slot.
		var hooligan = ToasterRig.Bot<ToasterRandomIA>(new Vector3(5f, 0f, 0f), b => b.startPos = new Vector3(5f, 0f, 0f));
		var gate = Parts.Go("Gate", null, 5f, 0.5f);
		var box = Parts.Box(gate, 1f, 1f, 0f, true);
		gate.SetActive(false);
		gate.AddComponent<EnableColliderIA>().col2d = box;
		gate.SetActive(true);
		var security = ToasterRig.Bot<ToasterSecurityIA>(Vector3.zero, b => b.hooligan = hooligan.transform);
		Run(1f);
		Assert.False(hooligan.leftSlot.IsPressed || security.rightSlot.IsPressed);
		hooligan.TopLargage();
		security.TopLargage();
		security.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
		bool left = false, right = false, securityRight = false, securityLeft = false;
		for (int i = 0; i < 120; i++)
		{
			Step(1f / 60f);
			left |= hooligan.leftSlot.IsPressed;
			right |= hooligan.rightSlot.IsPressed;
			securityRight |= security.rightSlot.IsPressed;
			securityLeft |= security.leftSlot.IsPressed;
		}
		Assert.True(left && right && securityRight);
		Assert.False(securityLeft);
		Assert.Empty(Errors);
	}
}
