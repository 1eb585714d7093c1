using UnityEngine;
using UnityEngine.UI;
using static Parts;

// The arena (host's Arena and ToasterBuilder) with the toaster parts those leave out: each slot's
// burner and magnet, the crush check on the ground check, a side ground check for flips, the
// pick-up with its floating hint, and the toasts' magnet follower.
// Also a bot (ToasterRandomIA, ToasterSecurityIA) with two slots.
static class ToasterRig
{
	public static Arena Arena(int players = 1)
	{
		Random.InitState(7);
		var a = global::Arena.Build(players, false, false);
		a.AddVariant<MatchVariant>("Classic");
		foreach (var t in a.toasters)
			Extras(t);
		a.toastPool.toastPrefab.AddComponent<ToastMagnetized>();
		foreach (var toast in global::Toast.Awaken)
			toast.gameObject.AddComponent<ToastMagnetized>();
		StandIn.Engine.Step(0.02f);
		return a;
	}

	static void Extras(Toaster t)
	{
		foreach (var slot in t.Slots)
		{
			Add<ToastBurner>("Burner", slot.transform).button = slot;
			Add<ToastMagnet>("Magnet", slot.transform, 0f, 0.4f).slot = slot;
		}
		t.groundChecks[0].gameObject.AddComponent<StepOnToast>().toaster = t.transform;
		// A check on the right side, looking down when the toaster lies on that side.
		var side = Add<GroundCheck>("Side Check", t.transform, 0.62f, 0.5f, Parts.Toaster);
		side.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		side.bottomLineSize = 0.8f;
		side.raysLength = 0.2f;
		side.objColl = t.colliders[0];
		t.toasterFlip.groundChecks = new[] { t.groundChecks[0], side };

		var hint = Add<FloatingInputHint>("Hint", t.transform);
		hint.canvasTransform = hint.transform;
		hint.iconView = Add<InputIconView>("Icon", hint.transform);
		hint.iconView.image = Add<Image>("Background", hint.transform);
		hint.iconView.text = Add<Text>("Glyph", hint.transform);
		MenuScenes.Icons(hint.gameObject);
		t.gameObject.AddComponent<ToasterPickUpToast>().hint = hint;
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
