/*
 * Checks that GameManager.SwitchTo makes each of five states current in turn, reporting the
 * matching State value and holding the very parameter object that was passed. Since the game keeps
 * these in statics, a state left by another test may be current at the start.
 */
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameStateTests
{
    [Fact]
    public void switchToMakesEachStateAndItsParamCurrent()
    {
        IGameState[] states = { new MenuState(), new DailyRewardState(), new CategoryState(), new BetState(), new RaceState() };
        State[] expected = { State.Menu, State.DailyReward, State.Category, State.Bet, State.Race };
        StateParam[] stateParams = { new StateParam(), new StateParam(), new StateParam(), new BetStateParam(), new RaceStateParam(-100, new GameObject("Race")) };
        for (int i = 0; i < states.Length; i++)
        {
            // Once a state is current, the switch goes through that state's Exit, which calls the
            // next state's Enter, so the loop tests that hand-over as well.
            GameManager.Instance.SwitchTo(states[i], stateParams[i], EnterExitState.CloseUI);
            Assert.Same(states[i], GameManager.current_gamestate);
            Assert.Equal(expected[i], GameManager.current_gamestate.state);
            Assert.Same(stateParams[i], GameManager.current_stateparam);
        }
    }
}
