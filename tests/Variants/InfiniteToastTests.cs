/*
 * Tests the infinite toast variant with a cap of two toasts. Releasing an empty slot spawns a
 * toast above that slot's ejector, and a spawn at the cap removes the oldest toast. Release drives
 * one slot and Above gives the expected spawn point. After the stop, the variant's ghosts are gone
 * and a release spawns nothing more.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class InfiniteToastTests : World
	{
		/// <summary>
		/// Holds the action for 0.3 s and releases it, then runs 0.1 s more so the spawn happens
		/// before the caller checks.
		/// </summary>
		static void Release(Arena a, int action)
		{
			a.Player(0).StandInHold(action);
			Engine.Run(0.3f);
			a.Player(0).StandInRelease(action);
			Engine.Run(0.1f);
		}

		/// <summary>
		/// The spawn point is half a unit along the ejector's own up axis, given in world space.
		/// </summary>
		static Vector3 Above(ToasterSlotButton slot) => slot.ejector.transform.TransformPoint(Vector3.up * 0.5f);

		/// <summary>
		/// The returned object sits under an inactive holder, so it stays inactive in the
		/// hierarchy, as a prefab would.
		/// </summary>
		static GameObject Prefab(string name)
		{
			var holder = Go(name + " (prefab)");
			holder.SetActive(false);
			return Go(name, holder.transform);
		}

		[Fact]
		public void ReleasingAnEmptySlotSpawnsToastUpToTheLimit()
		{
			var a = Rig.Start<MatchVariantInfiniteToast>(out var v, (_, x) =>
			{
				// With the toasts modifier off, the match starts with no toasts, so every toast
				// seen here comes from a release.
				x.modifiers.toasts = false;
				x.maxToastLimit = 2;
				var ghost = Prefab("Toast Ghost");
				ghost.AddComponent<ToastGhost>().color = ghost.AddComponent<ToastGhostColor>();
				x.toastGhost = ghost;
				x.magicSparkle = Prefab("Magic Sparkle");
				x.magicSparkle.AddComponent<ParticleLauncher>().items = new ParticleLauncherItem[0];
				x.appearPuff = Rig.Part<ParticleSystem>(x, "Appear Puff");
				x.disappearPuff = Rig.Part<ParticleSystem>(x, "Disappear Puff");
				x.tv = Rig.Part<Animator>(x, "TV").gameObject.AddComponent<AnimatorHideable>();
				x.powerUpSource = x.tv.gameObject.AddComponent<AudioSource>();
				Silent(x);
			}, 1, 7);
			var t = a.toasters[0];
			// Freezing the toaster keeps the spawn points fixed between releases. The test then
			// moves it only by setting its position.
			t.rb2d.constraints = RigidbodyConstraints2D.FreezeAll;
			Assert.Empty(Toast.Active);
			Assert.Equal(2, Object.FindObjectsOfType<ToastGhost>().Length);

			// Each empty slot released pops a toast half a unit above it.
			Release(a, MyInputs.Left);
			Release(a, MyInputs.Right);
			Assert.Equal(2, Toast.Active.Count);
			Vector3 oldLeft = Above(t.leftSlot), right = Above(t.rightSlot);
			Assert.All(new[] { oldLeft, right }, p => Assert.Contains(Toast.Active, toast => toast.transform.position == p));

			// At the limit the oldest toast makes way for the new one.
			t.rb2d.position += Vector2.right * 2f;
			Release(a, MyInputs.Left);
			Assert.Equal(2, Toast.Active.Count);
			// Toast.Active is checked in spawn order: the old right toast, then the new left one.
			Assert.Equal(new[] { right, Above(t.leftSlot) }, Toast.Active.Select(toast => toast.transform.position));

			Rig.Stopped(a, v);
			Assert.Empty(Object.FindObjectsOfType<ToastGhost>());
			// The variant has removed itself from the slot release actions, so the last release
			// leaves the count at 2.
			Assert.DoesNotContain(v, t.slotReleaseActions);
			Release(a, MyInputs.Right);
			Assert.Equal(2, Toast.Active.Count);
		}
	}
}
