// Stand-in for HOTween's PlugVector3Path: moves a Vector3 property through path points.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		internal readonly Vector3[] path;
		internal Transform lookAtTarget;

		public PlugVector3Path(Vector3[] path)
		{
			this.path = path;
		}

		/// <summary>Turns the tweened transform toward target while it moves.</summary>
		public PlugVector3Path LookAt(Transform target)
		{
			lookAtTarget = target;
			return this;
		}

		/// <summary>Point at t (0..1) of the line start, path[0], path[1]... at constant speed.</summary>
		internal Vector3 Evaluate(Vector3 start, float t)
		{
			Vector3[] pts = new Vector3[path.Length + 1];
			pts[0] = start;
			path.CopyTo(pts, 1);
			float total = 0f;
			for (int i = 1; i < pts.Length; i++) total += Dist(pts[i - 1], pts[i]);
			if (total <= 0f) return pts[pts.Length - 1];
			float goal = total * t;
			for (int i = 1; i < pts.Length; i++)
			{
				float d = Dist(pts[i - 1], pts[i]);
				if (goal <= d || i == pts.Length - 1)
				{
					float k = d > 0f ? System.Math.Min(goal / d, 1f) : 1f;
					return TweenValue.Lerp(pts[i - 1], pts[i], k);
				}
				goal -= d;
			}
			return pts[pts.Length - 1];
		}

		static float Dist(Vector3 a, Vector3 b)
		{
			float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
			return (float)System.Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
