// Stand-in for HOTween's HOTween: starts and kills tweens, driven by the stand-in player loop.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static bool hooked;

		/// <summary>Tweens the named members of target (TweenParms.Prop) over duration seconds, from the next frame.</summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (!hooked)
			{
				hooked = true;
				EngineLoop.frameTick += Update;
			}
			Tweener t = new Tweener(target, duration, parms);
			tweens.Add(t);
			return t;
		}

		/// <summary>Stops every tween with this id where it is, without callbacks; returns how many.</summary>
		public static int Kill(string id)
		{
			int n = 0;
			for (int i = tweens.Count - 1; i >= 0; i--)
			{
				if (tweens[i].id != id) continue;
				tweens[i].killed = true;
				tweens.RemoveAt(i);
				n++;
			}
			return n;
		}

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tweener t in tweens.ToArray())
			{
				if (t.killed) continue;
				if (t.TargetGone || !t.Step(dt))
				{
					t.killed = true;
					tweens.Remove(t);
				}
			}
		}
	}
}
