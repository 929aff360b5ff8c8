/*
 * Message for the CS_TOP_LEAGUE event, carrying the requested leaderboard type.
 */
namespace LanleFen
{
    public class CSTopLeague : CSMessage
    {
        public int type;

        public CSTopLeague(LeaderboardType type)
        {
            // The enum is stored as its underlying int, and SCTopLeague casts the int back.
            this.type = (int) type;
        }

        public override string GetEvent()
        {
            return ExtEvents.CS_TOP_LEAGUE;
        }
    }
}
