/// <summary>
/// Single global instance that switches between the game states; the current state and its
/// parameter are static so any script can read them.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    public static IGameState current_gamestate;
    public static StateParam current_stateparam;

    GameManager()
    {
    }

    public void SwitchTo(IGameState nextState, StateParam nextStateParam, EnterExitState exitState)
    {
        if (current_gamestate != null)
        {
            current_gamestate.Exit(nextState, nextStateParam, exitState);
        }
        else
        {
            nextState.Enter(nextStateParam);
        }
    }
}
