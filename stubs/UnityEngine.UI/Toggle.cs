// Stand-in for the Unity engine's UI Toggle (not Unity's code): a check box; a click flips isOn while interactable.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
