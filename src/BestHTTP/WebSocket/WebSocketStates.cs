/*
 * Lists WebSocket lifecycle states, from connecting to closed, stored as bytes.
 */
namespace BestHTTP.WebSocket
{
    public enum WebSocketStates : byte
    {
        Connecting,
        Open,
        Closing,
        Closed,
        Unknown
    }
}
