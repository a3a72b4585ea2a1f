// Stand-in for UnityEngine.EventSystems.PointerEventData: the (empty) data of a pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
