/// <summary>
/// Yes answer of the yes/no panel for swapping the item in a tool slot for another source item.
/// </summary>
public interface IToolMenuSourceItemConfirm
{
    void Ok();
}
