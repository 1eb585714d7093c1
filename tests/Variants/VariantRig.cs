using System;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	// The host's arena with one variant whose own parts are set before its Awake (as the inspector
	// does): the first frame's point draws it and MatchVariantHandler.PlayVariant starts it.
	static class Rig
	{
		public static Arena Start<T>(out T v, Action<Arena, T> setup, int players = 4, int seed = 11) where T : MatchVariant
		{
			UnityEngine.Random.InitState(seed);
			var a = Arena.Build(players, false, false);
			v = a.AddVariant<T>(typeof(T).Name, setup: x => setup(a, x));
			Engine.Step(1f / 60f);
			Assert.Same(v, MatchVariant.Current);
			return a;
		}

		// What every StopVariant gives back: no current variant, its container off, slab, ceiling,
		// colliders and doors of the arena on, toasters at their spawn (a lone one halfway between two).
		public static void Stopped(Arena a, MatchVariant v)
		{
			MatchVariantHandler.StopCurrentVariant();
			Engine.Step(1f / 60f);
			Assert.Null(MatchVariant.Current);
			Assert.False(v.mainContainer.activeSelf);
			Assert.True(a.terrain.classicGroundSlab.gameObject.activeSelf && a.terrain.defaultCeiling.gameObject.activeSelf);
			Assert.True(a.terrain.dome.Hidden);
			Assert.True(a.terrain.groundCollider.enabled && a.terrain.ceilingCollider.enabled);
			Assert.True(a.doors.gameObject.activeSelf && a.ball.gameObject.activeSelf);
			Assert.True(a.launcher.gameObject.activeSelf && a.button.gameObject.activeSelf);
			var spawns = a.map.spawnPoints.leftTeam;
			float x = a.configs[1].joined ? spawns[0].point.position.x : (spawns[0].point.position.x + spawns[1].point.position.x) / 2f;
			Assert.Equal(x, a.toasters[0].transform.position.x, 3);
			Assert.Empty(Engine.Errors);
		}

		public static T Part<T>(MatchVariant v, string name, float x = 0f, float y = 0f, int layer = 0) where T : Component
		{
			return Add<T>(name, v.mainContainer.transform, x, y, layer);
		}

		public static Material Mat() => new Material((Shader)null);

		public static AnimatorHideable Hideable(MatchVariant v, string name) => Arena.Hideable(name, v.mainContainer.transform, AnimVisibleState.Off);

		// A ball of the variant's own: no gravity.
		public static T Ball<T>(MatchVariant v, string name) where T : Ball => Arena.Ball<T>(name, v.mainContainer.transform, 0f);

		public static MeshRenderer Renderer(Transform parent, string name, int slots, float x = 0f, float y = 0f)
		{
			var r = Add<MeshRenderer>(name, parent, x, y);
			r.sharedMaterials = new Material[slots];
			return r;
		}

		// Exit events for a state, as the holder sits on that state in the animator controller.
		public static Animator Animator(GameObject go, string exitState)
		{
			var animator = go.AddComponent<Animator>();
			animator.AddBehaviour(ScriptableObject.CreateInstance<AnimatorStateEventHolder>(), exitState);
			return animator;
		}

		public static void Run(float seconds) => Engine.Run(seconds);
	}
}
