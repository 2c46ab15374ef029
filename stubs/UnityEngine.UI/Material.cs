// Stand-in for the Unity engine's Material (not Unity's code): holds the color a Renderer draws with.
namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }
}
