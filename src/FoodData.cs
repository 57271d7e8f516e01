using System.Collections.Generic;

/// <summary>
/// What eating a food does: "hp", "hunger" and "mental" changes, plus BUFF_KIND names (an UP buff
/// is granted, any other kind is cured). An empty one (GameManager.EatFood on a creature being
/// killed) changes nothing.
/// </summary>
public class FoodData {
    public string name = string.Empty;
    public Dictionary<string, int> dicData = new Dictionary<string, int> { { "hp", 0 }, { "hunger", 0 }, { "mental", 0 } };
}
