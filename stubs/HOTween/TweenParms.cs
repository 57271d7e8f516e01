// Stand-in for HOTween's TweenParms: the chained settings of a HOTween.To call.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal class PropSpec
		{
			internal string name;
			internal object endValue;
			internal bool relative;
		}

		internal readonly List<PropSpec> props = new List<PropSpec>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal string id;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallback onStepComplete;

		/// <summary>Tweens the property or field called name of the target to endValue.</summary>
		public TweenParms Prop(string name, object endValue)
		{
			return Prop(name, endValue, false);
		}

		/// <summary>With isRelative, endValue is added to the value the property has when the tween starts.</summary>
		public TweenParms Prop(string name, object endValue, bool isRelative)
		{
			props.Add(new PropSpec { name = name, endValue = endValue, relative = isRelative });
			return this;
		}

		public TweenParms Prop(string name, ABSTweenPlugin plugin)
		{
			return Prop(name, plugin, false);
		}

		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms Id(string tweenId) { id = tweenId; return this; }

		/// <summary>Number of cycles in all (-1: forever).</summary>
		public TweenParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
		public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback) { onStepComplete = callback; return this; }
	}
}
