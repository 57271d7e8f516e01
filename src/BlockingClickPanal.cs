/*
 * Singleton that shows or hides its target panel GameObject through SetActive.
 */
using UnityEngine;
public class BlockingClickPanal : MonoSingleton<BlockingClickPanal>
{
	public GameObject objTargetPanal;
	
	public override void Init ()
	{
		base.Init ();
	}

    public void SetActive (bool value)
    {
        this.objTargetPanal.SetActive(value);
    }
}
