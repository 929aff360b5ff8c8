namespace SkyGameKit
{
    /// <summary>
    /// A wave waits NotStarted until it starts, runs Started, and is Ended once all its turns
    /// have ended.
    /// </summary>
    public enum WaveState
    {
        NotStarted,
        Started,
        Ended
    }
}
