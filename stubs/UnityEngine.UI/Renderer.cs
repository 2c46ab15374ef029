// Stand-in for the Unity engine's Renderer (not Unity's code): a component drawing with its own Material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;

        public Material material { get { return m_material ??= new Material(); } }
    }
}
