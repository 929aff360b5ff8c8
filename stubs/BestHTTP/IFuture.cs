// Stand-in for BestHTTP's IFuture<T> (a value that arrives later). Nothing hands one out here: only
// its name is used.
namespace BestHTTP.Futures
{
    public interface IFuture<T>
    {
    }
}
