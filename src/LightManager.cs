/*
 * Drives scene lighting: switches between the menu sun and the in-game sun, steps the sun along an
 * arc by time of day, and fades sun and campfire lights. MoveSun rebuilds a list of evenly spaced
 * rotations from initQt and starts a coroutine turning the sun toward one entry. Coroutine handles
 * are kept in fields so a new request can stop the running one. Fading the fire to full starts an
 * endless flicker with its sound, and fading it to zero stops both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightManager : MonoSingleton<LightManager> {
    public GameObject objMenuSun;
    public GameObject objSun;
	public GameObject objFire;

	List<Quaternion> qtSunPositionList = new List<Quaternion>();

	int cnt = 0;

	Quaternion initQt;

	IEnumerator corCampfire;
	IEnumerator corMoveSun;
	IEnumerator corFireBlink;

    public override void Init() {
        base.Init();

        // The start of every arc and the rotation value 12 snaps back to.
        initQt = objSun.transform.rotation;

        StartCoroutine(CorInit());
    }

    IEnumerator CorInit() {
        yield return new WaitForSeconds(0.5f);

        InitSun();
    }

    public void InitSun() {
        objSun.SetActive(false);
        objMenuSun.SetActive(true);
    }

    public void MenuToRobby() {
        objSun.SetActive(true);
        objMenuSun.SetActive(false);
    }

    public void RobbyToMenu() {
        objSun.SetActive(false);
        objMenuSun.SetActive(true);
    }

	void SetSun(bool value) {
        objSun.SetActive(value);
	}

	/// <summary>
	/// With maxValue 6 each step turns 30 degrees about local Y, giving entries at 30 through 180;
	/// the prior rotation is restored afterwards so building the list moves nothing visibly.
	/// </summary>
	public void CalculateSunPosition(int maxValue) {
		Quaternion temQt = objSun.transform.rotation;

		qtSunPositionList = new List<Quaternion>();

		objSun.transform.localRotation = initQt;

		for (int i = 0; i < maxValue; i++) {
			objSun.transform.Rotate(0, 180f/maxValue, 0, Space.Self);
			qtSunPositionList.Add(objSun.transform.rotation);
		}

        objSun.transform.rotation = temQt;
	}

	public void MoveSun(int maxValue, int value, bool isFirst) {
		if (LocalData.curSeasonData.dayState == DAY_STATE.DAY) {
			NightEffect.instance.SetActive(false);
		} else {
			NightEffect.instance.SetActive(true);
		}

		// Value 12 shows the sun at initQt whatever maxValue is.
		if (value == 12) {
			if (corMoveSun != null) {
				StopCoroutine(corMoveSun);
			}
			SetSun(true);
			objSun.transform.rotation = initQt;
			return;
		}

		if (maxValue < value) {
			SetSun(false);
			return;
		}

		CalculateSunPosition(maxValue);

		if (corMoveSun != null) {
			StopCoroutine(corMoveSun);
		}

		// Value counts from 1: value 3 with maxValue 6 targets the 90-degree entry.
		corMoveSun = CorMoveSun(qtSunPositionList[value-1]);
		StartCoroutine(corMoveSun);
	}

	IEnumerator CorMoveSun(Quaternion to) {		
		float deltaTime = 0;

		while(true) {
			deltaTime += Time.deltaTime;

			// Eases by a deltaTime*5 factor each frame, then snaps exactly to the target once a
			// second has built up.
			objSun.transform.rotation = Quaternion.Lerp(objSun.transform.rotation, to, Time.deltaTime*5);

			if(deltaTime>=1) {
				objSun.transform.rotation = to;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void FadeSunLight(float to) {
		// No handle is kept, so a second fade runs alongside the first.
		StartCoroutine(CorFadeSunLight(to));
	}

	IEnumerator CorFadeSunLight(float to) {		
		float deltaTime = 0;

		while(true) {
			deltaTime += Time.deltaTime;

			objSun.GetComponent<Light>().intensity = Mathf.Lerp(objSun.GetComponent<Light>().intensity, to, Time.deltaTime*10);

			if(deltaTime >=0.95f) {
				objSun.GetComponent<Light>().intensity = to;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void FadeFireLight(float to) {
		if (corCampfire != null) {
			StopCoroutine(corCampfire);
		}

		corCampfire = CorFadeFireLight(to);
		StartCoroutine(corCampfire);
	}

	IEnumerator CorFadeFireLight(float to) {		
		float deltaTime = 0;

		// Fading to zero stops the flicker and fire sound before the fade begins.
		if (to == 0 && corFireBlink != null) {
			StopCoroutine(corFireBlink);
			corFireBlink = null;

			AudioManager.instance.Fire(false);
		}

		while(true) {
			deltaTime += Time.deltaTime;

			objFire.GetComponent<Light>().intensity = Mathf.Lerp(objFire.GetComponent<Light>().intensity, to, Time.deltaTime*5);

			if(deltaTime >=0.45f) {
				objFire.GetComponent<Light>().intensity = to;

				// Starts only when the target is at least 1 and no flicker runs, so repeated full
				// fades never stack flickers.
				if(to >= 1 && corFireBlink == null) {
					corFireBlink = CorFireBlink();
					StartCoroutine(corFireBlink);

					AudioManager.instance.Fire(true);
				}
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator CorFireBlink() {
		float deltaTime = 0;
		bool loop = true;

		while(true) {
			loop = true;
			deltaTime = 0;

			// Each cycle picks a target between 1 and 1.2 and reaches it in about 0.05 seconds,
			// repeating until stopped.
			float to = Random.Range(1f, 1.2f);

			while(loop) {
				deltaTime+= Time.deltaTime;

				objFire.GetComponent<Light>().intensity = Mathf.Lerp(objFire.GetComponent<Light>().intensity, to, Time.deltaTime*10);

				if(deltaTime >=0.05f) {
					objFire.GetComponent<Light>().intensity = to;
					loop = false;
				}
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
