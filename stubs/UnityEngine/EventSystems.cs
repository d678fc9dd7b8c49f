// Stand-in for UnityEngine.EventSystems: the UI behaviour base and the pointer-click handler interface UI buttons carry.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { }
}
