/*
 * Shows the scrolling route guide: a row of round icons and a parallel row of links that slide
 * left one step per Shift while tapping is blocked. When the slide ends, ShiftEnd moves the icon
 * and link that scrolled off the front to the back of the row, using head and tail indices that
 * wrap around the lists. The roots are pulled back by 1000 units when they drift too far left, and
 * their children are moved the other way so nothing jumps on screen. SetGuide swaps in a boss icon
 * for the current map, and Reset puts every item, tween and index back to the starting layout.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Linq;

using Holoville.HOTween;

public class GuidePanalManager : DefaultPanal
{
    public static GuidePanalManager instance;

    // =========================================================================

    public GameObject objDefaultGuide;
    public GameObject objBossGuide;
    public UISprite spBossIcon;

    public Transform tfGuideRoot;
    public Transform tfLinkRoot;

    List<GameObject> objGuideList = new List<GameObject>();
    List<GameObject> objLinkList = new List<GameObject>();

    /// <summary>
    /// Distance in local units between neighbouring icons; each Shift moves both roots left by this
    /// much.
    /// </summary>
    float interval = 170;

    Vector3 initGuideRoot;
    Vector3 initLinkRoot;

    /// <summary>
    /// Cleared when a shift starts and set again in ShiftEnd, so a Shift made during the slide is
    /// ignored.
    /// </summary>
    bool able = true;

    /// <summary>
    /// How far a recycled item jumps to the right, four intervals (680 units).
    /// </summary>
    float shiftInterval;
    /// <summary>
    /// Index of the item about to scroll off the front; pivotTailCnt is the item at the back that
    /// receives the next round.
    /// </summary>
    int pivotHeadCnt;
    int pivotTailCnt;

    int test;

    // =========================================================================

    public GameObject objLinkEnd;
    public UILabel[] lbTextNameArr;

    IEnumerator corSwapGuide;

    // =========================================================================

    void Awake()
    {
        instance = this;

        // Computed here because field initializers cannot use another instance field.
        shiftInterval = interval * 4;

        for (int i = 0; i < tfGuideRoot.childCount; i++)
        {
            objGuideList.Add(tfGuideRoot.GetChild(i).gameObject);
        }

        for (int i = 0; i < tfLinkRoot.childCount; i++)
        {
            objLinkList.Add(tfLinkRoot.GetChild(i).gameObject);
        }

        // Head and tail start at the first and last children, so the children's order in the
        // hierarchy is the order of the row.
        pivotHeadCnt = 0;
        pivotTailCnt = objGuideList.Count - 1;

        // Saved so Reset can undo any scrolling and the 1000 unit recentering.
        initGuideRoot = tfGuideRoot.localPosition;
        initLinkRoot = tfLinkRoot.localPosition;
    }

    void Start()
    {
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    public void Reset()
    {
        objGuideList.ForEach(delegate(GameObject value)
        {
            value.GetComponent<GuideItem>().Reset();
        });

        objLinkList.ForEach(delegate(GameObject value)
        {
            value.GetComponent<GuideItem>().Reset();
        });

        // Killing by the ids given in Shift stops a slide in progress, so ShiftEnd never runs on
        // the reset layout.
        Holoville.HOTween.HOTween.Kill(name + "guide");
        Holoville.HOTween.HOTween.Kill(name + "link");
        
        able = true;

        pivotHeadCnt = 0;
        pivotTailCnt = objGuideList.Count - 1;

        tfGuideRoot.localPosition = initGuideRoot;
        tfLinkRoot.localPosition = initLinkRoot;

        // The link end is moved back out of whichever link Shift had parented it under.
        objLinkEnd.transform.parent = tfGuideRoot.parent;
        objLinkEnd.GetComponent<GuideItem>().Reset();

        objDefaultGuide.SetActive(true);
        objBossGuide.SetActive(false);
    }
	
    /// <summary>
    /// Entry i of the list sets item i of the guide row, so the row needs at least as many children
    /// as there are entries; other states leave the item untouched.
    /// </summary>
    public void InitGuide(List<MAP_ROUND_STATE> mapRoundState)
	{
		for(int i=0; i<mapRoundState.Count; i++)
		{
			switch(mapRoundState[i])
			{
				case MAP_ROUND_STATE.BATTLE:
					objGuideList[i].GetComponent<GuideItem>().SetAlpha(1);
				break;
				
				case MAP_ROUND_STATE.NO_BATTLE:
					objGuideList[i].GetComponent<GuideItem>().SetAlpha(0);
				break;
			}
		}
	}

    public override void In()
    {
        base.In();
    }

    public override void Out()
    {
        base.Out();
    }

    // =========================================================================
    // =========================================================================
    // =========================================================================

    public void SwapGuide()
    {
        // The handle is kept, but nothing here stops an earlier swap before starting a new one.
        corSwapGuide = CorSwapGuide();
        StartCoroutine(corSwapGuide);
    }

    /// <summary>
    /// Fades the target panel, or this object when there is none, out over 0.15 s and back in,
    /// switching to the default guide only after the fade-out.
    /// </summary>
    IEnumerator CorSwapGuide()
    {
        if (objTargetPanal != null)
        {
            TweenAlpha.Begin(objTargetPanal, 0.15f, 0f);
        }
        else
        {
            TweenAlpha.Begin(gameObject, 0.15f, 0f);
        }

        yield return new WaitForSeconds(0.15f);

        if (objTargetPanal != null)
        {
            TweenAlpha.Begin(objTargetPanal, 0.15f, 1f);
        }
        else
        {
            TweenAlpha.Begin(gameObject, 0.15f, 1f);
        }

        objDefaultGuide.SetActive(true);
        objBossGuide.SetActive(false);
    }

    public void SetGuide(bool isBoss, MAP_STATE mapState)
    {
        if (isBoss)
        {
            objDefaultGuide.SetActive(false);
            objBossGuide.SetActive(true);
            
            // A map not listed here keeps whatever boss sprite was set before.
            switch(mapState)
            {
                case MAP_STATE.FOREST:
                    spBossIcon.spriteName = "boss_bear";
                    break;
                
                case MAP_STATE.WASTE_LAND:
                    spBossIcon.spriteName = "boss_behemoth";
                    break;
                
                case MAP_STATE.SWAMP:
                    spBossIcon.spriteName = "boss_hydra";
                    break;
                
                case MAP_STATE.CAVE:
                    spBossIcon.spriteName = "boss_golem";
                    break;
                
                case MAP_STATE.RUINS:
                    spBossIcon.spriteName = "boss_ogre";
                    break;
                
                case MAP_STATE.ROLAND:
                    spBossIcon.spriteName = "boss_cursed_roland_knight";
                    break;
            }
        }
        else
        {
            objDefaultGuide.SetActive(true);
            objBossGuide.SetActive(false);
        }
    }
	
    public void Shift(MAP_ROUND_STATE nextMapRoundState)
    {
        // 이동하는 동안 무시 처리
        if (!able)
        {
            return;
        }

        able = false;
        
        // The head index wraps here, before it is used, because ShiftEnd only increments it.
        if(pivotHeadCnt >= objGuideList.Count)
        {
            pivotHeadCnt = 0;
        }
        
        // Both moves are relative to the current position and share the same ease, so icons and
        // links scroll together.
        Holoville.HOTween.HOTween.To(tfGuideRoot, 
                                    0.54f, 
                                    new TweenParms().Prop("localPosition", new Vector3(-interval, 0, 0), true)
                                                    .Ease(EaseType.EaseOutSine).Id(name + "guide"));
        // The link tween lasts 0.01 s longer and owns the completion callback, so ShiftEnd runs
        // after both slides have finished.
        Holoville.HOTween.HOTween.To(tfLinkRoot, 
                                    0.55f,
                                    new TweenParms().Prop("localPosition", new Vector3(-interval, 0, 0), true)
                                                    .Ease(EaseType.EaseOutSine).OnComplete(ShiftEnd).Id(name + "link"));

        // The front icon and link are faded out as they leave the view.
        objGuideList[pivotHeadCnt].GetComponent<GuideItem>().Deactivate();
        objLinkList[pivotHeadCnt].GetComponent<GuideItem>().Deactivate();

        switch(nextMapRoundState)
        {
            case MAP_ROUND_STATE.BATTLE:
                // A battle round activates the tail icon; a non-battle round keeps it transparent.
                objGuideList[pivotTailCnt].GetComponent<GuideItem>().Activate();
                break;

            case MAP_ROUND_STATE.NO_BATTLE:
                objGuideList[pivotTailCnt].GetComponent<GuideItem>().SetAlpha(0);
                break;
        }
        
        objLinkList[pivotTailCnt].GetComponent<GuideItem>().Activate();

        // Parenting the link end under the newest link at one interval to its right keeps it at
        // the end of the row as it scrolls.
        objLinkEnd.transform.parent = objLinkList[pivotTailCnt].transform;
        objLinkEnd.transform.localPosition = new Vector3(interval, 0, 0);
        objLinkEnd.GetComponent<GuideItem>().Activate();

        // Incremented without wrapping; ShiftEnd wraps it once the slide is over.
        pivotTailCnt++;
    }
    
    void ShiftEnd()
    {
        // The item that left the front is moved four intervals right, which puts it back at the
        // end of the row.
        Vector3 pos = objGuideList[pivotHeadCnt].transform.localPosition;
        pos.x += shiftInterval;
        objGuideList[pivotHeadCnt].transform.localPosition = pos;
        pos = objLinkList[pivotHeadCnt].transform.localPosition;
        pos.x += shiftInterval;
        objLinkList[pivotHeadCnt].transform.localPosition = pos;
        pivotHeadCnt++;
        
        // Wrapped here so the next Shift indexes a valid tail item.
        if(pivotTailCnt >= objGuideList.Count)
        {
            pivotTailCnt = 0;
        }

        // When the guide root passes -1000, both roots move +1000 and every child moves -1000,
        // which keeps each item on screen where it was while keeping local coordinates small.
        if (tfGuideRoot.transform.localPosition.x < -1000)
        {
            pos = tfGuideRoot.transform.localPosition;
            pos.x += 1000;
            tfGuideRoot.transform.localPosition = pos;
            pos = tfLinkRoot.transform.localPosition;
            pos.x += 1000;
            tfLinkRoot.transform.localPosition = pos;
            objGuideList.ForEach(delegate(GameObject value)
            {
                pos = value.transform.localPosition;
                pos.x -= 1000;
                value.transform.localPosition = pos;
            });
            objLinkList.ForEach(delegate(GameObject value)
            {
                pos = value.transform.localPosition;
                pos.x -= 1000;
                value.transform.localPosition = pos;
            });
        }

        // Unblocked last, after all positions and indices are settled.
        able = true;
    }

    // =========================================================================
    // =========================================================================
    // =========================================================================

    IEnumerator CorAuto()
    {
        // Calls Shift with a non-battle round every 0.5 to 0.6 s for as long as the coroutine
        // runs.
        while (true)
        {
            if (test > 1)
            {
                test = 0;
            }

            Shift(MAP_ROUND_STATE.NO_BATTLE);
            test++;
            yield return new WaitForSeconds(UnityEngine.Random.Range(.5f, .6f));
        }
    }
}
