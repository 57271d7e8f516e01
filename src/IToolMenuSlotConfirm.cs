/// <summary>
/// Yes answer of the yes/no panel for emptying a tool menu slot.
/// </summary>
public interface IToolMenuSlotConfirm
{
    void Ok();
}
