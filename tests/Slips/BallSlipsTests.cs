/*
 * Off makes inactive objects so each test can fill in fields before the components wake. The tests
 * check AnimatorHideable's states and hidden flag, and that GetActiveBall drops a destroyed ball.
 * They also check that the duo launcher's instant show turns on both tips. The copter must send a
 * ball back at 20, and the wall-toasts launcher must play one fire sound and launch at its force.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

namespace Slips
{
	// An inactive object: its components wake when it is activated, once the test has set their fields.
	static class Off
	{
		/// <summary>
		/// The returned object stays inactive, and callers call SetActive(true) once their fields
		/// are set.
		/// </summary>
		public static GameObject Make(string name, params Type[] types)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			foreach (Type t in types) go.AddComponent(t);
			return go;
		}
	}

	public class BallSlipsTests : World
	{
		[Fact]
		public void AnimatorHideablePlaysItsStatesAndReportsHidden()
		{
			GameObject go = Off.Make("TV", typeof(Animator));
			var anim = go.GetComponent<Animator>();
			// The Exit state lasts 0.5 s, so the object is still active after 0.4 s and switched
			// off by 0.6 s.
			anim.AddBehaviour(ScriptableObject.CreateInstance<AnimatorStateEventHolder>(), "Exit");
			anim.SetStateLength("Exit", 0.5f);
			var tv = go.AddComponent<AnimatorHideable>();
			go.SetActive(true);
			Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Enter"));
			Assert.False(tv.Hidden);

			tv.Hide();
			Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Exit"));
			Assert.True(tv.Hidden);
			Engine.Run(0.4f);
			Assert.True(go.activeSelf);
			Engine.Run(0.2f);
			Assert.False(go.activeSelf);

			tv.Show();
			Assert.True(go.activeSelf);
			Assert.False(tv.Hidden);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void GetActiveBallDropsADestroyedBallAndGivesTheNextOne()
		{
			var a = Arena.Build(1, false, false);
			var gone = Arena.Ball<Ball>("Gone", a.root, 0f);
			UnityEngine.Object.Destroy(gone.gameObject);
			Engine.Step(1f / 60f);
			// The destroyed ball sits at the front of Active, so GetActiveBall meets it first and
			// must remove it and return the arena's ball.
			Ball.Active.Insert(0, gone);
			Assert.Same(a.ball, Ball.GetActiveBall(false));
			Assert.DoesNotContain(gone, Ball.Active);
		}

		[Fact]
		public void DuoLauncherShowInstantShowsTheSecondTip()
		{
			GameObject go = Off.Make("Duo", typeof(Animator));
			var duo = go.AddComponent<BallLauncherDuo>();
			duo.animator = go.GetComponent<Animator>();
			duo.repulsor = new GameObject("Repulsor");
			duo.repulsorTip = new GameObject("Tip");
			duo.repulsorTip2 = new GameObject("Tip2");
			go.SetActive(true);

			// Hiding first turns the second tip off, so ShowInstant is seen turning it back on.
			duo.HideInstant();
			Assert.False(duo.repulsorTip2.activeSelf);
			duo.ShowInstant();
			Assert.True(duo.repulsorTip.activeSelf);
			Assert.True(duo.repulsorTip2.activeSelf);
		}

		[Fact]
		public void CopterKicksAwayABallThatHitsIt()
		{
			new GameObject("Copter", typeof(BoxCollider2D), typeof(BallLauncherButtonCopterForce));
			var ball = new GameObject("Ball", typeof(Rigidbody2D), typeof(CircleCollider2D));
			ball.layer = 12;
			ball.transform.position = new Vector3(-1.5f, 0f, 0f);
			var rb = ball.GetComponent<Rigidbody2D>();
			rb.gravityScale = 0f;
			// With no gravity and a speed of 5 rightward, the ball starts 1.5 left of the copter
			// and must be moving left at 20 after 0.3 s.
			rb.velocity = new Vector2(5f, 0f);

			Engine.Run(0.3f);
			Assert.Equal(-20f, rb.velocity.x, 3);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void WallToastsLauncherPlaysTheFireSoundOnce()
		{
			GameObject ballGo = Off.Make("Ball", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Ball));
			ballGo.GetComponent<Ball>().visual = new GameObject("Visual");
			ballGo.GetComponent<Rigidbody2D>().gravityScale = 0f;
			ballGo.SetActive(true);

			GameObject go = Off.Make("Launcher", typeof(AudioSource), typeof(BallLauncherSFX), typeof(SquashAndStretch), typeof(ParticleSystem));
			var sfx = go.GetComponent<BallLauncherSFX>();
			sfx.source = go.GetComponent<AudioSource>();
			sfx.fireBall = ScriptableObject.CreateInstance<AudioClipSet>();
			sfx.fireBall.clips = new[] { new AudioClip("fire", 1f) };
			var launcher = go.AddComponent<BallLauncherWallToastsCenter>();
			launcher.sfx = sfx;
			launcher.squashStretch = go.GetComponent<SquashAndStretch>();
			launcher.smokeParticles = go.GetComponent<ParticleSystem>();
			launcher.ballAnchor = go.transform;
			launcher.launchForce = 10f;
			// A 0.1 s delay inside a 0.3 s run allows exactly one shot, and the ball's speed must
			// equal the launch force of 10.
			launcher.fireDelay = 0.1f;
			launcher.disappearTimer = 5f;
			go.SetActive(true);

			launcher.fireLeft = true;
			Engine.Run(0.3f);
			Assert.Equal(1, sfx.source.oneShotCount);
			Assert.Equal(10f, ballGo.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
			Assert.Empty(Engine.Errors);
		}
	}
}
