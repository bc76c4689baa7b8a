/*
 * Checks RaceAI's per-stage speeds and rankings on the markers built by Example.buildLines. Horses
 * are bare GameObjects placed on a marker's Pos children. The AI is the shared singleton, so each
 * generateHorseRace call replaces the previous stage's figures, and the bet test depends on
 * Example.enterBet filling the current match first. The last test checks that the random rank
 * lists are permutations.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceAITests
{
    readonly RaceAI ai = RaceAI.Instance;
    /// <summary>
    /// Marker x values are 0, 100, 200, 200, 100, 0, -30, with lane i at z 2i on each.
    /// </summary>
    readonly GameObject[] lines = Example.buildLines();

    [Fact]
    public void speedsFollowTheStageRules()
    {
        // Horse i starts i ahead of marker 0, so each has its own distance to marker 1 (x 100).
        List<GameObject> horses = horsesAt(0);
        for (int i = 0; i < 14; i++)
        {
            // Moves horse i forward by i, so for example horse 5 starts at x 5 and has 95 to go.
            horses[i].transform.position = horses[i].transform.position + new Vector3(i, 0, 0);
        }
        ai.generateHorseRace(MatchType.Fourteen, 0, horses, lines);
        for (int i = 0; i < 14; i++)
        {
            // Expected speed is the distance to marker 1 divided by 10 × (1 + (rank − 1) × 0.01);
            // for example, horse 5 ranked 3 gives 95 / 10.2 ≈ 9.3137, checked to four decimals.
            Assert.Equal((100 - i) / (10 * (1 + (ai.getCurrentHorseRank(i) - 1) * 0.01f)), ai.getCurrentHorseSpeed(i), 4);
        }
        List<int> by_rank = ai.getCurrentHorseListByRank();
        for (int r = 0; r < 14; r++)
        {
            // by_rank holds 1-based horse ids, so subtracting one gives the index that
            // getCurrentHorseRank takes.
            Assert.Equal(r + 1, ai.getCurrentHorseRank(by_rank[r] - 1));
        }
        Assert.Equal(ai.getCurrentHorseSpeed(by_rank[0] - 1), ai.getCurrentMaxSpeed());
        Assert.Equal(ai.getCurrentHorseSpeed(by_rank[13] - 1), ai.getCurrentMinSpeed());

        // Stage 2 has no travel time, so base_time is 1: 100 to marker 3 (x 200) in 1 s for rank 1.
        ai.generateHorseRace(MatchType.Fourteen, 2, horsesAt(1), lines);
        Assert.Equal(1, ai.base_time);
        Assert.Equal(100, ai.getCurrentMaxSpeed(), 4);

        ai.generateHorseRace(MatchType.Fourteen, 3, horsesAt(2), lines);
        // Stage 3 runs from marker 2 to marker 3, both at x 200, so there is no distance and every
        // speed must be 0.
        Assert.All(Enumerable.Range(0, 14), i => Assert.Equal(0, ai.getCurrentHorseSpeed(i)));

        ai.generateHorseRace(MatchType.Fourteen, 5, horsesAt(4), lines);
        List<float> speeds = Enumerable.Range(0, 14).Select(ai.getCurrentHorseSpeed).ToList();
        // Stage 5 heads from marker 4 (x 100) back toward x 0, so each speed is negative.
        Assert.All(speeds, speed => Assert.True(speed < 0));
        ai.generateHorseRace(MatchType.Fourteen, 6, horsesAt(5), lines);
        // The test expects stage 6 to report exactly the speeds stage 5 produced.
        Assert.Equal(speeds, Enumerable.Range(0, 14).Select(ai.getCurrentHorseSpeed));
    }

    [Fact]
    public void stageFourRanksAreTheBetResult()
    {
        List<int> ids = new List<int> { 9, 4, 12, 1, 14, 7, 2, 11, 5, 13, 3, 8, 10, 6 };
        Example.enterBet(1, 1, ids);
        ai.generateHorseRace(MatchType.Fourteen, 4, horsesAt(3), lines);
        // enterBet stored the ids as records ranked 1 to 14 in list order, and the stage-4 ranking
        // must reproduce that order.
        Assert.Equal(ids, ai.getCurrentHorseListByRank());
    }

    [Fact]
    public void rankListsAreShuffledPermutations()
    {
        for (int n = 0; n < 100; n++)
        {
            ai.refreshRankList(MatchType.Fourteen);
            // Sorting must give 1..14 exactly once each, so no rank is duplicated or missing.
            Assert.Equal(Enumerable.Range(1, 14), ai.rank_list.OrderBy(rank => rank));
            Assert.NotEqual(Enumerable.Range(1, 14), ai.rank_list);
        }

        ai.generateMultiRankList(MatchType.Fourteen);
        for (int stage = 0; stage < ai.max_line_number; stage++)
        {
            // Each stage's list in multi_rank_list holds 0..13, unlike rank_list's 1..14.
            Assert.Equal(Enumerable.Range(0, 14), ai.multi_rank_list[stage].OrderBy(rank => rank));
        }
    }

    List<GameObject> horsesAt(int line)
    {
        List<GameObject> horses = new List<GameObject>();
        for (int i = 0; i < 14; i++)
        {
            GameObject horse = new GameObject("Horse" + i);
            horse.transform.position = lines[line].transform.FindChild("Pos" + i).position;
            horses.Add(horse);
        }
        return horses;
    }
}
