// Stand-in for the Unity engine's UI VerticalLayoutGroup (not Unity's code): marks the object children are
// stacked under; the code only parents objects to it.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : MonoBehaviour { }
}
