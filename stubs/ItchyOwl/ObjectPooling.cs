// Stand-in for ItchyOwl's GameObjectPooler.
namespace ItchyOwl.ObjectPooling
{
}
