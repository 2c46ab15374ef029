// Stand-in for the Unity engine's UnityAction delegates (not Unity's code): the callbacks UnityEvents hold.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
