namespace LanleFen
{
    /// <summary>
    /// A message from the client to the game server, routed by its event name.
    /// </summary>
    public abstract class CSMessage : IMessage
    {
        public abstract string GetEvent();
    }
}
