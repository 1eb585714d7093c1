using System;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantsB
{
	// The host's arena with one variant and its own parts (set up before its Awake, as the inspector
	// does); the first frame's point draws it and MatchVariantHandler.PlayVariant starts it.
	static class RigB
	{
		public static Arena Start<T>(out T v, Action<Arena, T> setup, int players = 1) where T : MatchVariant
		{
			UnityEngine.Random.InitState(7);
			var a = Arena.Build(players, false, false);
			v = a.AddVariant<T>(typeof(T).Name, setup: x => setup(a, x));
			Engine.Step(1f / 60f);
			Assert.Same(v, MatchVariant.Current);
			return a;
		}

		// What StopVariant gives back: no current variant, its container off, the arena's pieces on.
		public static void Stopped(Arena a, MatchVariant v)
		{
			MatchVariantHandler.StopCurrentVariant();
			Engine.Step(1f / 60f);
			Assert.Null(MatchVariant.Current);
			Assert.False(v.mainContainer.activeSelf);
			Assert.True(a.terrain.classicGroundSlab.gameObject.activeSelf);
			Assert.True(a.terrain.groundCollider.enabled && a.terrain.ceilingCollider.enabled);
			Assert.True(a.launcher.gameObject.activeSelf && a.button.gameObject.activeSelf && a.ball.gameObject.activeSelf);
			Assert.Empty(Engine.Errors);
		}

		public static T Part<T>(MatchVariant v, string name, float x = 0f, float y = 0f, int layer = 0) where T : Component
		{
			return Add<T>(name, v.mainContainer.transform, x, y, layer);
		}

		public static Material Mat() => new Material((Shader)null);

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
	}
}
