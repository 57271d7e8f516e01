// Stand-in for DOTween's Tween: timing, loops and easing of a tween, stepped by the stand-in player loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		static readonly List<Tween> running = new List<Tween>();
		static bool hooked;

		internal Ease ease = Ease.OutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool relative;
		internal bool killed;
		internal readonly float duration;
		float elapsed;
		bool started;

		protected Tween(float duration)
		{
			this.duration = duration;
			if (!hooked)
			{
				hooked = true;
				EngineLoop.frameTick += Update;
			}
			running.Add(this);
		}

		/// <summary>The object whose tweens DOKill stops.</summary>
		internal abstract Object Target { get; }
		/// <summary>Takes the start value, when the delay is over.</summary>
		protected abstract void Setup();
		/// <summary>Sets the value for t between 0 (start) and 1 (end).</summary>
		protected abstract void Apply(float t);

		internal static int Kill(Object target)
		{
			int n = 0;
			foreach (Tween t in running.ToArray())
			{
				if (t.Target != target) continue;
				t.killed = true;
				running.Remove(t);
				n++;
			}
			return n;
		}

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in running.ToArray())
			{
				if (t.killed) continue;
				if (t.Target == null || !t.Step(dt))
				{
					t.killed = true;
					running.Remove(t);
				}
			}
		}

		bool Step(float dt)
		{
			elapsed += dt;
			if (elapsed < delay) return true;
			if (!started)
			{
				started = true;
				Setup();
			}
			if (duration <= 0f)
			{
				Apply(1f);
				return false;
			}
			float time = elapsed - delay;
			int cycle = (int)(time / duration);
			if (loops >= 0 && cycle >= loops)
			{
				Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
				return false;
			}
			float t = (time - cycle * duration) / duration;
			if (loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1f - t;
			Apply(Eased(t));
			return true;
		}

		float Eased(float t)
		{
			if (ease == Ease.Linear) return t;
			if (ease == Ease.InOutSine) return (float)(0.5 - 0.5 * System.Math.Cos(t * System.Math.PI));
			return 1f - (1f - t) * (1f - t);
		}
	}
}
