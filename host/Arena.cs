using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Playables;
using UnityEngine.UI;
using Variants;
using static Parts;

// What the "Classic Match" scene holds, built under one root with the fields the inspector sets,
// and the host's part of a match: the serve button's animation event, a toaster landing on the
// button, the ball carried into a goal. Everything wakes when Build returns; Match.AfterLevelLoad
// runs at the first frame (AfterLevelLoad.Start), so variants added before that take part in the draw.
public class Arena
{
	public Transform root;
	public Camera camera;
	public ReplayMaster replay;
	public Map map;
	public ToastPool toastPool;
	public MatchTerrain terrain;
	public Doors doors;
	public Goal leftGoal, rightGoal;
	public Ball ball;
	public BallLauncher launcher;
	public BallLauncherButton button;
	public MatchVariantHandler handler;
	public Transform variants;
	public List<MatchVariant> variantList = new List<MatchVariant>();
	public GamePlayerConfig[] configs = new GamePlayerConfig[4];
	public Toaster[] toasters = new Toaster[4];
	public MatchIntro intro;
	public WinMenu winMenu;

	/// <summary>
	/// Players 0 and 1 play on the left team, 2 and 3 on the right; only the first `players` join.
	/// With defaultVariants: Classic and Duo Balls (rarity Classic) and Breakable Shutter (Rare).
	/// </summary>
	public static Arena Build(int players = 4, bool intro = false, bool defaultVariants = true)
	{
		var a = new Arena();
		var root = Go("Classic Match");
		root.SetActive(false);
		a.root = root.transform;

		var cam = Go("Main Camera", a.root, 0f, 4f);
		cam.tag = "MainCamera";
		a.camera = cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();
		a.replay = Add<ReplayMaster>("Replay Master", a.root);
		a.replay.replayCamera = cam.AddComponent<ReplayCamera>();

		a.map = Add<Map>("Map", a.root);
		a.map.spawnPoints = new SpawnPointCollection
		{
			leftTeam = new[] { a.Spawn(-6f), a.Spawn(-3f) },
			rightTeam = new[] { a.Spawn(3f), a.Spawn(6f) },
		};
		a.toastPool = Add<ToastPool>("Toast Pool", a.root);
		a.toastPool.toastPrefab = ToastPrefab();
		a.map.toastPool = a.toastPool;
		Add<ParticleSystem>("Bread Crumbs", a.root).gameObject.AddComponent<BreadCrumbs>();
		Add<AudioSource>("SFX Toast", a.root).gameObject.AddComponent<SFXToast>();

		a.BuildTerrain();
		a.leftGoal = a.GoalAt("Left Goal", -9.5f, PlayerTeam.RightTeam);
		a.rightGoal = a.GoalAt("Right Goal", 9.5f, PlayerTeam.LeftTeam);

		a.ball = Ball<Ball>("Ball", a.root, 1f);
		a.ball.gameObject.AddComponent<BallDamageFragiles>();

		a.launcher = Launcher<BallLauncher>("Ball Launcher", a.root);
		a.button = Button<BallLauncherButton>("Ball Launcher Button", a.root);

		a.handler = Add<MatchVariantHandler>("Variant Handler", a.root);
		a.handler.brain = ScriptableObject.CreateInstance<ProbaBrain>();
		a.handler.defaultBall = a.ball;
		a.handler.defaultLauncherTube = a.launcher.gameObject;
		a.handler.defaultLauncherButton = a.button.gameObject;
		a.handler.defaultCamera = cam;
		a.variants = Go("Variants", a.root).transform;
		if (defaultVariants)
		{
			a.AddVariant<MatchVariant>("Classic");
			a.AddVariant<MatchVariantDuoBalls>("Duo Balls", setup: DuoBalls);
			a.AddVariant<MatchVariantBreakableShutter>("Breakable Shutter", Rarity.Rare);
		}

		var toasterParent = Go("Toasters", a.root).transform;
		for (int i = 0; i < 4; i++)
		{
			a.configs[i] = ToasterBuilder.Config(i, i < 2 ? PlayerTeam.LeftTeam : PlayerTeam.RightTeam, i < players);
			a.toasters[i] = ToasterBuilder.Build(a.configs[i], Vector3.zero, toasterParent);
		}

		if (intro)
			a.BuildIntro();
		a.BuildWinMenu();
		Add<Resetables.ObjectResetManager>("Object Reset Manager", a.root);
		Add<AfterLevelLoad>("After Level Load", a.root);
		root.SetActive(true);
		return a;
	}

