/*
 * Checks that the ice rink's wind starts from either side in matches after the first. One rink
 * starts and is destroyed first. Six more rinks, seeded 0 to 5, each start, receive the fire-ball
 * event and run 0.1 s. Whether each animator is in the LeftSide state must come out both true and
 * false.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

namespace Slips
{
	public class ArenaSlipsTests : World
	{
		static MatchVariantIceRink MakeIceRink()
		{
			GameObject go = Off.Make("IceRink", typeof(Animator), typeof(ParticleSystem));
			var rink = go.AddComponent<MatchVariantIceRink>();
			rink.windAnimator = rink.animIntro = go.GetComponent<Animator>();
			rink.snowParticle = go.GetComponent<ParticleSystem>();
			rink.terrain = go.transform;
			rink.probabilities = ScriptableObject.CreateInstance<Variants.ProbaBlock>();
			// Fixed 0.05 s wait and wind durations put the wind's start inside each rink's 0.1 s
			// run.
			rink.waitDuration = rink.windDuration = new MinMax(0.05f, 0.05f);
			go.SetActive(true);
			return rink;
		}

		[Fact]
		public void IceRinkWindStartsFromEitherSideInLaterMatches()
		{
			MatchVariantIceRink first = MakeIceRink();
			first.StartVariant();
			UnityEngine.Object.Destroy(first.gameObject);
			var sides = new HashSet<bool>();
			for (int seed = 0; seed < 6; seed++)
			{
				Random.InitState(seed);
				MatchVariantIceRink rink = MakeIceRink();
				rink.StartVariant();
				Match.FireBall.Raise();
				Engine.Run(0.1f);
				sides.Add(rink.windAnimator.GetCurrentAnimatorStateInfo(0).IsName("LeftSide"));
				UnityEngine.Object.Destroy(rink.gameObject);
				// The step lets the pending destroy finish before the next rink is built.
				Engine.Step(0.02f);
			}
			Assert.Equal(2, sides.Count);
			Assert.Empty(Engine.Errors);
		}
	}
}
