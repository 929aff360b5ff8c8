using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class PaginationScript : MonoBehaviour, IPointerClickHandler
    {
        public HorizontalScrollSnap hss;
        public int Page;

        /// <summary>
        /// Go to the screen containing this object and set its dot to active
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks do nothing until a HorizontalScrollSnap is assigned. Page is the screen index
            // to go to.
            if (hss != null)
            {
                hss.GoToScreen(Page);
            }
        }
    }
}
