// Stand-in for HOTween's ABSTweenPlugin: base of the plug-ins passed to TweenParms.Prop.
namespace Holoville.HOTween.Plugins
{
	public abstract class ABSTweenPlugin
	{
	}
}
