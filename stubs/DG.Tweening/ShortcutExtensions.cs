// Stand-in for DOTween's shortcut extensions (the DOTween library is not available here): the two
// moves the game starts, run by the stand-in's DOTween over the stand-in's time.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return new FloatTweener(target, () => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				p.y = y;
				target.localPosition = p;
			}, endValue, duration);
		}

		public static Tweener DOMoveY(this Rigidbody2D target, float endValue, float duration)
		{
			return new FloatTweener(target, () => target.position.y, y =>
			{
				target.position = new Vector2(target.position.x, y);
			}, endValue, duration);
		}
	}
}
