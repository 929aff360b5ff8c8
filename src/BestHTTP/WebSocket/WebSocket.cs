/*
 * Declares callback signatures for WebSocket open, text-message, incomplete-frame and error
 * events; each passes the WebSocket concerned plus any message, frame or reason.
 */
using BestHTTP.WebSocket.Extensions;
using BestHTTP.WebSocket.Frames;
using BestHTTP.Extensions;


namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
