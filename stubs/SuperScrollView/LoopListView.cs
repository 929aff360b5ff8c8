// Stand-in for SuperScrollView's recycled list view (LoopListView2): it asks its item callback for
// each shown row.
using UnityEngine;

namespace SuperScrollView
{
    public partial class LoopListView2 : MonoBehaviour
    {
    }

    public partial class LoopListViewItem2 : MonoBehaviour
    {
    }
}
