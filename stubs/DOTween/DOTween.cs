// Stands in for DOTween (Demigiant, namespace DG.Tweening). Only what the build calls is here.
namespace DG.Tweening
{
    public partial class Tween
    {
    }

    public partial class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
}

namespace DG
{
}
