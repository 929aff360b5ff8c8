// Stand-in for BestHTTP's ConnectionBase (a pooled HTTP connection). The HTTP client is not here:
// only its name is used.
namespace BestHTTP
{
    public class ConnectionBase
    {
    }
}
