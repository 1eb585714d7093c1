// Stand-in for DOTween's tween objects (the DOTween library is not available here): a float moved from
// the value read at the tween's first update to the end value over the duration, with the stand-in's
// default ease (out-quad), ending exactly at the end value. A tween whose target is destroyed stops.
using System;

namespace DG.Tweening
{
	public abstract class Tween
	{
		/// <summary>Moves the tween on by deltaTime; false once it is over.</summary>
		internal abstract bool Advance(float deltaTime);
	}

	public abstract class Tweener : Tween
	{
	}

	internal sealed class FloatTweener : Tweener
	{
		readonly UnityEngine.Object target;
		readonly Func<float> getter;
		readonly Action<float> setter;
		readonly float endValue;
		readonly float duration;
		float startValue;
		float elapsed;
		bool started;

		internal FloatTweener(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			DOTween.Add(this);
		}

		internal override bool Advance(float deltaTime)
		{
			if (target == null) return false;
			if (!started)
			{
				startValue = getter();
				started = true;
			}
			elapsed += deltaTime;
			if (elapsed >= duration)
			{
				setter(endValue);
				return false;
			}
			float t = elapsed / duration;
			float eased = t * (2f - t);
			setter(startValue + (endValue - startValue) * eased);
			return true;
		}
	}
}
