/*
 * Steps a tutorial conversation through its list of schedule entries, one entry per call to
 * Action. Each entry carries action events, which ExecuteAction turns into calls on the
 * conversation panel, guide-focus panel, character and audio, plus an optional callback kind.
 * AddEventCallBack then puts Action on that UI element's onFinished list, so finishing the
 * interaction advances to the next entry. actionScheduleCnt is the shared cursor: it starts at -1,
 * Action increments it first, and Reset puts it back. Parse turns an action-event name into a
 * class and method name pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 특정 컨텐츠 튜토리얼 액션 매니저.
/// </summary>
public class ActionManager : MonoSingleton<ActionManager>
{

    //### Field
    [HideInInspector]
    public ConversationEventData conversationEventData;

    public Transform tfCharacterUI;
    public Transform tfSeasonUI;
    public Transform tfDayUI;

    /// <summary>
    /// Index of the entry being run; -1 means none yet, so the first Action call runs entry 0.
    /// </summary>
    int actionScheduleCnt = -1;

    public override void Init() 
    {
        base.Init();
    }

    public void IntroTutorialStart()
    {
        Character.instance.Lie();
        // The intro always uses the first conversation event in LocalData.
        conversationEventData = LocalData.conversationEventDataList[0];
        this.Action();
    }

    void SetGuideFocus(ConversationScheduleData conversationScheduleData)
    {
        // Passes false to the panel's outside-click lock before showing the focus, the opposite of
        // NoGuideFocus.
        ConversationPanalManager.instance.SetOutAroundClickLock(false);

        SelectionGuidePanalManager.instance.In();
        // Position, rect and lock flag come from the entry's guideFocusData; the BY_ cases below
        // overwrite the position first.
        SelectionGuidePanalManager.instance.Set(
                                                conversationScheduleData.guideFocusData.position,
                                                conversationScheduleData.guideFocusData.rect,
                                                conversationScheduleData.guideFocusData.islock
                                                );
        SelectionGuidePanalManager.instance.SetArrowDirection(conversationScheduleData.guideFocusData.arrowDir);
    }

    void NoGuideFocus()
    {
        ConversationPanalManager.instance.SetOutAroundClickLock(true);

        SelectionGuidePanalManager.instance.Out();
    }

    /// <summary>
    /// Performs one action event for the given entry; values with no case here do nothing.
    /// </summary>
    public void ExecuteAction(ACTION_EVENT_STATE actionEvent, ConversationScheduleData conversationScheduleData)
    {
        switch (actionEvent)
        {
            case ACTION_EVENT_STATE.CHARACTER_0_WAKE_UP:
                Character.instance.WakeUp();
                // Clearing first leaves Action as the only wake-up listener, so it runs once when
                // the wake-up finishes.
                if (Character.instance.onFinished.Count > 0)
                    Character.instance.onFinished.Clear();
                Character.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_IN:
                // Both conversation-in cases play the tutorial-next sound before showing the
                // entry's text.
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.TUTORIAL_NEXT);
                ConversationPanalManager.instance.In(conversationScheduleData.text);
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_IN_CALLBACK:
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.TUTORIAL_NEXT);
                ConversationPanalManager.instance.InCallBack(conversationScheduleData.text);
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_MOVE_LEFT_PORTRAIT:
                ConversationPanalManager.instance.MoveLeftPortrait();
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_MOVE_RIGHT_PORTRAIT:
                ConversationPanalManager.instance.MoveRightPortrait();
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_MOVE_UP_TWEEN_TALK_PANAL:
                ConversationPanalManager.instance.MoveUpTweenTalkPanal();
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_MOVE_DOWN_TWEEN_TALK_PANAL:
                ConversationPanalManager.instance.MoveDownTweenTalkPanal();
                break;

            case ACTION_EVENT_STATE.CONVERSATION_PANAL_MANAGER_0_RETURN_TO_ORIGINAL_POS_TWEEN_TALK_PANAL:
                ConversationPanalManager.instance.ReturnToOriginalPosTweenTalkPanal();
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_SET_GUIDE_FOCUS:
                SetGuideFocus(conversationScheduleData);
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_CHARACTER:
                // Copies only x and y of tfCharacterUI's local position into the entry's focus
                // position, so the highlight lands on that UI wherever it is laid out; season, day
                // and the open-map button follow the same pattern.
                conversationScheduleData.guideFocusData.position.x = tfCharacterUI.localPosition.x;
                conversationScheduleData.guideFocusData.position.y = tfCharacterUI.localPosition.y;

                SetGuideFocus(conversationScheduleData);
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_SEASON:
                conversationScheduleData.guideFocusData.position.x = tfSeasonUI.localPosition.x;
                conversationScheduleData.guideFocusData.position.y = tfSeasonUI.localPosition.y;

                SetGuideFocus(conversationScheduleData);
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_DAY:
                conversationScheduleData.guideFocusData.position.x = tfDayUI.localPosition.x;
                conversationScheduleData.guideFocusData.position.y = tfDayUI.localPosition.y;

                SetGuideFocus(conversationScheduleData);
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_UPDATE_GUIDE_FOCUS_BY_OPEN_MAP_BTN:
                // Reads OpenMapBtn's own transform rather than a field set in the Inspector.
                conversationScheduleData.guideFocusData.position.x = OpenMapBtn.instance.transform.localPosition.x;
                conversationScheduleData.guideFocusData.position.y = OpenMapBtn.instance.transform.localPosition.y;

                SetGuideFocus(conversationScheduleData);
                break;

            case ACTION_EVENT_STATE.ACTION_MANAGER_0_NO_GUIDE_FOCUS:
                NoGuideFocus();
                break;
        }
    }

    /// <summary>
    /// Registers Action as a completion listener on the component named by the callback kind; a
    /// kind with no case here, including NONE, adds nothing.
    /// </summary>
    public void AddEventCallBack(ACTION_EVENT_CALLBACK_STATE actionEventCallback)
    {
        switch (actionEventCallback)
        {
            case ACTION_EVENT_CALLBACK_STATE.WORK_BENCH_SHORTCUT_BTN_0_ON_CLICK:
                WorkBenchShortcutBtn.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;

            case ACTION_EVENT_CALLBACK_STATE.ACTION_EVENT_CALLBACK_BTN_0_WORK_BENCH_COMBINED_ITEM_BTN:
                MonoSingleton<ActionEventCallbackBtn>.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;

            case ACTION_EVENT_CALLBACK_STATE.MIXED_ITEM_CONFIRM_PANAL_MANAGER_0_MAKE:
                MixedItemConfirmPanalManager.instance.onFinished.Add(new EventDelegate(this, "Action"));
                // Besides the listener, this case also records a follow-up value in
                // GameManager.addEventCallback.
                GameManager.instance.addEventCallback = ADD_EVENT_CALLBACK.ADD_ACTION_EVENT_CALLBACK_BTN_0_STORED_ITEM_BTN_MAKE_WOOD_SWORD;
                break;

            case ACTION_EVENT_CALLBACK_STATE.ACTION_EVENT_CALLBACK_BTN_0_STORED_ITEM_BTN:
                
                MonoSingleton<ActionEventCallbackBtn>.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;

            case ACTION_EVENT_CALLBACK_STATE.ITEM_EQUIP_PANAL_MANAGER_0_EQUIP:
                ItemEquipPanalManager.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;


            case ACTION_EVENT_CALLBACK_STATE.WORK_BENCH_OUT_BTN_0_ON_CLICK:
                MonoSingleton<WorkbenchOutBtn>.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;
            case ACTION_EVENT_CALLBACK_STATE.OPEN_MAP_BNT_0_ON_CLICK:
                OpenMapBtn.instance.onFinished.Add(new EventDelegate(this, "Action"));
                break;
        }
    }

    /// <summary>
    /// Closes both panels, stands the character up and cancels the workbench and map exit buttons
    /// when present, then rewinds the cursor so the next Action starts from entry 0.
    /// </summary>
    public void Reset()
    {
        ConversationPanalManager.instance.Out();
        SelectionGuidePanalManager.instance.Out();
        Character.instance.Stand();

        if (MonoSingleton<WorkbenchOutBtn>.instance != null)
        {
            MonoSingleton<WorkbenchOutBtn>.instance.Cancel();
        }

        if (MonoSingleton<MapOutBtn>.instance)
        {
            MonoSingleton<MapOutBtn>.instance.Cancel();
        }
        actionScheduleCnt = -1;
    }

    public void Action()
    {
        actionScheduleCnt++;
        
        // Past the last entry the tutorial ends: the panel closes and a caution arrow points at
        // the forest button, passing 20.
        if (conversationEventData.ConversationScheduleDataList.Count <= actionScheduleCnt)
        {
            ConversationPanalManager.instance.Out();
            CautionArrowManager.instance.AbleArrow(CAUTION_ARROW_DIRECTION.ARROW_LEFT_UP, CAUTION_ARROW_STATE.FOREST_BTN, 20);
            return;
        }

        ConversationScheduleData conversationScheduleData = conversationEventData.ConversationScheduleDataList[actionScheduleCnt];
        // NONE events are skipped; the rest run in list order, before the callback is registered.
        foreach (ACTION_EVENT_STATE actionEvent in conversationScheduleData.actionEventList)
        {
            if (actionEvent != ACTION_EVENT_STATE.NONE)
            {
                ExecuteAction(actionEvent, conversationScheduleData);
            }
        }
        if (conversationScheduleData.actionEventCallback != ACTION_EVENT_CALLBACK_STATE.NONE)
        {
            AddEventCallBack(conversationScheduleData.actionEventCallback);
        }
    }
    IEnumerator corAction;

    /// <summary>
    /// Runs the current entry the same way as Action but without advancing the cursor or checking
    /// the end, so actionScheduleCnt must already be a valid index.
    /// </summary>
    IEnumerator CorAction()
    {
        
        ConversationScheduleData conversationScheduleData = conversationEventData.ConversationScheduleDataList[actionScheduleCnt];
        foreach (ACTION_EVENT_STATE actionEvent in conversationScheduleData.actionEventList)
        {
            if (actionEvent != ACTION_EVENT_STATE.NONE)
            {
                
                ExecuteAction(actionEvent, conversationScheduleData);
            }
        }
        if (conversationScheduleData.actionEventCallback != ACTION_EVENT_CALLBACK_STATE.NONE)
        {
            AddEventCallBack(conversationScheduleData.actionEventCallback);

        }
        yield break;
    }

    /// <summary>
    /// Splits an event name at '0' into a class part and a method part, then turns each from upper
    /// snake case into Pascal case: CONVERSATION_PANAL_MANAGER_0_MOVE_LEFT_PORTRAIT gives className
    /// ConversationPanalManager and funcName MoveLeftPortrait. NONE returns null.
    /// </summary>
    ActionData Parse(ACTION_EVENT_STATE actionEvent)
    {
        if (actionEvent == ACTION_EVENT_STATE.NONE)
            return null;

        string state = actionEvent.ToString();
        ActionData actionData = new ActionData();
        char[] charArr = { '0' };
        string[] stateArr = state.Split(charArr);
        string[] subStateArr = null;
        string subStateStr = null;

        for (int i = 0; i < stateArr.Length; i++)
        {
            // Empty pieces are skipped but i still counts them, so only the first and second
            // pieces become names and any later piece is dropped.
            if (stateArr[i].Length == 0)
            {
                continue;
            }

            charArr = new char[1] { '_' };
            subStateArr = stateArr[i].Split(charArr);

            for (int k = 0; k < subStateArr.Length; k++)
            {
                if (subStateArr[k].Length == 0)
                {
                    continue;
                }
                
                // Lowercases the word, then replaces its first character with the uppercase form:
                // WAKE becomes Wake.
                subStateArr[k] = subStateArr[k].ToLower();
                char changeChar = char.ToUpper(subStateArr[k][0]);
                subStateArr[k] = subStateArr[k].Remove(0, 1);
                subStateArr[k] = subStateArr[k].Insert(0, changeChar.ToString());

                // Appending to the null starting string works because string concatenation treats
                // null as empty.
                subStateStr += subStateArr[k];
            }

            if (i == 0)
            {
                actionData.className = subStateStr;
            }

            if (i == 1)
            {
                actionData.funcName = subStateStr;
            }

            // Cleared so the next piece builds its own name.
            subStateStr = null;
        }
        return actionData;
    }
}
