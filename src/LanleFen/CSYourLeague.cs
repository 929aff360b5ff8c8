/*
 * Message for CS_YOUR_LEAGUE carrying only the leaderboard type, stored as its int value.
 */
namespace LanleFen
{
    public class CSYourLeague : CSMessage
    {
        public int type;
        
        public CSYourLeague(LeaderboardType type)
        {
            this.type = (int) type;
        }

        public override string GetEvent()
        {
            return ExtEvents.CS_YOUR_LEAGUE;
        }
    }
}
