/*
 * Camp button that returns to the lobby from the game or from the farm. Clicks are ignored while
 * isAble is false. Each fade method clears isAble and sets it again from a coroutine after a
 * delay, so the button cannot be clicked during a fade.
 */
using UnityEngine;
using System.Collections;

public class HomeBtn : DefaultBtn {

    public static HomeBtn instance;

    public UILabel lbTextName;
    public bool isAble = true;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["camp"];    
    }

    void Awake()
    {
        instance = this;
    }

    void OnPress(bool isPress)
    {
        base.OnPress(isPress);
        if (isPress)
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    public void OnClick()
    {
        if (!isAble)
        {
            return;
        }
        GameManager.instance.RobbyBtnOverlapController(false);

        // Set before the switch, so it reads ROBBY even when gameState matches neither case and no
        // transition starts.
        ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.ROBBY;

        switch (ShareInternalDataManager.instance.gameState)
        {
            case GAME_STATE.IN_GAME:
                GameManager.instance.InGameToRobby();
                break;
            case GAME_STATE.FARM:
                GameManager.instance.FarmToRobby();
                break;
        }

        CautionArrowManager.instance.ImmediatelyArrowStop();
    }

    /// <summary>
    /// Fades out over 0.5 seconds, waits one second, fades back in and waits another second, so
    /// clicks reopen about two seconds after the call.
    /// </summary>
    public void AlphaTween()
    {
        isAble = false;
        StartCoroutine(CorAlphaTween());
    }

    IEnumerator CorAlphaTween()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 0);

        yield return new WaitForSeconds(1f);

        TweenAlpha.Begin(gameObject, 0.5f, 1);

        yield return new WaitForSeconds(1f);

        isAble = true;
    }


    public void Activate()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 1f);
        isAble = false;

        StartCoroutine(CorAbleDelay());
    }

    public void Deactivate()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 0);
        isAble = false;

        StartCoroutine(CorAbleDelay());
    }

    /// <summary>
    /// Activate and Deactivate both block clicks for one second. The object stays active after
    /// Deactivate, so the coroutine is not cut short.
    /// </summary>
    IEnumerator CorAbleDelay()
    {
        yield return new WaitForSeconds(1f);
        isAble = true;
    }
}
