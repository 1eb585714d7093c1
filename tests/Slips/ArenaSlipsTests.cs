using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

namespace Slips
{
	public class ArenaSlipsTests : World
	{
		static T Make<T>(string name) where T : Component => new GameObject(name, typeof(T)).GetComponent<T>();

		[Fact]
		public void BreakingSlabShowsEveryDamagedLook()
		{
			Random.InitState(3);
			GameObject go = Off.Make("Slab", typeof(BoxCollider2D), typeof(ParticleSystem), typeof(AudioSource));
			var slab = go.AddComponent<BreakingSlab>();
			slab.woodSlabs = Enumerable.Range(0, 5).Select(i => new GameObject("Wood" + i)).ToArray();
			slab.col2D = go.GetComponent<BoxCollider2D>();
			slab.explode = go.GetComponent<ParticleSystem>();
			slab.audioSource = go.GetComponent<AudioSource>();
			go.SetActive(true);

			var seen = new SortedSet<int>();
			for (int n = 0; n < 12; n++)
			{
				for (int hit = 0; hit < 2; hit++)
				{
					Engine.Run(0.25f);
					slab.TakeDamage();
					seen.Add(Array.FindIndex(slab.woodSlabs, w => w.activeSelf));
				}
				go.SetActive(false);
				go.SetActive(true);
			}
			Assert.Equal(new[] { 1, 2, 3, 4 }, seen);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void FallWallPushesEach3DToastOnce()
		{
			GameObject go = Off.Make("FallWall");
			var wall = go.AddComponent<FallWallManager>();
			wall.toasts2D = new[] { Make<Rigidbody2D>("Toast2D"), Make<Rigidbody2D>("Toast2D") };
			foreach (var t in wall.toasts2D) t.gravityScale = 0f;
			wall.toasts3DL = new[] { Make<Rigidbody>("ToastL") };
			wall.toasts3DR = new[] { Make<Rigidbody>("ToastR") };
			wall.forceMultiplier = new MinMax(1f, 2f);
			go.SetActive(true);
			Engine.Step(0.02f);
			foreach (var t in wall.toasts2D) t.transform.position += Vector3.right;

			// The 3D bodies keep no velocity here: each impulse draws its multiplier once.
			Random.InitState(5);
			Random.Range(1f, 2f);
			Random.Range(1f, 2f);
			float afterOneImpulseEach = Random.value;
			Random.InitState(5);
			Engine.Step(0.02f);
			Assert.Equal(afterOneImpulseEach, Random.value);
			Assert.False(wall.toasts3DL[0].isKinematic);
		}

		[Fact]
		public void ElectricSlabStoppedMidArcReleasesThePinnedBodies()
		{
			GameObject go = Off.Make("Electric");
			var v = go.AddComponent<MatchVariantElectricSlab>();
			var mat = new Material((Shader)null);
			v.mainContainer = new GameObject("Container");
			v.prop = Make<MeshRenderer>("Prop");
			v.prop.sharedMaterials = new[] { mat, mat, mat, mat };
			v.slabs = new[] { Make<MeshRenderer>("Slab") };
			v.slabs[0].sharedMaterials = new[] { mat, mat };
			v.slabs[0].transform.position = new Vector3(0f, -5f, 0f);
			v.spark = Make<ParticleSystem>("Spark");
			v.electricArc = Make<LineRenderer>("Arc");
			v.ancorStartPos = new GameObject("Anchor").transform;
			v.ancorStartPos.position = new Vector3(0f, 5f, 0f);
			v.railTimeTravel = 1f;
			v.arcDuration = 5f;
			v.randomWaitTime = new MinMax(0.1f, 0.1f);
			v.probabilities = ScriptableObject.CreateInstance<Variants.ProbaBlock>();
			go.SetActive(true);
			var toaster = Make<Rigidbody2D>("Toaster");
			toaster.gameObject.AddComponent<BoxCollider2D>();
			toaster.gameObject.layer = 9;
			toaster.gravityScale = 0f;

			v.StartVariant();
			Match.FireBall.Raise();
			Engine.Run(3f);
			toaster.position = new Vector2(2f, 0f);
			Engine.Run(0.1f);
			Assert.Equal(0f, toaster.position.x);

			v.StopVariant();
			toaster.position = new Vector2(2f, 0f);
			Engine.Run(0.1f);
			Assert.Equal(2f, toaster.position.x);
			Assert.Empty(Engine.Errors);
		}

		static MatchVariantIceRink MakeIceRink()
		{
			GameObject go = Off.Make("IceRink", typeof(Animator), typeof(ParticleSystem));
			var rink = go.AddComponent<MatchVariantIceRink>();
			rink.windAnimator = rink.animIntro = go.GetComponent<Animator>();
			rink.snowParticle = go.GetComponent<ParticleSystem>();
			rink.terrain = go.transform;
			rink.probabilities = ScriptableObject.CreateInstance<Variants.ProbaBlock>();
			rink.waitDuration = rink.windDuration = new MinMax(0.05f, 0.05f);
			go.SetActive(true);
			return rink;
		}

		[Theory]
		[InlineData(Side.Left, -2f)]
		[InlineData(Side.Right, 2f)]
		public void IceRinkReleasePushesTowardTheSlotSide(Side side, float velocityX)
		{
			MatchVariantIceRink rink = MakeIceRink();
			GameObject go = Off.Make("Toaster", typeof(Rigidbody2D));
			go.GetComponent<Rigidbody2D>().gravityScale = 0f;
			var toaster = go.AddComponent<ToasterBase>();
			var slot = Make<ToasterSlotButton>("Slot");
			slot.slotSide = side;
			toaster.leftSlot = toaster.rightSlot = slot;
			slot.toaster = toaster;
			go.SetActive(true);
			toaster.slotReleaseActions.Add(rink);
			toaster.UpdateInterfaces();

			slot.Press();
			Engine.Run(0.7f);
			slot.Release();
			Assert.Equal(velocityX, toaster.rb2d.velocity.x, 3);
			Assert.Empty(Engine.Errors);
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
				Engine.Step(0.02f);
			}
			Assert.Equal(2, sides.Count);
			Assert.Empty(Engine.Errors);
		}
	}
}
