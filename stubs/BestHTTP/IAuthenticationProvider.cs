// Stand-in for BestHTTP's SignalR Core IAuthenticationProvider. The SignalR Core client is not
// here: only its name is used.
namespace BestHTTP.SignalRCore
{
    public interface IAuthenticationProvider
    {
    }
}
