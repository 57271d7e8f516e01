/*
 * Starts the opening tutorial by laying the character down and playing the first conversation
 * event.
 */
using UnityEngine;

public class IntroTutorialManager : MonoSingleton<IntroTutorialManager>
{
    public override void Init()
    {
        base.Init();
    }

    // =========================================================================

    public void IntroTutorial()
    {
        // The conversation is assigned before Action() so it plays that event.
        Character.instance.Lie();

        MonoSingleton<ActionManager>.instance.conversationEventData = LocalData.conversationEventDataList[0];
        MonoSingleton<ActionManager>.instance.Action();
    }
}
