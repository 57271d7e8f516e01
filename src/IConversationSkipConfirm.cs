/// <summary>
/// Yes answer of the yes/no panel for skipping a conversation.
/// </summary>
public interface IConversationSkipConfirm
{
    void Ok();
}
