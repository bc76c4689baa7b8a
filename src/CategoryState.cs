/*
 * Category step of the game: Enter sets the current state to State.Category and then passes the
 * parameter on to IGameState, and Exit forwards its arguments unchanged.
 */
using UnityEngine;

public class CategoryState : IGameState {

	public CategoryState(EnterExitState enterState = EnterExitState.CloseUI)  
        : base(enterState)
    {   
    }

    public override void Enter(StateParam stateParam)
    {
        state = State.Category;

        base.Enter (stateParam);
    }

    public override void Exit(IGameState nextState = null, StateParam nextStateParam = null, EnterExitState exitState = EnterExitState.CloseUI)
    {       
        base.Exit (nextState, nextStateParam, exitState);
	}
}
