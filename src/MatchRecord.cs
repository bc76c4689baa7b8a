/// <summary>
/// One horse's result in a match; id and rank are both 1-based.
/// </summary>
public class MatchRecord
{
    public int id;
    public int rank;
}
