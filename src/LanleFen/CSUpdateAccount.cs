namespace LanleFen
{
    /// <summary>
    /// The account snapshot sent to the server, with what changed since the last one; the server
    /// answers with the same sequence (SCUpdateAccountRsp).
    /// </summary>
    public class CSUpdateAccount : CSMessage
    {
        public int code;
        public int sequence;
        public string log;
        public ClientData clientData;

        public CSUpdateAccount(int sequence, string log, ClientData clientData)
        {
            code = AccountManager.Instance.Code;
            this.sequence = sequence;
            this.log = log;
            this.clientData = clientData;
        }

        public override string GetEvent()
        {
            return Events.CS_UPDATE_ACCOUNT;
        }
    }
}
