namespace LanleFen
{
    /// <summary>
    /// A message from the game server, routed by its event name; OnData applies it once its fields
    /// are filled.
    /// </summary>
    public abstract class SCMessage : IMessage
    {
        public abstract string GetEvent();

        public virtual void OnData()
        {
        }
    }
}
