// Stand-in for the Unity engine's UI Selectable (not Unity's code): the base of pointer-driven controls;
// interactable gates clicks, image is the Image on the same object.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }

        internal bool IsInteractable() { return interactable && enabled; }
    }
}
