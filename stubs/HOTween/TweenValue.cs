// Helper of the HOTween stand-in: easing and interpolation of the tweened value types.
using UnityEngine;

namespace Holoville.HOTween
{
	internal static class TweenValue
	{
		const float HalfPi = (float)(System.Math.PI / 2);

		internal static float Ease(EaseType ease, float t)
		{
			double s;
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseOutQuad: return 1f - (1f - t) * (1f - t);
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case EaseType.EaseOutSine: return (float)System.Math.Sin(t * HalfPi);
				case EaseType.EaseInOutSine: return (float)(0.5 - 0.5 * System.Math.Cos(t * System.Math.PI));
				case EaseType.EaseOutCirc: return (float)System.Math.Sqrt(1 - (1 - t) * (1 - t));
				case EaseType.EaseOutExpo: return t >= 1f ? 1f : (float)(1 - System.Math.Pow(2, -10 * t));
				case EaseType.EaseOutBack:
					s = t - 1;
					return (float)(1 + s * s * (2.70158 * s + 1.70158));
				case EaseType.EaseOutElastic:
					if (t <= 0f || t >= 1f) return t;
					return (float)(System.Math.Pow(2, -10 * t) * System.Math.Sin((t - 0.075) * (2 * System.Math.PI) / 0.3) + 1);
				case EaseType.EaseOutBounce:
					if (t < 1 / 2.75) return 7.5625f * t * t;
					if (t < 2 / 2.75) { s = t - 1.5 / 2.75; return (float)(7.5625 * s * s + 0.75); }
					if (t < 2.5 / 2.75) { s = t - 2.25 / 2.75; return (float)(7.5625 * s * s + 0.9375); }
					s = t - 2.625 / 2.75;
					return (float)(7.5625 * s * s + 0.984375);
			}
			// An ease not listed here runs linear in this stub, unlike HOTween, which applies the
			// named curve.
			return t;
		}

		internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
		}

		internal static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
		}

		internal static Vector3 Add(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>Moves each angle of end by whole turns so it lies within 180 degrees of start.</summary>
		internal static Vector3 NearAngles(Vector3 start, Vector3 end)
		{
			return new Vector3(Near(start.x, end.x), Near(start.y, end.y), Near(start.z, end.z));
		}

		static float Near(float a, float b)
		{
			while (b - a > 180f) b -= 360f;
			while (b - a < -180f) b += 360f;
			return b;
		}
	}
}
