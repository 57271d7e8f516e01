/// <summary>
/// A piece of equipment. The data fields come from Equipments.xml; native_id, condition and slot
/// belong to an owned copy (slot is negative while stored, positive while worn).
/// </summary>
public class EquipmentData {
    public int id;
    public string name = string.Empty;
    public string dpName = string.Empty;
    public string upgradeName = string.Empty;
    public float[] dmg = new float[2];
    public float df;
    public int max_hp;
    public int max_hunger;
    public int max_mental;
    public int crit;
    public int luck;
    public int acc;
    public int evade;
    public int max_condition;

    public int native_id;
    public int condition;
    public int slot;

    /// <summary>A separate copy, damage range included.</summary>
    public EquipmentData Clone() {
        EquipmentData data = (EquipmentData)MemberwiseClone();
        data.dmg = (float[])dmg.Clone();
        return data;
    }
}
