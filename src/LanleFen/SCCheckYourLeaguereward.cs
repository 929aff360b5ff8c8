/*
 * Response for SC_CHECK_YOUR_LEAGUE_REWARD. OnData passes the personalLeagueResult list to
 * FakeLeaderboardHandler.ClaimReward, which handles the claiming.
 */
using System.Collections.Generic;
using MoreMountains.Tools;

namespace LanleFen
{
    public class SCCheckYourLeagueReward : SCMessage
    {
        public List<LeagueReward> personalLeagueResult;
        
        public override string GetEvent()
        {
            return ExtEvents.SC_CHECK_YOUR_LEAGUE_REWARD;
        }

        public override void OnData()
        {
            FakeLeaderboardHandler.Instance.ClaimReward(personalLeagueResult);
        }
    }
}
