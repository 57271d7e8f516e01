// Stand-in for DOTween's Tweener: tweens one Vector3 of a Transform (position or scale, some axes).
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly Transform target;
		readonly bool scale;
		readonly Vector3 endValue;
		readonly bool useX, useY, useZ;
		Vector3 from, to;

		internal Tweener(Transform target, bool scale, Vector3 endValue, float duration, bool useX, bool useY, bool useZ)
			: base(duration)
		{
			this.target = target;
			this.scale = scale;
			this.endValue = endValue;
			this.useX = useX;
			this.useY = useY;
			this.useZ = useZ;
		}

		internal override Object Target { get { return target; } }

		protected override void Setup()
		{
			from = scale ? target.localScale : target.position;
			Vector3 end = relative ? new Vector3(from.x + endValue.x, from.y + endValue.y, from.z + endValue.z) : endValue;
			to = new Vector3(useX ? end.x : from.x, useY ? end.y : from.y, useZ ? end.z : from.z);
		}

		protected override void Apply(float t)
		{
			Vector3 v = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
			if (scale) target.localScale = v;
			else target.position = v;
		}
	}
}
