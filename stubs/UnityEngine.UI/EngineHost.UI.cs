// Stand-in for the Unity engine's UI input delivery (not Unity's code): the host's pointer events and
// dropdown choices. An event goes to the nearest object, from the target up through its parents, that has
// an enabled EventTrigger or Selectable (as the engine bubbles pointer events); there it reaches every
// EventTrigger entry of that type, and a click also runs an interactable Button's onClick and flips an
// interactable Toggle. Each event makes EventSystem.current.IsPointerOverGameObject() answer whether the
// target was a live UI object, until the next one.
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static void PointerDown(GameObject go) { Send(go, EventTriggerType.PointerDown); }
        public static void PointerUp(GameObject go) { Send(go, EventTriggerType.PointerUp); }
        public static void Click(GameObject go) { Send(go, EventTriggerType.PointerClick); }

        public static void SelectDropdown(GameObject go, int index)
        {
            EventSystem.current.pointerOverUI = true;
            go.GetComponent<Dropdown>().value = index;
        }

        static partial void ResetUI() { EventSystem.current.pointerOverUI = false; }

        static void Send(GameObject go, EventTriggerType type)
        {
            EventSystem.current.pointerOverUI = go.activeInHierarchy;
            if (!go.activeInHierarchy) return;
            var data = new BaseEventData();
            for (var t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.GetComponents<MonoBehaviour>()
                    .Where(c => c.enabled && (c is EventTrigger || c is Selectable)).ToArray();
                if (handlers.Length == 0) continue;
                foreach (var c in handlers)
                {
                    if (c is EventTrigger trigger) trigger.Send(type, data);
                    else if (type == EventTriggerType.PointerClick && ((Selectable)c).IsInteractable())
                    {
                        if (c is Button button) button.onClick.Invoke();
                        else if (c is Toggle toggle) toggle.isOn = !toggle.isOn;
                    }
                }
                return;
            }
        }
    }
}
