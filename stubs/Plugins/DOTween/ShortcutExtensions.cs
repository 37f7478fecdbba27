// Stand-in for DOTween's transform shortcuts: DOMoveX, DOMoveY, DOJump and DORotate create a tween that starts playing at once.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new MoveAxisTweener(target, 0, endValue, duration, snapping);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new MoveAxisTweener(target, 1, endValue, duration, snapping);
		}

		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return new Sequence(target, endValue, jumpPower, numJumps, duration, snapping);
		}

		// a 2D end point leaves the transform's z where it is
		public static Sequence DOJump(this Transform target, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Vector3 end = new Vector3(endValue.x, endValue.y, target.position.z);
			return new Sequence(target, end, jumpPower, numJumps, duration, snapping);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new RotateTweener(target, endValue, duration, mode);
		}
	}
}
