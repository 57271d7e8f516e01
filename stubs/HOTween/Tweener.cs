// Stand-in for HOTween's Tweener: one running HOTween.To, stepped over simulated time.
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		/// <summary>One tweened member of the target, with the values taken when the tween starts.</summary>
		class PropRun
		{
			internal PropertyInfo property;
			internal FieldInfo field;
			internal TweenParms.PropSpec spec;
			internal object start;
			internal object end;
		}

		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<PropRun> runs = new List<PropRun>();
		float delayLeft;
		float cycleTime;
		int cyclesDone;
		bool started;
		internal bool killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			delayLeft = parms.delay;
		}

		public string id { get { return parms.id; } }

		internal bool TargetGone
		{
			get { return target == null || (target is UnityEngine.Object uo && uo == null); }
		}

		/// <summary>Advances by dt seconds; false when the tween has ended.</summary>
		internal bool Step(float dt)
		{
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 0f) return true;
				dt = -delayLeft;
				delayLeft = 0f;
			}
			if (!started)
			{
				started = true;
				Setup();
			}
			cycleTime += dt;
			while (cycleTime >= duration)
			{
				cycleTime = duration > 0f ? cycleTime - duration : 0f;
				Apply(Backward(cyclesDone) ? 0f : 1f);
				cyclesDone++;
				Fire(parms.onStepComplete);
				if (killed || TargetGone) return false;
				if (parms.loops >= 0 && cyclesDone >= parms.loops)
				{
					Fire(parms.onComplete);
					return false;
				}
				if (duration <= 0f) return true;
			}
			float t = cycleTime / duration;
			if (!Backward(cyclesDone)) Apply(TweenValue.Ease(parms.ease, t));
			else if (parms.loopType == LoopType.Yoyo) Apply(TweenValue.Ease(parms.ease, 1f - t));
			else Apply(1f - TweenValue.Ease(parms.ease, t));
			return true;
		}

		/// <summary>Runs a callback; an exception is logged, as Unity logs one thrown by a script.</summary>
		static void Fire(Core.TweenDelegate.TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (System.Exception e) { Debug.LogException(e); }
		}

		bool Backward(int cycle)
		{
			return parms.loopType != LoopType.Restart && cycle % 2 == 1;
		}

		void Setup()
		{
			foreach (TweenParms.PropSpec spec in parms.props)
			{
				PropRun r = new PropRun { spec = spec };
				r.property = target.GetType().GetProperty(spec.name, BindingFlags.Public | BindingFlags.Instance);
				if (r.property == null) r.field = target.GetType().GetField(spec.name, BindingFlags.Public | BindingFlags.Instance);
				if (r.property == null && r.field == null)
				{
					System.Console.Error.WriteLine("HOTween: " + target.GetType().Name + " has no " + spec.name);
					continue;
				}
				object now = r.property != null ? r.property.GetValue(target) : r.field.GetValue(target);
				r.start = now is Quaternion q ? q.eulerAngles : now;
				r.end = spec.endValue;
				if (r.start is Vector3 sv && r.end is Vector3 ev)
				{
					if (spec.relative) r.end = TweenValue.Add(sv, ev);
					else if (now is Quaternion) r.end = TweenValue.NearAngles(sv, ev);
				}
				else if (r.start is float sf && r.end is float ef && spec.relative) r.end = sf + ef;
				runs.Add(r);
			}
		}

		void Apply(float t)
		{
			foreach (PropRun r in runs)
			{
				object v = null;
				if (r.end is PlugVector3Path path && r.start is Vector3 from)
				{
					// The path runs along straight segments here. HOTween's PlugVector3Path curves
					// through the points by default.
					Vector3 p = path.Evaluate(from, t);
					v = p;
					if (path.lookAtTarget != null && target is Transform tf)
					{
						Vector3 at = path.lookAtTarget.position;
						Vector3 dir = new Vector3(at.x - p.x, at.y - p.y, at.z - p.z);
						if (dir.x != 0f || dir.y != 0f || dir.z != 0f) tf.rotation = Quaternion.LookRotation(dir);
					}
				}
				else if (r.start is Vector3 a && r.end is Vector3 b) v = TweenValue.Lerp(a, b, t);
				else if (r.start is Color ca && r.end is Color cb) v = TweenValue.Lerp(ca, cb, t);
				else if (r.start is float fa && r.end is float fb) v = TweenValue.Lerp(fa, fb, t);
				// Only Vector3, Color, float and path values are tweened here. A member of any
				// other type, such as int or Vector2, is left unchanged. HOTween moves those types
				// through its own plug-ins.
				if (v == null) continue;
				System.Type type = r.property != null ? r.property.PropertyType : r.field.FieldType;
				if (type == typeof(Quaternion) && v is Vector3 euler) v = Quaternion.Euler(euler);
				if (r.property != null) r.property.SetValue(target, v);
				else r.field.SetValue(target, v);
			}
		}
	}
}
