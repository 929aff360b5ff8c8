// Stand-in for BestHTTP's SignalR Core MessageTypes (the kinds of hub protocol message). The
// SignalR Core client is not here: only its name is used.
namespace BestHTTP.SignalRCore.Messages
{
    public enum MessageTypes
    {
    }
}
