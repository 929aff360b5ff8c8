/*
 * Declares the SignalRCore types: connection states and a transport contract. An ITransport
 * reports its transfer mode, type, state and error reason, raises a two-state change event, and
 * handles starting a connection, starting a close and sending byte messages. InvocationMessage
 * carries a target name, its arguments, an invocation id and a nonblocking flag.
 */
using System;

namespace BestHTTP.SignalRCore
{
    public enum ConnectionStates {
        Initial, Authenticating, Negotiating, Connected, CloseInitiated, Closed
    }

    public interface ITransport
    {
        TransferModes TransferMode { get; }
        TransportTypes TransportType { get; }
        TransportStates State { get; }
        string ErrorReason { get; }
        event Action<TransportStates, TransportStates> OnStateChanged;
        void StartConnect();
        void StartClose();
        void Send(byte[] msg);
    }

    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    public enum TransferModes {
        Binary, Text
    }

    public enum TransportStates {
        Initial, Connecting, Connected, Closing, Failed, Closed
    }

    public enum TransportTypes {
        /// <summary>
        /// WebSocket is the only member, so every TransportTypes value a transport reports is
        /// WebSocket.
        /// </summary>
        WebSocket
    }
}

namespace BestHTTP.SignalRCore.Messages
{
    public struct InvocationMessage
    {
        public MessageTypes type;
        public string invocationId;
        public bool nonblocking;
        public string target;
        public object[] arguments;
    }
}
