/*
 * Betting step of the game: Enter sets the current state to State.Bet and then passes the
 * parameter on to IGameState, and Exit forwards its arguments unchanged.
 */
using UnityEngine;

public class BetState : IGameState {

	public BetState(EnterExitState enterState = EnterExitState.CloseUI)  
        : base(enterState)
    {   
    }

    public override void Enter(StateParam stateParam)
    {
        state = State.Bet;

        base.Enter (stateParam);
    }

    public override void Exit(IGameState nextState = null, StateParam nextStateParam = null, EnterExitState exitState = EnterExitState.CloseUI)
    {       
        base.Exit (nextState, nextStateParam, exitState);
	}
}
