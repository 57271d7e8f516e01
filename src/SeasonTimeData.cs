/// <summary>The dayTime at which night starts in a season.</summary>
public class SeasonTimeData {
    public SEASON_STATE seasonState;
    public int day;
}
