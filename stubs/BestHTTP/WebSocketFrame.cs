// Stand-in for BestHTTP's WebSocketFrame (an outgoing frame). The WebSocket stand-in runs on
// System.Net.WebSockets and builds no frames: only its name is used.
namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrame
    {
    }
}
