/*
 * Runs a whole race through the example host: bet on level 4, sublevel 2 with a fixed finishing
 * order, build and start the race, then check each frame until the camera is disabled. It checks
 * the race state and its parameter, that stage 4 ranks equal the bet, that the first horse over
 * the line is the bet's winner, that positions stay sorted by rank on the straight stretches, and
 * the cleanup at the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void raceRunsFromTheBetToItsEnd()
    {
        List<int> ids = new List<int> { 6, 13, 2, 9, 14, 1, 11, 4, 8, 3, 12, 5, 10, 7 };
        Example.enterBet(4, 2, ids);
        Race race = Example.buildRace();
        Example.call(race, "Start");
        RaceStateParam param = (RaceStateParam)GameManager.current_stateparam;
        Assert.Equal(State.Race, GameManager.current_gamestate.state);
        Assert.Equal(4, param.level_id);
        Assert.Equal(2, param.sublevel_id);

        int frames = 0;
        List<int> stage_four_ranks = null;
        bool crossed = false;
        Example.runRace(race, () =>
        {
            // Fails the test if the race has not ended within 10000 frames, rather than looping
            // forever.
            Assert.True(++frames < 10000);
            // Takes the ranking only on the first frame of stage 4, before later stages can change
            // it.
            if (Race.line_number == 4 && stage_four_ranks == null)
            {
                stage_four_ranks = RaceAI.Instance.getCurrentHorseListByRank();
            }
            if (Race.isCrossTheLine && !crossed)
            {
                crossed = true;
                // Race.ranks[0] holds the first horse across the line, which must be the first id
                // of the bet.
                Assert.Equal(ids[0], Race.ranks[0]);
            }
            // Leader first: x falls along the list on the way out (stages 0-1), rises on the way back.
            if (Race.line_number < 2 || Race.line_number > 3)
            {
                List<float> by_position = race.pos_list.OrderBy(x => Race.line_number < 2 ? -x : x).ToList();
                Assert.Equal(by_position, race.pos_list);
            }
        });

        // After the race, time scale must be back at 1, the crow, gallop and finish sounds must be
        // stopped, and the camera disabled, which is also what ended the loop.
        Assert.Equal(ids, stage_four_ranks);
        Assert.True(crossed);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioController.IsPlaying("crow") || AudioController.IsPlaying("horse_gallop") || AudioController.IsPlaying("cross_the_line"));
        Assert.False(race.moveCamera.enabled);
    }
}
