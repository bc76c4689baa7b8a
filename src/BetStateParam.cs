/// <summary>
/// Parameter for the bet state, carrying the chosen level and sublevel ids.
/// </summary>
public class BetStateParam : StateParam
{
    public int level_id;
    public int sublevel_id;
}
