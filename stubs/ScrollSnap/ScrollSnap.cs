// Stand-in for the ScrollSnapExtension scroll views (snap a scroll list to one child): they keep
// the index they were sent to.
using UnityEngine;

namespace ScrollSnapExtension
{
    public partial class ScrollSnapWrap : MonoBehaviour
    {
    }

    public partial class ScrollSnapMenu : MonoBehaviour
    {
    }
}
