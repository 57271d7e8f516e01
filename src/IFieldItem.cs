/// <summary>
/// An object placed in the field that can be switched on and off (Chest).
/// </summary>
public interface IFieldItem
{
    void Activate();
    void Deactivate();
}
