/*
 * Shows tutorial lines in a talk box and lets the player step through them. The panel is opened
 * through DefaultPanal only when it is not already in, so later steps just replace the text.
 * isNextAble and the next button are always changed together, so a tap counts only while the
 * button shows. The portrait and talk box slide to fixed offsets from their scene positions.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Tutorial talk box driven by ActionManager. In waits for the next button (Next runs the next
/// schedule step); InCallBack waits for a game action instead. Skip asks before ending the
/// tutorial.
/// </summary>
public class ConversationPanalManager : DefaultPanal
{
    public static ConversationPanalManager instance;

    public UILabel lbText;
    public Transform tfTalkPanal;
    public Transform tfPortrait;
    public ConversationNextBtn conversationNextBtn;
    // Blocks clicks around the talk box while no guide focus is open.
    public GameObject objOutAroundClickLock;

    private Vector3 initTalkPanalPos;
    private Vector3 initPortraitPos;
    private bool isNextAble = false;

    private const float talkPanalMove = 900f;
    private const float tweenTime = 0.3f;

    public override void Awake()
    {
        instance = this;

        base.Awake();

        // Captured once, so each slide is measured from the scene layout rather than from wherever
        // an unfinished tween left the box.
        initTalkPanalPos = tfTalkPanal.localPosition;
        initPortraitPos = tfPortrait.localPosition;
    }

    public void In(string text)
    {
        Show(text);

        isNextAble = true;
        conversationNextBtn.Activate();
    }

    public void InCallBack(string text)
    {
        Show(text);

        isNextAble = false;
        conversationNextBtn.Deactivate();
    }

    void Show(string text)
    {
        // Skipping base.In when already open means it does not run again for every step of an open
        // box.
        if (!isIn)
        {
            base.In();
        }

        lbText.text = text;
    }

    public override void Out()
    {
        base.Out();

        isNextAble = false;
        conversationNextBtn.Deactivate();
    }

    /// <summary>
    /// The next button; each tap moves the tutorial on by one step.
    /// </summary>
    public void Next()
    {
        if (!isNextAble)
            return;

        // Cleared before the action runs, so a second tap in the same step is ignored.
        isNextAble = false;
        conversationNextBtn.Deactivate();

        MonoSingleton<ActionManager>.instance.Action();
    }

    public void Skip()
    {
        YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.CONVERSATION_SKIP_COMFIRM;
        YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["tutorial_skip_text"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
    }

    public void SetOutAroundClickLock(bool value)
    {
        objOutAroundClickLock.SetActive(value);
    }

    public void MoveLeftPortrait()
    {
        // Mathf.Abs makes the side independent of the scene sign: a portrait set at x = 200 or
        // -200 goes to -200 here and to 200 on the right, with y and z unchanged.
        MovePortrait(-Mathf.Abs(initPortraitPos.x));
    }

    public void MoveRightPortrait()
    {
        MovePortrait(Mathf.Abs(initPortraitPos.x));
    }

    void MovePortrait(float x)
    {
        Vector3 pos = initPortraitPos;
        pos.x = x;
        // The id includes the object's name, so a newer slide replaces only this portrait's, and
        // portrait and talk box tweens never cancel each other.
        HOTween.Kill(name + "portrait");
        HOTween.To(tfPortrait, tweenTime, new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseOutSine).Id(name + "portrait"));
    }

    public void MoveUpTweenTalkPanal()
    {
        // With talkPanalMove at 900, a box set at y = -300 goes up to 600, or down to -1200.
        MoveTalkPanal(initTalkPanalPos + new Vector3(0f, talkPanalMove, 0f));
    }

    public void MoveDownTweenTalkPanal()
    {
        MoveTalkPanal(initTalkPanalPos - new Vector3(0f, talkPanalMove, 0f));
    }

    public void ReturnToOriginalPosTweenTalkPanal()
    {
        MoveTalkPanal(initTalkPanalPos);
    }

    void MoveTalkPanal(Vector3 pos)
    {
        HOTween.Kill(name + "talk");
        HOTween.To(tfTalkPanal, tweenTime, new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseOutSine).Id(name + "talk"));
    }
}
