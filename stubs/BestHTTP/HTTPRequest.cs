// Stand-in for BestHTTP's HTTPRequest. The HTTP client is not here (only its WebSocket client is):
// only its name is used.
namespace BestHTTP
{
    public class HTTPRequest
    {
    }
}
