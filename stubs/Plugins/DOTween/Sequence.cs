// Stand-in for DOTween's Sequence, as DOJump returns it: the transform hops numJumps arcs of height jumpPower while it moves to the end point.
using UnityEngine;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		private readonly Vector3 endValue;
		private readonly float jumpPower;
		private readonly int numJumps;
		private readonly bool snapping;
		private Vector3 startValue;

		internal Sequence(Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping) : base(target, duration)
		{
			this.endValue = endValue;
			this.jumpPower = jumpPower;
			this.numJumps = numJumps < 1 ? 1 : numJumps;
			this.snapping = snapping;
		}

		protected override void Startup()
		{
			startValue = target.position;
		}

		protected override void Apply(float t)
		{
			float hop = 0;
			if (t > 0 && t < 1)
			{
				float along = t * numJumps;
				float phase = along - (float)System.Math.Floor(along);
				hop = jumpPower * 4f * phase * (1f - phase);
			}
			float x = Snap(Lerp(startValue.x, endValue.x, t), snapping);
			float y = Snap(Lerp(startValue.y, endValue.y, t) + hop, snapping);
			float z = Snap(Lerp(startValue.z, endValue.z, t), snapping);
			target.position = new Vector3(x, y, z);
		}
	}
}
