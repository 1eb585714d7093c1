using UnityEngine;
using UnityEngine.UI;
using static Parts;

// Builds what a toaster prefab holds: the body, two slots (button, ejector, bottom, burner, magnet),
// a ground check that crushes toasts and a check on each side for flips, overlap detector, explosion,
// sounds, jump trail, the pick-up with its floating hint, and the bump, flip, life and input parts,
// with the fields the inspector sets. Physics here has no collision response, so the body has no
// gravity and stays on the ground (FreezePositionY, FreezeRotation): clear rb2d.constraints to let
// jumps and flips move it.
public static class ToasterBuilder
{
	/// <summary>A joined player's config, with a skin of its own.</summary>
	public static GamePlayerConfig Config(int playerID, PlayerTeam team, bool joined = true)
	{
		var config = ScriptableObject.CreateInstance<GamePlayerConfig>();
		config.name = "Player " + playerID;
		config.playerID = playerID;
		config.team = team;
		config.color = (ToasterColor)(playerID % 4);
		config.joined = joined;
		config.toasterSkin = Skin("Skin " + playerID, team);
		return config;
	}

	public static ToasterSkin Skin(string name, PlayerTeam team)
	{
		var holder = Go(name + " (prefab)");
		holder.SetActive(false);
		var model = Add<ToasterModelInfos>("Model", holder.transform);
		model.buttonLeft = Go("Button Left", model.transform, -0.3f, 0.7f).transform;
		model.buttonRight = Go("Button Right", model.transform, 0.3f, 0.7f).transform;
		var skin = ScriptableObject.CreateInstance<ToasterSkin>();
		skin.name = name;
		skin.firstName = name;
		skin.team = team;
		skin.skinModel = model;
		return skin;
	}

	/// <summary>
	/// The toaster is built inactive and activated last (under parent, if given), so its Awake and
	/// OnEnable see every field set; with a Map present it then moves to its team's spawn point.
	/// </summary>
	public static Toaster Build(GamePlayerConfig config, Vector3 position, Transform parent = null)
	{
		var go = Go("Toaster " + config.playerID, null, 0f, 0f, Parts.Toaster);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.position = position;

		var body = Body(go, 0f);
		body.mass = 5f;
		body.drag = 3f;
		body.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		var collider = Box(go, 1.2f, 0.9f, 0.55f);

		var slotSource = go.AddComponent<AudioSource>();
		var sfx = go.AddComponent<ToasterSFX>();
		sfx.slotSource = slotSource;
		sfx.audioSettings = Silent(ScriptableObject.CreateInstance<ToasterAudioStyle>());
		sfx.audioSettings.velocityRange = new MinMax(1f, 10f);
		sfx.audioSettings.shakeVelocityRange = new MinMax(1f, 10f);
		Silent(sfx);
		var slotSfx = go.AddComponent<ToasterSlotSFX>();
		slotSfx.toasterSFX = sfx;

		var modelParent = Go("Model Parent", go.transform);
		var squash = modelParent.AddComponent<SquashAndStretch>();
		var toaster = go.AddComponent<Toaster>();
		toaster.playerConfig = config;
		toaster.modelParentObj = modelParent.transform;
		toaster.colliders = new Collider2D[] { collider };
		toaster.sfx = sfx;
		toaster.corners = new CornerPositions { topLeft = new Vector2(-0.6f, 1f), topRight = new Vector2(0.6f, 1f), bottomLeft = new Vector2(-0.6f, 0.05f), bottomRight = new Vector2(0.6f, 0.05f) };
		Set(toaster, "squash", squash);

		var groundCheck = Add<GroundCheck>("Ground Check", go.transform, 0f, 0.02f, Parts.Toaster);
		groundCheck.bottomLineSize = 1f;
		groundCheck.numberOfRays = 3;
		groundCheck.raysLength = 0.2f;
		groundCheck.objColl = collider;
		groundCheck.gameObject.AddComponent<StepOnToast>().toaster = go.transform;
		toaster.groundChecks = new[] { groundCheck };

		toaster.leftSlot = Slot("Left Slot", Side.Left, -0.3f, toaster, slotSfx);
		toaster.rightSlot = Slot("Right Slot", Side.Right, 0.3f, toaster, slotSfx);

		var bump = go.AddComponent<ToasterBump>();
		bump.superJumpParticles = go.AddComponent<ParticleSystem>();
		bump.yoshiBumps.squashStretch = squash;
		toaster.toasterBump = bump;
		var trail = go.AddComponent<ToasterJumpTrail>();
		trail.toasterBump = bump;
		trail.trails = new[] { Add<TrailRenderer>("Jump Trail", go.transform) };

		var flip = go.AddComponent<ToasterFlip>();
		flip.toaster = toaster;
		flip.groundChecks = new[] { groundCheck, SideCheck("Left Check", -0.62f, -90f, collider), SideCheck("Right Check", 0.62f, 90f, collider) };
		toaster.toasterFlip = flip;

		var failSafe = go.AddComponent<ToasterFallFailSafe>();
		failSafe.bump = bump;
		failSafe.toaster = toaster;
		toaster.toasterFallFailSafe = failSafe;

		var overlap = Go("Overlap Detector", go.transform, 0f, 0f, Parts.Toaster);
		Box(overlap, 1.1f, 0.8f, 0.55f, true);
		toaster.overlapDetector = overlap.AddComponent<ToasterOverlapDetector>();

		var life = go.AddComponent<ToasterLife>();
		life.toasterExplode = Explosion(toaster);
		toaster.toasterLife = life;

		var hint = Add<FloatingInputHint>("Hint", go.transform);
		hint.canvasTransform = hint.transform;
		hint.iconView = Add<InputIconView>("Icon", hint.transform);
		hint.iconView.image = Add<Image>("Background", hint.transform);
		hint.iconView.text = Add<Text>("Glyph", hint.transform);
		Icons(hint.gameObject);
		go.AddComponent<ToasterPickUpToast>().hint = hint;

		toaster.inputs = go.AddComponent<ToasterInputs>();
		go.SetActive(true);
		return toaster;
	}

