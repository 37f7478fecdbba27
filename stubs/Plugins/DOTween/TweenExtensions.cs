// Stand-in for DOTween's tween controls: Play, Pause and IsPlaying; a null or killed tween is left alone, as DOTween does.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		// plays a paused tween on; a finished tween that was not killed starts over
		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null)
			{
				t.PlayOrRestart();
			}
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null)
			{
				t.PauseTween();
			}
			return t;
		}

		public static bool IsPlaying(this Tween t)
		{
			return t != null && t.playing && !t.killed;
		}
	}
}
