using UnityEngine;
using Xunit;
using static StandIn.Engine;

// The rules the toaster's jobs rest on: eject force, burn timing, pick-up range, death outcome.
public class ToasterRuleTests : ToasterWorld
{
	[Theory]
	[InlineData(1f, 0f, 25f)]     // full depth: the top of ejectForce
	[InlineData(0.3f, 0f, 3.44f)] // half depth, squared twice: 2 + 23 * 0.0625
	[InlineData(1f, 45f, 0f)]     // tilted past y 0.75: the toast stays
	public void EjectSpeedFollowsThePressDepth(float hold, float tilt, float speed)
	{
		Arena();
		t.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
		var toast = InSlot(t.leftSlot);
		toast.Teleport(t.leftSlot.ejector.transform.position, t.transform.rotation);
		Step(0.02f);
		PressFor(MyInputs.Left, hold);
		Assert.Equal(speed, toast.rb2D.velocity.magnitude, 1);
		Assert.Empty(Errors);
	}

	[Theory]
	[InlineData(2.15f, true, 0.5f)] // ~0.65 s to reach 0.95 depth and prewarm, then a third a second
	[InlineData(4.5f, true, 1f)]
	[InlineData(2.15f, false, 0f)]  // Toast.CanBurn off (Pong)
	public void HeldSlotBurnsItsToastOnSchedule(float hold, bool canBurn, float burned)
	{
		Arena();
		Toast.CanBurn = canBurn;
		Toast toast = InSlot(t.leftSlot), other = InSlot(t.rightSlot);
		PressFor(MyInputs.Left, hold);
		Run(0.5f);
		Assert.Equal(burned, toast.burnedRatio, 1);
		Assert.Equal(toast.burnedRatio, toast.toastColor.burnAmount);
		Assert.Equal(0f, other.burnedRatio);
		Assert.Empty(Errors);
	}

	[Theory]
	[InlineData(2.5f, true, 1)]
	[InlineData(-2.5f, true, 0)]
	[InlineData(3.5f, true, -1)] // out of range
	[InlineData(2.5f, false, 0)] // its side's slot is full: the other one
	public void ActionPicksUpAnAbandonedToastInRange(float x, bool rightEmpty, int slot)
	{
		Arena();
		InSlot(t.leftSlot).Hide();
		if (rightEmpty)
			InSlot(t.rightSlot).Hide();
		var toast = ToasterRig.Toast((Vector2)t.transform.position + new Vector2(x, 0.5f));
		Run(0.7f);
		Assert.True(toast.isAbandonned);
		Assert.Equal(slot >= 0, t.GetComponent<ToasterPickUpToast>().hint.gameObject.activeSelf);
		p.StandInPress(MyInputs.Action);
		Run(0.1f);
		for (int i = 0; i < 2; i++)
			Assert.Equal(i == slot, t.Slots[i].ejector.detectedObjects.Contains(toast.rb2D));
		Assert.Equal(slot < 0, toast.isAbandonned);
		Assert.Empty(Errors);
	}

	[Theory]
	[InlineData(true, new[] { 2, 3 }, 1, 0, false)]       // right team wiped: left scores
	[InlineData(true, new[] { 0, 2 }, 0, 0, false)]       // both teams stand: play on
	[InlineData(true, new[] { 0, 1, 2, 3 }, 0, 0, true)]  // nobody stands: a draw
	[InlineData(false, new[] { 0, 1, 2 }, 0, 1, false)]   // free for all: the last one's team scores
	[InlineData(false, new[] { 0, 1 }, 0, 0, false)]      // free for all: two stand
	public void LastSideStandingWinsThePointOrItIsADraw(bool teamMatch, int[] killed, int left, int right, bool draw)
	{
		Arena(4);
		a.map.teamMatch = teamMatch;
		foreach (int i in killed)
			a.toasters[i].toasterLife.TakeDamage();
		bool drawn = false;
		ToasterDeathOutcomeManager.ProcessOutcome(a.map, null, null, () => drawn = true);
		Run(2f);
		Assert.Equal(left, Match.GetScore(PlayerTeam.LeftTeam));
		Assert.Equal(right, Match.GetScore(PlayerTeam.RightTeam));
		Assert.Equal(draw, drawn);
		Assert.Empty(Errors);
	}
}
