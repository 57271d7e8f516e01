/*
 * Base class for popup panels. In activates the target panel, fades it to full alpha over 0.2 s
 * and adds a squash-and-stretch bounce. Out drops alpha to 0 at once and deactivates the target.
 * When objTargetPanal is null, this GameObject is faded instead with no bounce, and Out then needs
 * a UIPanel on this object.
 */
using UnityEngine;
using DG.Tweening;

public class DefaultPanal : MonoBehaviour {
    public GameObject objTargetPanal;

    [HideInInspector]
    public bool isIn = false;

    public virtual void Awake()
    {
    }
    public virtual void In()
    {
        if(objTargetPanal != null)
            objTargetPanal.SetActive(true);
        
        isIn = true;
		if(objTargetPanal != null){
			TweenAlpha.Begin(objTargetPanal, 0.2f, 1f, 0f);
		}else{
			TweenAlpha.Begin(gameObject, 0.2f, 1f, 0f);
		}

		if(objTargetPanal != null)
			InTween();
    }

    public virtual void Out()
    {
        isIn = false;
		
		if(objTargetPanal != null){
			objTargetPanal.GetComponent<UIPanel>().alpha = 0f;
		}else{
			GetComponent<UIPanel>().alpha = 0f;
		}
			
		if(objTargetPanal != null)
       		objTargetPanal.SetActive(false);

    }
    
    public void InTween(){

        // Five DOScale steps of 0.15 s each, started by delays of 0, 0.15, 0.3, 0.45 and 0.6 s. X
        // and y move in opposite directions by 0.03, 0.015, 0.0075 and 0.00375, then settle at one
        // by 0.75 s.
        objTargetPanal.transform.DOScale(new Vector3(1f - 0.03f, 1f + 0.03f, 1f), 0.15f).SetEase(Ease.InOutSine);
		objTargetPanal.transform.DOScale(new Vector3(1f + 0.03f/2f, 1f - 0.03f/2f, 1f), 0.15f).SetEase(Ease.InOutSine).SetDelay(0.15f);
		objTargetPanal.transform.DOScale(new Vector3(1f - 0.03f/2f/2f, 1f + 0.03f/2f/2f, 1f), 0.15f).SetEase(Ease.InOutSine).SetDelay(0.3f);
		objTargetPanal.transform.DOScale(new Vector3(1f + 0.03f/2f/2f/2f, 1f - 0.03f/2f/2f/2f, 1f), 0.15f).SetEase(Ease.InOutSine).SetDelay(0.45f);
		objTargetPanal.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutSine).SetDelay(0.6f);
    }

	public void InTweenSmall(){

		// Same pattern with a 0.0075 starting amplitude and 0.1 s steps, finishing at 0.5 s.
		objTargetPanal.transform.DOScale(new Vector3(1f - 0.0075f, 1f + 0.0075f, 1f), 0.1f).SetEase(Ease.InOutSine);
		objTargetPanal.transform.DOScale(new Vector3(1f + 0.0075f/2f, 1f - 0.0075f/2f, 1f), 0.1f).SetEase(Ease.InOutSine).SetDelay(0.1f);
		objTargetPanal.transform.DOScale(new Vector3(1f - 0.0075f/2f/2f, 1f + 0.0075f/2f/2f, 1f), 0.1f).SetEase(Ease.InOutSine).SetDelay(0.2f);
		objTargetPanal.transform.DOScale(new Vector3(1f + 0.0075f/2f/2f/2f, 1f - 0.0075f/2f/2f/2f, 1f), 0.1f).SetEase(Ease.InOutSine).SetDelay(0.3f);
		objTargetPanal.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InOutSine).SetDelay(0.4f);
	}

}
