/*
 * Runs the game-over screen: every time it opens it works out the gem reward and experience from
 * the survival day, then shows the entries in appearArr one after another with a sound, counting
 * up the survival day and granting the gems at set steps. Out() and Awake hide and clear the
 * entries again so the sequence can replay.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class GameOverPanalManager : DefaultPanal
{
    public static GameOverPanalManager instance;

    public GameObject[] appearArr;

    public UILabel lbCount;
    public UILabel lbGemCount;
    public UILabel lbExpPoint;

    [Header("Language")]
    public UILabel lbYouDie;
    public UILabel lbSurvivalDay;
    public UILabel lbReward;
    public UILabel lbGoToMenu;

    /// <summary>
    /// Gem reward computed when the sequence starts and granted when the seventh entry appears.
    /// </summary>
    int reward = 1;

    public override void Awake()
    {
        instance = this;

        base.Awake();

        // Entries start hidden and transparent so the first In() plays the full reveal.
        Reset();
    }

    void Start()
    {
        lbYouDie.text = LocalData.languagePack.commonDic["you_died"];
        lbSurvivalDay.text = LocalData.languagePack.commonDic["survival_day"];
        lbReward.text = LocalData.languagePack.commonDic["reward"];
        lbGoToMenu.text = LocalData.languagePack.commonDic["go_to_menu"];
    }

    public void Reset()
    {
        for (int i = 0; i < appearArr.Length; i++)
        {
            appearArr[i].SetActive(false);
            appearArr[i].GetComponent<UIWidget>().alpha = 0;
        }
    }

    public override void In()
    {
        base.In();

        GameOverSequence();
    }

    public override void Out()
    {
        base.Out();

        Reset();
    }

    // =========================================================================

    void GameOverSequence()
    {
        // Fewer than five survival days always give 1 gem.
        if (ShareInternalDataManager.instance.curSurvivalDay < 5)
        {
            reward = 1;
        }
        else
        {
            // From day 5 the reward is (day - 3) * 2: day 5 gives 4 gems and day 7 gives 8.
            reward = (ShareInternalDataManager.instance.curSurvivalDay - 3) * 2;
        }

        lbGemCount.text = reward.ToString();
        // Experience shown is the survival day minus one.
        lbExpPoint.text = (ShareInternalDataManager.instance.curSurvivalDay - 1).ToString();

        StartCoroutine(CorGameOverSequence());
    }

    /// <summary>
    /// Entries appear 0.4 s apart, each fading in over 0.2 s with the result sound.
    /// </summary>
    IEnumerator CorGameOverSequence()
    {
        for (int i = 0; i < appearArr.Length; i++)
        {
            yield return new WaitForSeconds(0.4f);

            appearArr[i].SetActive(true);

            TweenAlpha.Begin(appearArr[i], 0.2f, 1f, 0f);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RESULT);

            // The survival day count begins with the second entry, and the gems are added only if
            // a seventh entry exists.
            if (i == 1)
            {
                StartCount(ShareInternalDataManager.instance.curSurvivalDay);
            }
            else if (i == 6)
            {
                MonoSingleton<GemManager>.instance.UpdateCount(reward);
            }
        }
        
        // The click-blocking panel is released only after every entry has appeared.
        MonoSingleton<BlockingClickPanal>.instance.SetActive(false);
    }
	
	public void StartCount(int destCnt)
	{
		StartCoroutine(CorStartCount(destCnt));
	}
	
	/// <summary>
	/// Counts up by one each frame from 1; a target of 0 or less still shows "1" before stopping.
	/// </summary>
	IEnumerator CorStartCount(int destCnt)
	{
		int cnt = 0;
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			cnt++;
			lbCount.text = cnt.ToString();
			if(cnt >= destCnt)
			{
				break;
			}
		}
	}
}
