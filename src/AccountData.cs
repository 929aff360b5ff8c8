/*
 * Serializable pair of client and server account data, the form in which
 * ExtAccountManager.SetAccountData receives an account to apply.
 */
using System;
using LanleFen;
using UnityEngine;
using Object = System.Object;

[Serializable]
public class AccountData
{
    public ClientData clientData;
    public ServerData serverData;

    public AccountData()
    {
        
    }

    public AccountData(ClientData clientData, ServerData serverData)
    {
        this.clientData = clientData;
        this.serverData = serverData;
    }

}
