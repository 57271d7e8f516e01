/*
 * Flaps the wing and bobs the bird up and down with endless yoyo tweens started once.
 */
using UnityEngine;
using Holoville.HOTween;

public class BirdSmooth : MonoBehaviour {
	public Transform tfWingPivot, tfBird;

	void Start() {
		HOTween.To(tfWingPivot, 0.1f, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 90f), false)
															.Loops(-1, LoopType.Yoyo)
															);

		// Each bird gets its own bob period, from 0.3 to 0.7 s.
		HOTween.To(tfBird, Random.Range(0.3f, 0.7f), new TweenParms().Prop("localPosition", new Vector3(0f, 100f, 0f), false)
											.Loops(-1, LoopType.Yoyo)
											);
	}
}
