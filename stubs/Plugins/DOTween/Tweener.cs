// Stand-in for DOTween's Tweener: a tween of one value of a transform (a position axis, or its rotation).
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tweener : Tween
	{
		internal Tweener(Transform target, float duration) : base(target, duration)
		{
		}
	}

	internal sealed class MoveAxisTweener : Tweener
	{
		private readonly int axis;
		private readonly float endValue;
		private readonly bool snapping;
		private float startValue;

		internal MoveAxisTweener(Transform target, int axis, float endValue, float duration, bool snapping) : base(target, duration)
		{
			this.axis = axis;
			this.endValue = endValue;
			this.snapping = snapping;
		}

		protected override void Startup()
		{
			Vector3 position = target.position;
			startValue = axis == 0 ? position.x : position.y;
		}

		protected override void Apply(float t)
		{
			float value = Snap(Lerp(startValue, endValue, t), snapping);
			Vector3 position = target.position;
			if (axis == 0)
			{
				target.position = new Vector3(value, position.y, position.z);
			}
			else
			{
				target.position = new Vector3(position.x, value, position.z);
			}
		}
	}

	internal sealed class RotateTweener : Tweener
	{
		private readonly Vector3 endValue;
		private readonly RotateMode mode;
		private float startX, startY, startZ;
		private float changeX, changeY, changeZ;

		internal RotateTweener(Transform target, Vector3 endValue, float duration, RotateMode mode) : base(target, duration)
		{
			this.endValue = endValue;
			this.mode = mode;
		}

		protected override void Startup()
		{
			Vector3 start = target.rotation.eulerAngles;
			startX = start.x;
			startY = start.y;
			startZ = start.z;
			changeX = Change(startX, endValue.x);
			changeY = Change(startY, endValue.y);
			changeZ = Change(startZ, endValue.z);
		}

		protected override void Apply(float t)
		{
			if (t >= 1)
			{
				target.rotation = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
				return;
			}
			target.rotation = Quaternion.Euler(startX + changeX * t, startY + changeY * t, startZ + changeZ * t);
		}

		// Fast turns the short way round (at most 180 degrees); FastBeyond360 turns all the way to the angle asked for
		private float Change(float from, float to)
		{
			float change = to - from;
			if (mode == RotateMode.Fast)
			{
				change = ((change % 360f) + 540f) % 360f - 180f;
			}
			return change;
		}
	}
}
