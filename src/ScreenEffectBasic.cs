/*
 * Draws the camera image through a material and animates the material's _distSlider value between
 * 0 and 0.05 in steps of 0.001 per frame. TweenStart ramps the value up and TweenEnd ramps it
 * down, and each one first stops any ramp already running. At the end of the downward ramp the
 * component is disabled, which stops the blit.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class ScreenEffectBasic : MonoBehaviour
{
	public Material mat;
	private float interval = 0.001f;
	private float max = 0.05f;

	/// <summary>
	/// Also runs in the editor, because of ExecuteInEditMode.
	/// </summary>
	void OnRenderImage (RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src, dest, mat);
	}

	public void TweenStart()
	{
		StopAllCoroutines();
		StartCoroutine(CorTweenStart());
	}

	IEnumerator CorTweenStart()
	{
		float value = 0;
		mat.SetFloat("_distSlider", 0f);
		while (true)
		{
			yield return new WaitForEndOfFrame();
			value = mat.GetFloat("_distSlider");
			// From 0, about 50 frames pass before the value reaches 0.05 and is clamped.
			if (value >= max)
			{
				mat.SetFloat("_distSlider", max);
				yield break;
			}
			mat.SetFloat("_distSlider", value += interval);
		}
	}

	public void TweenEnd()
	{
		StopAllCoroutines();
		StartCoroutine(CorTweenEnd());
	}

	IEnumerator CorTweenEnd()
	{
		float value = max;
		mat.SetFloat("_distSlider", max);
		while (true)
		{
			yield return new WaitForEndOfFrame();
			// Tests the value written on the previous frame, so the final step may dip slightly
			// below zero before it is set back to 0.
			if (value <= 0)
			{
				mat.SetFloat("_distSlider", 0f);
				this.enabled = false;
				yield break;
			}
			value = mat.GetFloat("_distSlider");
			mat.SetFloat("_distSlider", value -= interval);
		}
	}
}
