/*
 * Menu step of the game: Enter sets the current state to State.Menu and then passes the parameter
 * on to IGameState, and Exit forwards its arguments unchanged.
 */
using UnityEngine;

public class MenuState : IGameState {

    public MenuState(EnterExitState enterState = EnterExitState.CloseUI)  
        : base(enterState)
    {   
    }

    public override void Enter(StateParam stateParam)
    {
        state = State.Menu;

        base.Enter (stateParam);
    }

    public override void Exit(IGameState nextState = null, StateParam nextStateParam = null, EnterExitState exitState = EnterExitState.CloseUI)
    {       
        base.Exit (nextState, nextStateParam, exitState);
	}
}
