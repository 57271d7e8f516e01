/*
 * Pointing arrow that bounces in a chosen direction next to one of several anchor points, fades
 * in, and then fades out on its own. AbleArrow starts the DOTween bounce, positions the arrow,
 * sets its sprite and panel depth, opens the panel, and starts a coroutine that fades and closes
 * it. ImmediatelyArrowStop cancels all of this at once. isRun tracks whether an arrow is showing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class CautionArrowManager : DefaultPanal
{
	public static CautionArrowManager instance;

	public Transform tfArrow;
	public TweenAlpha ta;
 
	public UISprite sp;
	
	[Header("Arrow position")]
	public Transform[] tfArr;
	
	private bool isRun = false;
	/// <summary>
	/// Eight yoyo half-cycles of 0.5 seconds each make the bounce last 4 seconds. distance is the
	/// relative move per half-cycle.
	/// </summary>
	private int loop = 8;
	private float distance = 0.2f;
	private float duration = 0.5f;
	
	private UIPanel panal;
	
	private Coroutine corArrowEndAlphaTween;
	
	void Awake ()
	{
		instance = this;
		panal = this.objTargetPanal.GetComponent<UIPanel> ();
	}
	
	/// <summary>
	/// Does nothing unless an arrow is showing. Otherwise it stops the pending fade, disables the
	/// fade tween, hides the sprite and kills the bounce.
	/// </summary>
	public void ImmediatelyArrowStop ()
	{
		if(!isRun)
			return;
		
		if(corArrowEndAlphaTween != null)
		{
			StopCoroutine (corArrowEndAlphaTween);
		}
		
		this.tfArrow.GetComponent<TweenAlpha> ().enabled = false;
		isRun = false;
		sp.alpha = 0;
		tfArrow.DOKill ();
	}
	
	
	public void AbleArrow (CAUTION_ARROW_DIRECTION arrow, CAUTION_ARROW_STATE state, int panalDepth = 0)
	{
        isRun = true;
		this.panal.depth = panalDepth;
		
		// Kills any bounce already running so that repeated calls do not stack tweens.
		tfArrow.DOKill ();
		switch (arrow)
		{
		case CAUTION_ARROW_DIRECTION.ARROW_LEFT:
			tfArrow.DOMoveX (-distance, duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_RIGHT:
			tfArrow.DOMoveX (distance, duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_UP:
			tfArrow.DOMoveY (distance, duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_DOWN:
			tfArrow.DOMoveY (-distance, duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_LEFT_UP:
			// Diagonals move half the distance on each axis, 0.1 by 0.1.
			tfArrow.DOMove (new Vector3(-distance/2, distance/2, 0), duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_LEFT_DOWN:
			tfArrow.DOMove (new Vector3(-distance/2, -distance/2, 0), duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_RIGHT_UP:
			tfArrow.DOMove (new Vector3(distance/2, distance/2, 0), duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		case CAUTION_ARROW_DIRECTION.ARROW_RIGHT_DOWN:
			tfArrow.DOMove (new Vector3(distance/2, -distance/2, 0), duration).SetLoops (loop, LoopType.Yoyo).SetRelative (true);
			break;
		}

		// The offset from the anchor differs per state; for any other state the arrow keeps its
		// previous position.
		Vector3 pos = tfArr [(int)state].localPosition;
		switch (state)
		{
		case CAUTION_ARROW_STATE.HOME_BTN:
			pos.y += 500;
			pos.x += 300;
			
			tfArrow.transform.localPosition = pos;
			break;
		case CAUTION_ARROW_STATE.CAMPFIRE_BTN :
			pos.y += 550;
			
			tfArrow.transform.localPosition = pos;
			break;
		case CAUTION_ARROW_STATE.FOREST_BTN :
			pos.y -= 450;
			pos.x += 450;
			
			tfArrow.transform.localPosition = pos;
			break;
		case CAUTION_ARROW_STATE.NEXT_BTN :
			pos.y += 500;
			pos.x -= 300;
			tfArrow.transform.localPosition = pos;
			break;
		}
		
		
		ta.gameObject.SetActive (true);
		ta.ResetToBeginning ();
		ta.from = 0;
		ta.to = 1;
		ta.enabled = true;
		
		// The sprite is named after the direction enum member, so the atlas needs a sprite for
		// each member's name.
		sp.spriteName = arrow.ToString ();
		
        // Cancels the previous fade so that an earlier arrow cannot close this one.
        if (corArrowEndAlphaTween != null)
        {
            StopCoroutine(corArrowEndAlphaTween);
        }
		
		// Fade-out starts after (8 - 2) * 0.5 = 3 seconds, before the 4-second bounce ends.
		corArrowEndAlphaTween = StartCoroutine (CorArrowEndAlphaTween((loop-2) * duration));
		In ();
    }
	
	IEnumerator CorArrowEndAlphaTween (float delay)
	{
		yield return new WaitForSeconds(delay);
		// Fades alpha to 0 over the fade tween's duration, then waits that same duration before
		// closing and clearing isRun.
		TweenAlpha.Begin(ta.gameObject, ta.duration, 0, 0);
		
        yield return new WaitForSeconds(ta.duration);
		
		// Hides the panel once the fade has finished.
		Out ();
		isRun = false;
	}
	

	
	public override void In ()
	{
		base.In ();

        
	}
	
	public override void Out ()
	{
		base.Out ();
	}
}
