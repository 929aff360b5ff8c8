// Stand-in for BestHTTP's WebSocketResponse (the upgraded HTTP response a WebSocket runs over).
// The WebSocket stand-in runs on System.Net.WebSockets and has none: only its name is used.
namespace BestHTTP.WebSocket
{
    public class WebSocketResponse
    {
    }
}
