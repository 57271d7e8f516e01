/// <summary>
/// Per-round hp, hunger and mental changes for one season and time of day. dayMaxValue is the
/// dayTime at which night starts; dayTime and seasonTime are the running clock of curSeasonData.
/// </summary>
public class SeasonData {
    public string name = string.Empty;
    public SEASON_STATE seasonState;
    public DAY_STATE dayState;
    public int hp;
    public int hunger;
    public int mental;
    public int dayMaxValue;
    public int dayTime;
    public int seasonTime;
}
