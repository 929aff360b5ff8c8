// Stand-in for BestHTTP's Server-Sent Events message (BestHTTP.ServerSentEvents.Message). No event
// source runs here: only its name is used.
namespace BestHTTP.ServerSentEvents
{
    public class Message
    {
    }
}
