using UnityEngine;
using static Parts;

// The arena (host's Arena and ToasterBuilder) with a classic variant only.
// Also a bot (ToasterRandomIA, ToasterSecurityIA) with two slots.
static class ToasterRig
{
	public static Arena Arena(int players = 1)
	{
		Random.InitState(7);
		var a = global::Arena.Build(players, false, false);
		a.AddVariant<MatchVariant>("Classic");
		StandIn.Engine.Step(0.02f);
		return a;
	}

	/// <summary>A toast from the pool, loose at that place.</summary>
	public static Toast Toast(Vector2 position)
	{
		return ToastPool.Current.SpawnToast(position, Quaternion.identity);
	}

	/// <summary>A bot of type T (inactive until setup ran) with a body, a collider and two slots.</summary>
	public static T Bot<T>(Vector3 position, System.Action<T> setup = null) where T : ToasterBase
	{
		var go = Go(typeof(T).Name, null, position.x, position.y, Parts.Toaster);
		go.SetActive(false);
		Body(go, 1f);
		Box(go, 1.2f, 0.9f, 0.55f);
		var bot = go.AddComponent<T>();
		bot.leftSlot = BotSlot(bot, Side.Left, -0.3f);
		bot.rightSlot = BotSlot(bot, Side.Right, 0.3f);
		setup?.Invoke(bot);
		go.SetActive(true);
		return bot;
	}

	static ToasterSlotButton BotSlot(ToasterBase bot, Side side, float x)
	{
		var slot = Add<ToasterSlotButton>(side + " Slot", bot.transform, x, 0.6f);
		slot.toaster = bot;
		slot.slotSide = side;
		slot.pressCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		return slot;
	}
}

// Base of the toaster tests: player 0's toaster in the arena and its Rewired player.
public abstract class ToasterWorld : World
{
	protected Arena a;
	protected Toaster t;
	protected Rewired.Player p;

	public override void Dispose()
	{
		Toast.CanBurn = true;
		base.Dispose();
	}

	protected void Arena(int players = 1)
	{
		a = ToasterRig.Arena(players);
		t = a.toasters[0];
		p = a.Player(0);
	}

	protected static Toast InSlot(ToasterSlotButton slot)
	{
		return slot.ejector.detectedObjects[0].GetComponent<Toast>();
	}

	// Held for seconds, then released; with fall, the toaster falls from the release on (no floor here).
	protected void PressFor(int action, float seconds, bool fall = false)
	{
		p.StandInHold(action);
		StandIn.Engine.Run(seconds);
		if (fall)
		{
			t.rb2d.constraints = RigidbodyConstraints2D.None;
			t.rb2d.gravityScale = 1f;
		}
		p.StandInRelease(action);
		StandIn.Engine.Run(0.05f);
	}
}
