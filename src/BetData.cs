/// <summary>
/// Single global instance holding the current match, whose records the bet's result fills.
/// </summary>
public class BetData
{
    public static BetData Instance = new BetData();

    MatchInfo current_match_info = new MatchInfo();

    BetData()
    {
    }

    public MatchInfo getCurrentMatchInfo()
    {
        return current_match_info;
    }
}
