/// <summary>
/// Speech bubble of the intro story's second speaker (StoryPanalManager alternates A and B).
/// </summary>
public class SpeechBubbleForB : SpeechBubbleForA
{
	public static new SpeechBubbleForB instance;

	void Awake()
	{
		instance = this;

		objBubble.SetActive(false);
	}
}
