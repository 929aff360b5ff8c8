// Stand-in for the uFunc package: the scripts only name its namespace.
namespace uFunc
{
}
