// Stand-in for BestHTTP's Socket.IO Socket. The Socket.IO client is not here: only its name is
// used.
namespace BestHTTP.SocketIO
{
    public class Socket
    {
    }
}
