// Namespaces that the shop's container popup (PopupShopContainerSupply) names in usings and uses
// nothing from; the packages behind them are not known.
namespace engineering.norrarex.quatara
{
}

namespace simplelauncher.norrarex.quatara
{
}

namespace UI
{
}
