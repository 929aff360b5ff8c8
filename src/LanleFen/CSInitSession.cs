namespace LanleFen
{
    /// <summary>
    /// Starts the session when the link opens, with the code the client holds (0 on a first run);
    /// the server answers SCInitSession with the player's code, then SCClientConfig.
    /// </summary>
    public class CSInitSession : CSMessage
    {
        public int code;

        public CSInitSession()
        {
            code = AccountManager.Instance.Code;
        }

        public override string GetEvent()
        {
            return Events.CS_INIT_SESSION;
        }
    }
}
