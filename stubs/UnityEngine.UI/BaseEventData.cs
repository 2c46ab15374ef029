// Stand-in for the Unity engine's BaseEventData (not Unity's code): what an EventTrigger callback is handed.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}
