/*
 * Declares the Server-Sent Events callback signatures and the connection lifecycle states. The
 * state-change handler receives both the old and the new state.
 */
namespace BestHTTP.ServerSentEvents
{
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
    public delegate void OnEventDelegate(EventSource eventSource, Message message);
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
    /// <summary>
    /// Returns a bool, so a handler can answer whether the EventSource should retry.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    public enum States {
        Initial, Connecting, Open, Retrying, Closing, Closed
    }
}