	/// <summary>A variant with its probability block and an empty main container; setup runs before its Awake.</summary>
	public T AddVariant<T>(string name, Rarity rarity = Rarity.Classic, float probability = 1f, Action<T> setup = null) where T : MatchVariant
	{
		var go = Go(name, variants);
		go.SetActive(false);
		var variant = go.AddComponent<T>();
		variant.probabilities = ScriptableObject.CreateInstance<ProbaBlock>();
		variant.probabilities.rarity = rarity;
		variant.probabilities.probability = probability;
		variant.mainContainer = Go("Container", go.transform);
		variant.dome = AnimVisibleState.Off;
		setup?.Invoke(variant);
		go.SetActive(true);
		variantList.Add(variant);
		return variant;
	}

	public Rewired.Player Player(int index)
	{
		return Rewired.ReInput.players.GetPlayer(configs[index].playerID);
	}

	public bool ServeReady => !button.Hidden && button.MechanismEnabled;

	/// <summary>Pushes the serve button (or b) to its stop, as a toaster landing on it does.</summary>
	public void PressServe(BallLauncherButton b = null)
	{
		var press = (b ?? button).buttonCollider;
		press.rb2d.position = press.slider.connectedAnchor + Vector2.up * press.slider.limits.min;
	}

	/// <summary>Where physics would carry the ball (the first in play): into the goal (the contact is sent at the next fixed step).</summary>
	public void PutBallIn(Goal goal, Ball b = null)
	{
		(b ?? global::Ball.GetActiveBall(false)).rb2d.position = goal.transform.position;
	}

	/// <summary>Waits for the serve button, presses it and waits for the ball to be launched.</summary>
	public bool Serve(float maxSeconds = 10f)
	{
		if (!RunUntil(() => ServeReady, maxSeconds))
			return false;
		PressServe();
		return RunUntil(() => !global::Ball.GetActiveBall(false).Hidden, maxSeconds);
	}

	/// <summary>Steps frames of 1/60 s until done() holds, at most maxSeconds; tells whether it held.</summary>
	public static bool RunUntil(Func<bool> done, float maxSeconds = 30f)
	{
		for (int i = 0; i < maxSeconds * 60f && !done(); i++)
			StandIn.Engine.Step(1f / 60f);
		return done();
	}

	SpawnPoint Spawn(float x)
	{
		return new SpawnPoint { point = Go("Spawn Point", map.transform, x, 0f).transform };
	}

	Goal GoalAt(string name, float x, PlayerTeam scoringTeam)
	{
		var go = Go(name, root, x, 1.5f, Parts.Goal);
		Box(go, 1f, 3f);
		var goal = go.AddComponent<Goal>();
		goal.goalOppositeTeam = scoringTeam;
		return goal;
	}

