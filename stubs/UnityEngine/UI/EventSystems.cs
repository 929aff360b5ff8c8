// Stand-in for UnityEngine.EventSystems: the pointer and raycast types the UI scripts name.
namespace UnityEngine.EventSystems
{
    public partial struct RaycastResult
    {
        public GameObject gameObject;
    }

    public partial class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
