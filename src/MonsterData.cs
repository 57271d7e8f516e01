/// <summary>
/// A monster's stats: max hp, base damage per hit, mental damage per hit and the player's base hit
/// chance (percent) for each of the three attack choices.
/// </summary>
public class MonsterData {
    public string name = string.Empty;
    public float hp;
    public float dmg;
    public int mental;
    public int[] accArr = new int[3];

    /// <summary>A separate copy for a battle, so the template keeps its hp.</summary>
    public MonsterData Clone() {
        MonsterData data = (MonsterData)MemberwiseClone();
        data.accArr = (int[])accArr.Clone();
        return data;
    }
}
