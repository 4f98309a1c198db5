// Stand-in for Unity UI's UIBehaviour (UnityEngine.EventSystems): the base of UI components, whose messages subclasses override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
    }
}
