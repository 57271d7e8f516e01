// Stand-in for HOTween's EaseType: the easing curves src names.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear, EaseOutQuad, EaseInOutQuad, EaseOutSine, EaseInOutSine, EaseOutBack, EaseOutBounce,
		EaseOutCirc, EaseOutElastic, EaseOutExpo
	}
}
