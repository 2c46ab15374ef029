// Stand-in for the Unity engine's KeyCode (not Unity's code): the keys the game and the host name.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32, Plus = 43, Minus = 45, Equals = 61, I = 105, F1 = 282, F2 = 283, F5 = 286,
    }
}