	static GameObject ToastPrefab()
	{
		var holder = Go("Toast (prefab)");
		holder.SetActive(false);
		var go = Go("Toast", holder.transform, 0f, 0f, Parts.Toast);
		go.AddComponent<CircleCollider2D>().radius = 0.15f;
		Body(go, 0f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Toast>().toastColor = go.AddComponent<ToastColor>();
		go.AddComponent<ToastMagnetized>();
		return go;
	}

	void BuildTerrain()
	{
		terrain = Add<MatchTerrain>("Terrain", root);
		var ground = Go("Ground", terrain.transform, 0f, -0.5f);
		terrain.groundCollider = Box(ground, 20f, 1f);
		terrain.groundVisual = ground;
		terrain.ceilingCollider = Box(Go("Ceiling", terrain.transform, 0f, 8.5f), 20f, 1f);
		terrain.classicGroundSlab = Add<MeshRenderer>("Classic Ground Slab", terrain.transform);
		terrain.fieldSides = Add<MeshRenderer>("Field Sides", terrain.transform);
		terrain.defaultCeiling = Hideable("Default Ceiling", terrain.transform, AnimVisibleState.On);
		terrain.dome = Hideable("Dome", terrain.transform, AnimVisibleState.Off);

		doors = Add<Doors>("Doors", root);
		doors.doors = new[] { Go("Left Door", doors.transform, -9.5f, 3f).transform, Go("Right Door", doors.transform, 9.5f, 3f).transform };
		Add<DoorButton>("Left Door Button", root, -8f, 3f);
		Add<DoorButton>("Right Door Button", root, 8f, 3f);
	}

	public static AnimatorHideable Hideable(string name, Transform parent, AnimVisibleState start)
	{
		var go = Go(name, parent);
		go.AddComponent<Animator>();
		var hideable = go.AddComponent<AnimatorHideable>();
		hideable.startingState = start;
		return hideable;
	}

	/// <summary>A ball on layer Ball at (0, 3) with a visual child.</summary>
	public static T Ball<T>(string name, Transform parent, float gravityScale) where T : Ball
	{
		var go = Go(name, parent, 0f, 3f, Parts.Ball);
		Body(go, gravityScale);
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		var ball = go.AddComponent<T>();
		ball.visual = Go("Visual", go.transform);
		return ball;
	}

	/// <summary>A launcher tube with the parts its animation, fire and sounds use.</summary>
	public static T Launcher<T>(string name, Transform parent) where T : BallLauncher
	{
		var go = Go(name, parent);
		var launcher = go.AddComponent<T>();
		launcher.animator = go.AddComponent<Animator>();
		launcher.rotatingPart = Go("Rotating Part", go.transform, 0f, 1f).transform;
		launcher.ballAnchor = Go("Ball Anchor", launcher.rotatingPart, 0f, 1f).transform;
		launcher.squashStretch = launcher.rotatingPart.gameObject.AddComponent<SquashAndStretch>();
		launcher.smokeParticles = go.AddComponent<ParticleSystem>();
		launcher.repulsor = Go("Repulsor", go.transform);
		launcher.repulsorTip = Go("Repulsor Tip", go.transform);
		launcher.angleRange = 30f;
		launcher.sfx = Silent(go.AddComponent<BallLauncherSFX>());
		launcher.sfx.source = go.AddComponent<AudioSource>();
		return launcher;
	}

	/// <summary>Duo Balls' parts: a launcher with a second anchor, and two balls that puff the other away on a goal.</summary>
	public static void DuoBalls(MatchVariantDuoBalls d)
	{
		d.defaultBall = d.defaultLauncherTube = false;
		var launcher = Launcher<BallLauncherDuo>("Duo Launcher", d.mainContainer.transform);
		launcher.ballAnchor2 = Go("Ball Anchor 2", launcher.rotatingPart, 1f, 1f).transform;
		launcher.squashStretch2 = launcher.gameObject.AddComponent<SquashAndStretch>();
		launcher.smokeParticles2 = launcher.rotatingPart.gameObject.AddComponent<ParticleSystem>();
		launcher.repulsorTip2 = Go("Repulsor Tip 2", launcher.transform);
		var first = Ball<Ball>("Ball 1", d.mainContainer.transform, 1f).gameObject.AddComponent<BallDuoPuffHide>();
		var second = Ball<Ball>("Ball 2", d.mainContainer.transform, 1f).gameObject.AddComponent<BallDuoPuffHide>();
		first.otherBall = second;
		second.otherBall = first;
	}

	/// <summary>A serve button whose press slides down to its stop.</summary>
	public static T Button<T>(string name, Transform parent) where T : BallLauncherButton
	{
		var go = Go(name, parent, 0f, 2.5f);
		var button = go.AddComponent<T>();
		button.animator = go.AddComponent<Animator>();
		button.yPosition = 2.5f;
		button.mainParent = Go("Main Parent", go.transform);
		button.copter = Go("Copter", button.mainParent.transform).transform;
		button.repulserLeft = Go("Repulser Left", go.transform);
		button.repulserRight = Go("Repulser Right", go.transform);
		button.moveSetting = new FrequencyAmplitude(1f, 0.1f);

		var press = Go("Press", button.mainParent.transform);
		var body = Body(press, 0f, true);
		Box(press, 1f, 0.3f);
		var slider = press.AddComponent<SliderJoint2D>();
		slider.angle = 90f;
		slider.limits = new JointTranslationLimits2D { min = -0.4f, max = 0f };
		slider.enabled = false;
		button.buttonCollider = press.AddComponent<BallLauncherButtonCollider>();
		button.buttonCollider.slider = slider;
		button.buttonCollider.rb2d = body;

		// The appear animation's event: the press comes back up and can be pushed.
		button.OnShow += () =>
		{
			press.transform.localPosition = Vector3.zero;
			slider.connectedAnchor = body.position;
			button.EnableButtonMechanism();
		};
		return button;
	}

	void BuildIntro()
	{
		var go = Go("Match Intro", root);
		var director = go.AddComponent<PlayableDirector>();
		director.duration = 20d;
		intro = go.AddComponent<MatchIntro>();
		intro.intro = director;
		intro.introTV = Go("Intro TV", root);
		var mixer = new AudioMixer();
		intro.introSnapshot = new AudioMixerSnapshot(mixer, "Intro");
		intro.defaultSnapshot = new AudioMixerSnapshot(mixer, "Default");
	}

	void BuildWinMenu()
	{
		var go = Go("Win Menu", root);
		go.AddComponent<Canvas>();
		winMenu = go.AddComponent<WinMenu>();
		winMenu.retryButton = Add<Button>("Retry", go.transform);
		winMenu.swapTeamButton = Add<Button>("Swap Teams", go.transform);
		winMenu.exitButton = Add<Button>("Exit", go.transform);
		var background = Go("Background", go.transform);
		background.AddComponent<Image>();
		winMenu.background = background.AddComponent<FadeAlphaImage>();
	}
}
