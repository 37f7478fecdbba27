// Stand-in for DOTween's tween settings: SetLoops, SetDelay and SetAutoKill, chained on the tween a shortcut returned.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		// loops: how many times the tween plays; -1 = for ever
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t == null)
			{
				return t;
			}
			if (loops < -1)
			{
				loops = -1;
			}
			else if (loops == 0)
			{
				loops = 1;
			}
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null)
			{
				t.SetDelayTime(delay);
			}
			return t;
		}

		public static T SetAutoKill<T>(this T t) where T : Tween
		{
			return SetAutoKill(t, true);
		}

		// autoKillOnCompletion false: the finished tween stays and Play() starts it over
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			if (t != null)
			{
				t.autoKill = autoKillOnCompletion;
			}
			return t;
		}
	}
}
