/*
 * Animates the held bird: every 6 to 11 seconds the body and wing swing out and back, while the
 * mouth sprite flips between two frames every 0.1 seconds. Both loops start each time the object
 * is enabled.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BirdHold : MonoBehaviour {
	public Transform tfBodyRoot, tfWingRoot;
	public UISprite spMouth;
	static string[] strImgArr = { "bird_mouth_up", "bird_mouth_down" };

	IEnumerator corAnimation;
	IEnumerator corMouth;

	void OnEnable() {
		corAnimation = CorAnimation();
		StartCoroutine(corAnimation);

		corMouth = CorMouth();
		StartCoroutine(corMouth);
	}

	IEnumerator CorAnimation() {
        while (true) {
			// The integer Range excludes its top, so waits are 6 to 11 whole seconds.
			yield return new WaitForSeconds(Random.Range(6, 12));

			// Loops(4) with YoyoInverse swings the body to 60 degrees and back twice, and the wing
			// makes eight half-swings.
			HOTween.To(tfBodyRoot, Random.Range(0.2f, 0.3f), new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 60f), false)
																.Loops(4, LoopType.YoyoInverse)
																);

			HOTween.To(tfWingRoot, Random.Range(0.1f, 0.2f), new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 90f), false)
																.Loops(8, LoopType.YoyoInverse)
																);
		}
	}

	IEnumerator CorMouth() {
		int indx = 0;
		while (true) {
			yield return new WaitForSeconds(0.1f);
			spMouth.spriteName = strImgArr[indx];

			indx++;
			if (indx >= strImgArr.Length) { indx = 0; }
		}
	}
}
