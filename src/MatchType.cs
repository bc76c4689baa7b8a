/// <summary>
/// Race size; Fourteen, its sole value, fits the fourteen horses and lanes.
/// </summary>
public enum MatchType
{
    Fourteen,
}
