// Stand-in for PoolManager (PathologicalGames): named pools that spawn copies of a prefab.
namespace PathologicalGames
{
}
