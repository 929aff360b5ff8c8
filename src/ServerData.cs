/*
 * Serializable server half of AccountData: account code, token, country and an ExtServerData
 * object.
 */
using System;
using Defines;
using UnityEngine;

[Serializable]
public class ServerData
{
    public int code;
    public string token;
    public string country;
    
    public ExtServerData extServerData;

    public ServerData()
    {
        
    }
    
    
}
