// Stand-in for the Unity engine's UI Graphic (not Unity's code): a UI component with a tint color, white by default.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
