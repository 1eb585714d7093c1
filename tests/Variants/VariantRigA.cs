using System;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantsA
{
	// The host's arena with one variant whose own parts are set before its Awake (as the inspector
	// does): the first frame's point draws it and MatchVariantHandler.PlayVariant starts it.
	static class RigA
	{
		public static Arena Start<T>(out T v, Action<T> setup, int players = 4) where T : MatchVariant
		{
			UnityEngine.Random.InitState(11);
			var a = Arena.Build(players, false, false);
			v = a.AddVariant(typeof(T).Name, setup: setup);
			Engine.Step(1f / 60f);
			Assert.Same(v, MatchVariant.Current);
			return a;
		}

		// What every StopVariant gives back: no current variant, its container off, slab, ceiling and
		// doors of the arena on, toasters at their spawn.
		public static void Stopped(Arena a, MatchVariant v)
		{
			MatchVariantHandler.StopCurrentVariant();
			Engine.Step(1f / 60f);
			Assert.Null(MatchVariant.Current);
			Assert.False(v.mainContainer.activeSelf);
			Assert.True(a.terrain.classicGroundSlab.gameObject.activeSelf && a.terrain.defaultCeiling.gameObject.activeSelf);
			Assert.True(a.doors.gameObject.activeSelf && a.ball.gameObject.activeSelf);
			Assert.True(a.launcher.gameObject.activeSelf && a.button.gameObject.activeSelf);
			Assert.Equal(a.map.spawnPoints.leftTeam[0].point.position.x, a.toasters[0].transform.position.x, 3);
			Assert.Empty(Engine.Errors);
		}

		public static T Part<T>(MatchVariant v, string name, float x = 0f, float y = 0f, int layer = 0) where T : Component
		{
			return Add<T>(name, v.mainContainer.transform, x, y, layer);
		}

		public static Material Mat() => new Material((Shader)null);

		public static AnimatorHideable Hideable(MatchVariant v, string name)
		{
			var go = Go(name, v.mainContainer.transform);
			go.AddComponent<Animator>();
			var hideable = go.AddComponent<AnimatorHideable>();
			hideable.startingState = AnimVisibleState.Off;
			return hideable;
		}

		// A ball of the variant's own: layer Ball, no gravity, a visual child.
		public static T Ball<T>(MatchVariant v, string name, float x = 0f, float y = 3f) where T : Ball
		{
			var go = Go(name, v.mainContainer.transform, x, y, Parts.Ball);
			Body(go, 0f);
			go.AddComponent<CircleCollider2D>().radius = 0.4f;
			var go2 = Go("Visual", go.transform);
			var ball = go.AddComponent<T>();
			ball.visual = go2;
			return ball;
		}

		public static void Run(float seconds) => Engine.Run(seconds);
	}
}
