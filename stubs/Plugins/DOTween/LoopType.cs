// Stand-in for DOTween's LoopType: Restart starts each loop over, Yoyo plays every other loop backwards.
namespace DG.Tweening
{
	public enum LoopType
	{
		Restart,
		Yoyo
	}
}
