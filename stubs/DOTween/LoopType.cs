// Stand-in for DOTween's LoopType: how a looping tween starts its next cycle.
namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo }
}
