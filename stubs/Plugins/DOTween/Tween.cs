// Stand-in for DOTween's Tween: the common base of Tweener and Sequence; plays at once, waits its delay, loops, pauses, completes and is killed.
// Every tween eases out (quadratic), DOTween's default ease, as nothing in the game sets another.
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal Transform target;
		internal float duration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool autoKill = true;
		internal bool playing = true;
		internal bool complete;
		internal bool killed;

		private float delayLeft;
		private float elapsed;
		private int completedLoops;
		private bool started;

		internal Tween(Transform target, float duration)
		{
			this.target = target;
			this.duration = duration;
			TweenRunner.Add(this);
		}

		// reads the start values from the target when the tween really begins (after its delay)
		protected abstract void Startup();

		// puts the target where the tween is at t (0 = start values, 1 = end values)
		protected abstract void Apply(float t);

		internal void SetDelayTime(float value)
		{
			delay = value;
			if (!started)
			{
				delayLeft = value;
			}
		}

		internal void Advance(float deltaTime)
		{
			if (killed || !playing)
			{
				return;
			}
			if (target == null)
			{
				Kill();
				return;
			}
			if (delayLeft > 0)
			{
				delayLeft -= deltaTime;
				if (delayLeft > 0)
				{
					return;
				}
				deltaTime = -delayLeft;
				delayLeft = 0;
			}
			if (!started)
			{
				Startup();
				started = true;
			}
			if (duration <= 0)
			{
				Finish();
				return;
			}
			elapsed += deltaTime;
			while (elapsed >= duration)
			{
				if (loops != -1 && completedLoops + 1 >= loops)
				{
					Finish();
					return;
				}
				elapsed -= duration;
				completedLoops++;
			}
			Apply(LoopFraction(completedLoops, elapsed / duration));
		}

		internal void PlayOrRestart()
		{
			if (killed)
			{
				return;
			}
			if (complete)
			{
				complete = false;
				completedLoops = 0;
				elapsed = 0;
				delayLeft = delay;
				if (started && target != null)
				{
					Apply(0);
				}
			}
			playing = true;
		}

		internal void PauseTween()
		{
			if (!killed)
			{
				playing = false;
			}
		}

		internal void Kill()
		{
			killed = true;
			playing = false;
		}

		// a Yoyo loop going back plays the eased curve backwards
		private float LoopFraction(int loop, float t)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
			{
				t = 1 - t;
			}
			return t * (2 - t);
		}

		private void Finish()
		{
			int lastLoop = loops == -1 ? completedLoops : loops - 1;
			Apply(LoopFraction(lastLoop, 1));
			completedLoops = lastLoop + 1;
			elapsed = duration;
			playing = false;
			complete = true;
			if (autoKill)
			{
				Kill();
			}
		}

		internal static float Lerp(float from, float to, float t)
		{
			if (t <= 0)
			{
				return from;
			}
			if (t >= 1)
			{
				return to;
			}
			return from + (to - from) * t;
		}

		internal static float Snap(float value, bool snapping)
		{
			return snapping ? (float)System.Math.Round(value) : value;
		}
	}
}
