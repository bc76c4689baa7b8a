/// <summary>
/// Parameter handed to a game state's Enter.
/// </summary>
public class StateParam
{
}
