// Stand-in for DOTween's ShortcutExtensions: the Transform tweens src starts.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Complete and snapping are ignored. In DOTween, DOKill(true) first completes the tweens, and
	/// snapping rounds the tweened values to integers.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, false, endValue, duration, true, true, true);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, false, new Vector3(endValue, 0f, 0f), duration, true, false, false);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, false, new Vector3(0f, endValue, 0f), duration, false, true, false);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, true, endValue, duration, true, true, true);
		}

		/// <summary>Stops the target's tweens where they are; returns how many.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return Tween.Kill(target);
		}
	}
}
