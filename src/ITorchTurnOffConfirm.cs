/// <summary>
/// Yes answer of the yes/no panel for turning the torch off.
/// </summary>
public interface ITorchTurnOffConfirm
{
    void Ok();
}
