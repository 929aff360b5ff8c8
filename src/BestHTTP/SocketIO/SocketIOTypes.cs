/*
 * Declares Socket.IO error kinds, event callback signatures, a JSON encoder that works on lists of
 * objects, and the transport states and types.
 */
using System.Collections.Generic;

namespace BestHTTP.SocketIO
{
    public enum SocketIOErrors {
        UnknownTransport, UnknownSid, BadHandshakeMethod, BadRequest, Internal, User, Custom
    }
}

namespace BestHTTP.SocketIO.Events
{
    /// <summary>
    /// Acknowledgement and event callbacks share one signature: socket, packet, and params
    /// arguments.
    /// </summary>
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}

namespace BestHTTP.SocketIO.JsonEncoders
{
    public interface IJsonEncoder
    {
        List<object> Decode(string json);
        string Encode(List<object> obj);
    }
}

namespace BestHTTP.SocketIO.Transports
{
    public enum TransportStates {
        Connecting, Opening, Open, Closed, Paused
    }

    public enum TransportTypes {
        Polling, WebSocket
    }
}
