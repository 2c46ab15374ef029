// Stand-in for the Unity engine's Canvas (not Unity's code): marks the root of a UI tree.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
