/*
 * Shows and hides an NPC mesh, with an optional fade-in. Activate swaps to the Alpha shader,
 * starts fully transparent and tweens the material color to opaque over 0.5 seconds. When the
 * tween completes, it enables GameManager's round-change flag and returns to the Diffuse shader.
 * ImmediatelyActivate skips both the fade and the flag. Deactivate hides the object and leaves the
 * Alpha shader set for the next fade.
 */
using DG.Tweening;
using Holoville.HOTween;
using UnityEngine;
public class NPC : MonoBehaviour
{
	public void Activate()
	{
		this.gameObject.SetActive (true);
		this.transform.GetComponent<Renderer> ().material.shader = MonoSingleton<ShaderManager>.instance.GetShader ("Alpha");
		Color color = this.GetComponent<Renderer> ().material.color;
		color.a = 0.0f;
		this.GetComponent<Renderer> ().material.color = color;
		color.a = 1.0f;
		HOTween.To(this.transform.GetComponent<Renderer>().material, 0.5f, new TweenParms().Prop("color", color).Ease(EaseType.EaseOutSine).OnComplete(this.ActivateOnComplete));
	}
	public void ImmediatelyActivate()
	{
		this.gameObject.SetActive (true);
		this.transform.GetComponent<Renderer> ().material.shader = MonoSingleton<ShaderManager>.instance.GetShader ("Diffuse");
	}
	public void Deactivate()
	{
		this.gameObject.SetActive (false);
		this.transform.GetComponent<Renderer> ().material.shader = MonoSingleton<ShaderManager>.instance.GetShader ("Alpha");
	}
	private void ActivateOnComplete()
	{
		GameManager.instance.EnableRoundChangeFlag ();
		this.transform.GetComponent<Renderer> ().material.shader = MonoSingleton<ShaderManager>.instance.GetShader ("Diffuse");
	}
	
	private void OnGUI()
	{
        if (GUI.Button (new Rect (10, 310, 100, 50), "NPC"))
		{
		}
	}
}
