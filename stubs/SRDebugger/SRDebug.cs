// Stand-in for SRDebugger's SRDebug (the in-game debug panel; SRDebug.Instance is its debug
// service). Nothing is drawn here, so showing the panel shows nothing.
public sealed class SRDebug
{
    public static readonly SRDebug Instance = new SRDebug();

    public void ShowDebugPanel(bool requireEntryCode)
    {
    }
}
