/*
 * Decides each horse's rank and speed for every stage of the race on behalf of Race. Race calls
 * generateHorseRace when a stage begins, and it first refreshes rank_list. The ranks are shuffled
 * at random except on stage 4, where the final ranks come from the current match in BetData. It
 * then gives each horse a speed that brings it to its marker on the next line in a time that grows
 * with its rank. Race reads the results back per horse through getCurrentHorseSpeed and
 * getCurrentHorseRank.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-stage snapshot of one horse; id is 1-based and current_rank runs from 1 to 14.
/// </summary>
public class Horse
{
	public int id;
	public int current_rank;
	public int current_line_number;
	public float current_speed;
	public Vector3 current_pos;
}

public class RaceAI 
{
    const int MAX_HORSE = 14;

    /// <summary>
    /// Created once and shared; rank_list is filled only when it is empty, so its last order
    /// carries into later races.
    /// </summary>
    public static RaceAI Instance = new RaceAI();

    public float[] near_part_track_length;
    public float[] far_part_track_length;

    public List<int>[] multi_rank_list;
    public List<int> rank_list;
	public List<Horse> horse_list;

    public int max_line_number = 6;
    public float base_time = 10;
	/// <summary>
	/// Seconds per stage, indexed from 0 to max_line_number; a zero entry is replaced by 1 when
	/// speeds are computed.
	/// </summary>
	public float[] travel_time = {10, 10, 0f, 0, 10, 3f, 0};


    RaceAI()
    {
        horse_list = new List<Horse>();
        rank_list = new List<int>();
        // One slot per stage index from 0 to 6; generateMultiRankList fills slots 0 to 5.
        multi_rank_list = new List<int>[max_line_number+1];
    }

    public void generateMultiRankList(MatchType match_type)
    {
        // Any match type other than Fourteen leaves max_horse at 0, which produces empty lists.
        int max_horse = 0;
        if (match_type == MatchType.Fourteen)
        {
            max_horse = MAX_HORSE;
        }
        
        for (int i = 0; i < max_line_number; i++) 
		{
            List<int> ranks = new List<int>();
            for (int j = 0; j < max_horse; j++) 
			{
				ranks.Add(j);
			}
            
            Utils.Shuffle<int>(ranks);

            multi_rank_list[i] = ranks;         
		}
    }

    public void refreshRankList(MatchType match_type, bool isFinalRank = false)
    {
        int max_horse = 0;
        if (match_type == MatchType.Fourteen)
        {
            max_horse = MAX_HORSE;
        }

		// rank_list maps horse index to rank: it starts as 1 to 14, and afterwards only its order
		// changes.
		if (rank_list.Count == 0) 
        {
			for (int i = 0; i < max_horse; i++) 
			{
				rank_list.Add(i+1);
			}
		}

        if (isFinalRank)
        {
            MatchInfo match_info = BetData.Instance.getCurrentMatchInfo();

            for (int i = 0; i < max_horse; i++)
            {
                // Final ranks come from the match record, where the 1-based id selects the slot,
                // so the record list needs at least max_horse entries.
                rank_list[match_info.match_record_list[i].id - 1] = match_info.match_record_list[i].rank;
            }            
        }
        else
        {
		    // Random.Range with int arguments excludes the upper bound, so this gives 10 to 99
		    // shuffles.
		    int swap_count = Random.Range(10, 100);
		    for (int i = 0; i < swap_count; i++) 
		    {
				Utils.Shuffle<int>(rank_list);
			    
		    }

		    bool isSorted = true;
		    for (int i = 0; i < rank_list.Count; i++) 
		    {
			    if (rank_list[i] != i+1)
			    {
				    isSorted = false;
			    }
		    }

		    // If the shuffles leave the identity order, one more shuffle is applied.
		    if(isSorted)
		    {
			    Utils.Shuffle<int>(rank_list);
		    }
        }
    }

    public void generateHorseRace(MatchType match_type, int line_number, List<GameObject> go_list, GameObject[] lines)
    {
		List<Horse> last_horse_list = new List<Horse>();
		// Copied before clearing, so the final stage can reuse each horse's previous speed.
		foreach (Horse horse in horse_list)
		{
			last_horse_list.Add(horse);
		}
		horse_list.Clear();

        int max_horse = 0;
        if (match_type == MatchType.Fourteen)
        {
            max_horse = MAX_HORSE;
        }
		if (line_number == 4)
		{
			refreshRankList(match_type, true);
		}
		else
		{
			refreshRankList(match_type, false);
		}

        // A zero travel_time would divide by zero below, so 1 is used instead.
        if (travel_time[line_number] == 0)
        {
            base_time = 1;
        }
        else
        {
            base_time = travel_time[line_number];
        }

        for (int i = 0; i < MAX_HORSE; i++) 
		{
            // Stage 3 is the turnaround, where Race moves the horses itself, so every horse gets
            // speed 0.
            if (line_number == 3)
            {
                Horse h = new Horse();
                h.id = i + 1;
                h.current_line_number = line_number;
                h.current_rank = rank_list[i];
                h.current_pos = go_list[i].transform.position;
                h.current_speed = 0;
                horse_list.Add(h);
            }
            else
            {
                Horse h = new Horse();
                h.id = i + 1;
                h.current_line_number = line_number;
                h.current_rank = rank_list[i];

                if (line_number < max_line_number)
                {
					// Speed covers the x gap to the next marker in base_time stretched by 1% for
					// each rank below first. A gap of -100 with base_time 10 gives -10 per second
					// for rank 1, and -100 / 11.3, about -8.85, for rank 14.
					h.current_speed = (lines[line_number+1].transform.FindChild("Pos"+i).position.x - go_list[i].transform.position.x) / (base_time * (1 + (h.current_rank - 1) * 0.01f));
                }
                else if (line_number == max_line_number)
                {
					// At the last stage there is no next marker, so the previous stage's speed
					// carries on; this needs last_horse_list to hold 14 horses.
					h.current_speed = last_horse_list[i].current_speed;
                }
                else
                {
                    h.current_speed = 0;
                }
                
                h.current_pos = go_list[i].transform.position;
                horse_list.Add(h);
            }
		}
	}

	public float getCurrentHorseSpeed(int index)
	{
		return horse_list[index].current_speed;
	}

	/// <summary>
	/// Returns the speed of the rank-1 horse rather than the largest value, or 0 if no horse has
	/// rank 1.
	/// </summary>
	public float getCurrentMaxSpeed()
	{
		for (int i = 0; i < MAX_HORSE; i++) 
		{
			if (getCurrentHorseRank(i) == 1)
			{
				return getCurrentHorseSpeed(i);
			}
		}
		return 0;
    }

    public float getCurrentMinSpeed()
    {
        for (int i = 0; i < MAX_HORSE; i++)
        {
            if (getCurrentHorseRank(i) == MAX_HORSE)
            {
                return getCurrentHorseSpeed(i);
            }
        }
        return 0;
    }

	public int getCurrentHorseRank(int index)
	{
		return horse_list[index].current_rank;
	}

	/// <summary>
	/// Inverts rank to id: slot rank-1 receives the horse's id, so horse 3 with rank 1 gives ids[0]
	/// = 3. Ranks must lie within 1 to Count, and a rank that no horse holds leaves 0.
	/// </summary>
	public List<int> getCurrentHorseListByRank()
	{
		List<int> ids = new List<int>();
		for (int j = 0; j < horse_list.Count; j++) 
		{
			ids.Add(0);
		}
		
		for (int i = 0; i < horse_list.Count; i++) 
		{
			ids[horse_list[i].current_rank-1] = horse_list[i].id;
		}

		return ids;
	}
}
