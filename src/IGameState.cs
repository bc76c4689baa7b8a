/// <summary>
/// Base of the game states: Enter makes the state current in the GameManager, Exit hands on to the
/// next state.
/// </summary>
public abstract class IGameState {

    public State state;
    protected EnterExitState enter_state;

    public IGameState(EnterExitState enterState)
    {
        enter_state = enterState;
    }

    public virtual void Enter(StateParam stateParam)
    {
        GameManager.current_gamestate = this;
        GameManager.current_stateparam = stateParam;
    }

    public virtual void Exit(IGameState nextState = null, StateParam nextStateParam = null, EnterExitState exitState = EnterExitState.CloseUI)
    {
        if (nextState != null)
        {
            nextState.Enter(nextStateParam);
        }
    }
}