	static ToasterSlotButton Slot(string name, Side side, float x, Toaster toaster, ToasterSlotSFX sfx)
	{
		var slot = Add<ToasterSlotButton>(name, toaster.transform, x, 0.6f);
		slot.toaster = toaster;
		slot.slotSide = side;
		slot.toasterSFX = sfx;
		slot.pressCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		slot.buttonPositioning = slot.gameObject.AddComponent<RangedVerticalPosition>();
		slot.smokeParticles = slot.gameObject.AddComponent<ParticlesTools>();
		slot.smokeParticles.particles = slot.gameObject.AddComponent<ParticleSystem>();

		var ejector = Go("Ejector", slot.transform, 0f, 0f, Parts.Ejector);
		Box(ejector, 0.3f, 0.5f, 0f, true);
		slot.ejector = ejector.AddComponent<ToasterSlotButtonEjector>();
		slot.toastSpawnAnchor = ejector.transform;

		var bottom = Go("Bottom", slot.transform, 0f, -0.3f, Parts.Toaster);
		Box(bottom, 0.3f, 0.05f);
		bottom.AddComponent<ToasterSlotBottom>().toasterSFX = toaster.sfx;
		var bottomPosition = slot.gameObject.AddComponent<RangedVerticalPosition>();
		bottomPosition.transformToMove = bottom.transform;
		bottomPosition.SetRange(-0.3f, -0.4f);
		slot.bottomPositioning = bottomPosition;
		Add<ToastBurner>("Burner", slot.transform).button = slot;
		Add<ToastMagnet>("Magnet", slot.transform, 0f, 0.4f).slot = slot;
		return slot;
	}

	// A check on one side, looking down when the toaster lies on that side.
	static GroundCheck SideCheck(string name, float x, float angle, Collider2D collider)
	{
		var side = Add<GroundCheck>(name, collider.transform, x, 0.5f, Parts.Toaster);
		side.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
		side.bottomLineSize = 0.8f;
		side.raysLength = 0.2f;
		side.objColl = collider;
		return side;
	}

	static ToasterExplodeInParticles Explosion(Toaster toaster)
	{
		var go = Go("Explosion", toaster.transform);
		var particles = go.AddComponent<ParticleSystem>();
		var launcher = go.AddComponent<ParticleLauncher>();
		launcher.items = new ParticleLauncherItem[6];
		for (int i = 0; i < launcher.items.Length; i++)
			launcher.items[i] = new ParticleLauncherItem { particleSystem = particles };
		var explode = go.AddComponent<ToasterExplodeInParticles>();
		explode.explosion = launcher;
		explode.audioSource = go.AddComponent<AudioSource>();
		explode.toaster = toaster;
		explode.hit = Go("Hit", go.transform);
		explode.hit.SetActive(false);
		return Silent(explode);
	}
}
