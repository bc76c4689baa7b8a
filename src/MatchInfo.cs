/*
 * Match data: the per-horse results, which Example.enterBet refills in finishing order.
 */
using System.Collections.Generic;

public class MatchInfo
{
    public List<MatchRecord> match_record_list = new List<MatchRecord>();
}
