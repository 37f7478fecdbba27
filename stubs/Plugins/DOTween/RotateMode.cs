// Stand-in for DOTween's RotateMode: Fast turns the short way, FastBeyond360 turns the whole angle asked for (more than a full turn).
namespace DG.Tweening
{
	public enum RotateMode
	{
		Fast,
		FastBeyond360
	}
}
