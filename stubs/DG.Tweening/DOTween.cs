// Stand-in for DOTween's manager (the DOTween library is not available here): runs the stand-in's
// tweens on the stand-in's frames (StandIn.Engine.Updated) with scaled time, and drops them all when
// the stand-in engine resets.
using System.Collections.Generic;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		static DOTween()
		{
			StandIn.Engine.Updated += Update;
			StandIn.Engine.Resetting += running.Clear;
		}

		/// <summary>Nothing to set up here; kept because the game calls it once at level start.</summary>
		public static void Init()
		{
		}

		internal static void Add(Tween tween)
		{
			running.Add(tween);
		}

		/// <summary>deltaTime is the frame's scaled time.</summary>
		static void Update(float deltaTime)
		{
			foreach (Tween tween in running.ToArray())
			{
				if (!tween.Advance(deltaTime)) running.Remove(tween);
			}
		}
	}
}
