// Stand-in for DOTween's Ease: the easing curves src names.
namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, InOutSine }
}
