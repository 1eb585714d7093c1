/*
 * Tests how variant modifiers set toaster scale and starting toasts. A "small" variant halves the
 * toasters and starts with no toasts. A classic variant played next restores full size and gives
 * each toaster one toast in its left slot. A second test checks that a variant with the dome set
 * to On shows the terrain dome.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace VariantTests
{
	public class VariantModifiersTests : World
	{
		[Fact]
		public void ThePointsVariantDrawsTheToasterSizeAndTheToastsInTheSlots()
		{
			// The seed is fixed and Classic has probability 0, so the first draw always picks
			// Small.
			Random.InitState(7);
			var a = Arena.Build(2, false, false);
			var small = a.AddVariant<MatchVariant>("Small", setup: x =>
			{
				x.modifiers.classic = x.modifiers.toasts = false;
				x.modifiers.small = true;
			});
			var classic = a.AddVariant<MatchVariant>("Classic", probability: 0f);
			Engine.Step(1f / 60f);
			Assert.Same(small, MatchVariant.Current);
			// While Small runs, the scale is 0.5 and there are no toasts.
			Assert.Equal((0.5f, false), (VariantModifiers.CurrentScale, VariantModifiers.CurrentHasToasts));
			Assert.All(Toaster.Currents, t => Assert.Equal(Vector3.one * 0.5f, t.transform.localScale));
			Engine.Run(0.1f);
			Assert.Empty(Toast.Active);

			// Stopping Small returns the scale and every toaster to 1.
			Rig.Stopped(a, small);
			Assert.Equal(1f, VariantModifiers.CurrentScale);
			Assert.All(Toaster.Currents, t => Assert.Equal(Vector3.one, t.transform.localScale));

			// Classic size on the first points; teammates share two toasts, one in each left slot.
			a.handler.PlayVariant(classic);
			Engine.Run(0.1f);
			Assert.Equal((1f, true), (VariantModifiers.CurrentScale, VariantModifiers.CurrentHasToasts));
			Assert.Equal(2, Toaster.Currents.Count);
			// With two toasters, each holds a toast only in its left slot.
			Assert.All(Toaster.Currents, t => Assert.True(t.leftSlot.ejector.hasObject && !t.rightSlot.ejector.hasObject));
			Assert.Equal(2, Toast.Active.Count);
			Assert.All(Toast.Active, toast => Assert.Equal(Vector3.one, toast.transform.localScale));
			// No engine errors may be logged during the whole run.
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AVariantSetToShowTheDomeShowsItUntilItStops()
		{
			var a = Rig.Start<MatchVariant>(out var v, (_, x) => x.dome = AnimVisibleState.On);
			// The dome must not be hidden and must be active while the variant runs.
			Assert.False(a.terrain.dome.Hidden);
			Assert.True(a.terrain.dome.gameObject.activeSelf);
			Rig.Stopped(a, v);
		}
	}
}
