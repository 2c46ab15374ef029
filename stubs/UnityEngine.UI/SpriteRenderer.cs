// Stand-in for the Unity engine's SpriteRenderer (not Unity's code): a Renderer of a sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer { }
}
