using System.Collections.Generic;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Declares the SignalR client types. These are the connection lifecycle states, the kinds of
    /// server message, the callback signatures, the protocol versions, the request kinds and the
    /// transports. IHub lets a Connection send ClientMessages through a hub, check sent message
    /// ids, and route incoming method calls and server messages to it. IServerMessage objects
    /// report their MessageTypes and fill themselves from parsed data through Parse.
    /// </summary>
    public enum ConnectionStates {
        Initial, Authenticating, Negotiating, Connecting, Connected, Reconnecting, Closed
    }

    public enum MessageTypes {
        KeepAlive, Data, Multiple, Result, Failure, MethodCall, Progress
    }

    /// <summary>
    /// OnErrorDelegate also exists in BestHTTP.ServerSentEvents with a different signature, so code
    /// that imports both namespaces must qualify the name.
    /// </summary>
    public delegate void OnClosedDelegate(Connection connection);
    public delegate void OnConnectedDelegate(Connection connection);
    public delegate void OnErrorDelegate(Connection connection, string error);
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);
    /// <summary>
    /// The RequestTypes argument tells the handler which kind of request the HTTPRequest is, such
    /// as Negotiate or Poll, before that request is sent.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>
    /// Backed by a byte. Protocol_2_0 is 0 and the default, and the later versions follow in order.
    /// </summary>
    public enum ProtocolVersions : byte {
        Protocol_2_0, Protocol_2_1, Protocol_2_2
    }

    public enum RequestTypes {
        Negotiate, Connect, Start, Poll, Send, Reconnect, Abort, Ping
    }

    public enum TransportTypes {
        WebSocket, ServerSentEvents, LongPoll
    }
}

namespace BestHTTP.SignalR.Authentication
{
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}

namespace BestHTTP.SignalR.Hubs
{
    public interface IHub
    {
        Connection Connection { get; set; }
        bool Call(ClientMessage msg);
        /// <summary>
        /// Ids are ulong, the same type as IHubMessage.InvocationId, so a hub can match a reply
        /// against calls it has sent.
        /// </summary>
        bool HasSentMessageId(ulong id);
        void Close();
        void OnMethod(MethodCallMessage msg);
        void OnMessage(IServerMessage msg);
    }

    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);
    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
}

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Encodes an object to a JSON string, and decodes a message into a string-keyed dictionary.
    /// </summary>
    public interface IJsonEncoder
    {
        string Encode(object obj);
        IDictionary<string, object> DecodeMessage(string json);
    }
}

namespace BestHTTP.SignalR.Messages
{
    public interface IHubMessage
    {
        ulong InvocationId { get; }
    }

    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }
}

namespace BestHTTP.SignalR.Transports
{
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
