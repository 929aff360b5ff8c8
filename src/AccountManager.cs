using System.Collections.Generic;
using LanleFen;

/// <summary>
/// The player's account on the game server: the code the server gave it and the changes that
/// wait for the server's answer.
/// </summary>
public class AccountManager
{
    private static AccountManager _instance = null;

    /// <summary>
    /// Built on the first read of Instance and reused afterwards.
    /// </summary>
    public static AccountManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AccountManager();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The account code the server assigns at the session start (SCInitSession), kept in the
    /// saves; 0 while none has been received.
    /// </summary>
    public int Code
    {
        get { return SaveLoadHandler.Exist("AccountCode") ? SaveLoadHandler.Load<int>("AccountCode") : 0; }
        set { SaveLoadHandler.Save("AccountCode", value); }
    }

    /// <summary>
    /// What changed, keyed by the sequence number of its update; SCUpdateAccountRsp removes an
    /// entry when the server answers that sequence.
    /// </summary>
    public Dictionary<int, string> DictWhatChanged { get; private set; }

    private int sequence;

    private AccountManager()
    {
        DictWhatChanged = new Dictionary<int, string>();
    }

    /// <summary>
    /// Records the change described by log under the next sequence number and, while the game
    /// server is connected, sends it with a snapshot of the account; the entry waits in
    /// DictWhatChanged until the server answers that sequence.
    /// </summary>
    public void UpdateToServer(string log)
    {
        sequence++;
        DictWhatChanged[sequence] = log;
        if (LanleFenClient.IsConnected)
        {
            ClientData clientData = new ClientData();
            clientData.language = I2.Loc.LocalizationManager.CurrentLanguage;
            clientData.name = UserInfoHandler.Instance.UserInfo.name;
            clientData.extClientData = ExtAccountManager.Instance.GetExtClientData();
            LanleFenClient.Instance.Send(new CSUpdateAccount(sequence, log, clientData));
        }
    }

    /// <summary>
    /// A Facebook login made from the community popup is reported to the server with the
    /// Facebook name.
    /// </summary>
    public void OnFbLogin(FBUser fbUser)
    {
        UpdateToServer("FB login " + fbUser.name);
    }
}
