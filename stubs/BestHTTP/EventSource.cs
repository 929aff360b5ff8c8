// Stand-in for BestHTTP's Server-Sent Events client (BestHTTP.ServerSentEvents.EventSource). It is
// not here: only its name is used.
namespace BestHTTP.ServerSentEvents
{
    public class EventSource
    {
    }
}
