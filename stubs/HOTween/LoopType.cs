// Stand-in for HOTween's LoopType: how a looping tween starts its next cycle.
namespace Holoville.HOTween
{
	public enum LoopType { Restart, Yoyo, YoyoInverse }
}
