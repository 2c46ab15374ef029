// Stand-in for the Unity engine's EventSystem (not Unity's code): one that always exists (current); it
// answers whether the last pointer event the host sent hit a UI object.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        internal bool pointerOverUI;

        public bool IsPointerOverGameObject() { return pointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }
}
