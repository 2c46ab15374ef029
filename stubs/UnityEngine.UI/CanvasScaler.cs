// Stand-in for the Unity engine's UI CanvasScaler (not Unity's code): holds the reference resolution and
// the width/height match the code reads and sets.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
