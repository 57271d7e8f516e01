/// <summary>
/// Yes answer of the yes/no panel for removing a placed tool.
/// </summary>
public interface IToolRemoveConfirm
{
    void Ok();
}
