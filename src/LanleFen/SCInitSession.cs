namespace LanleFen
{
    public class SCInitSession : SCMessage
    {
        public int code;

        public override string GetEvent()
        {
            return Events.SC_INIT_SESSION;
        }

        /// <summary>
        /// The player's code: the one sent, or a new one for a new player; kept in the saves.
        /// </summary>
        public override void OnData()
        {
            AccountManager.Instance.Code = code;
        }
    }
}
