/*
 * Plays a short fade over the switch from game over to the menu: fade in, call GameOverToMenu,
 * fade out, then deactivate the panel.
 */
using UnityEngine;
using System.Collections;

public class DeadToRobbyPanalManager : MonoBehaviour {
	
	public static DeadToRobbyPanalManager instance;

	public GameObject objPanal;

	private Coroutine corInOut;

	private float fadeDuration = 0.25f;

	void Awake(){
		instance = this;
	}

	void In(){
		objPanal.GetComponent<UIPanel>().alpha = 0f;
		TweenAlpha.Begin(objPanal, fadeDuration, 1f, 0f);
	
	}

	void Out(){
		TweenAlpha.Begin(objPanal, fadeDuration, 0f, 0f);

	}

	public void InOut(){
		if(corInOut != null)
			StopCoroutine(corInOut);

		corInOut = StartCoroutine(CorInOut());
	}

	IEnumerator CorInOut(){
		objPanal.SetActive(true);
		In();

		// Waiting 0.3 s, which is the 0.25 s fade plus a margin, lets the panel reach full opacity
		// before the menu switch runs.
		yield return new WaitForSeconds(fadeDuration + 0.05f);
		Out();
		GameManager.instance.GameOverToMenu();

		yield return new WaitForSeconds(fadeDuration + 0.05f);
		objPanal.SetActive(false);
	
	}
}
