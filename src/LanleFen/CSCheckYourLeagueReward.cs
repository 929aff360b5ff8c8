/*
 * Message sent under the CS_CHECK_YOUR_LEAGUE_REWARD event, carrying one received flag that stays
 * false unless the caller passes true.
 */
namespace LanleFen
{
    public class CSCheckYourLeagueReward : CSMessage
    {
        public bool received;

        public CSCheckYourLeagueReward(bool isReceived = false)
        {
            received = isReceived;
        }
        

        public override string GetEvent()
        {
            return ExtEvents.CS_CHECK_YOUR_LEAGUE_REWARD;
        }
    }
}
