using System;

/// <summary>
/// What the client holds of the account: the language and name the player chose, and the game
/// state snapshot.
/// </summary>
[Serializable]
public class ClientData
{
    public string language;
    public string name;
    public ExtClientData extClientData;

    public ClientData()
    {
    }
}
