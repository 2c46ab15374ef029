// Stand-in for the Unity engine's AnimationClip (not Unity's code): a named clip of a length in seconds,
// as listed in a prefab's Animation component ("clips": [{"name": "Damaged", "length": 0.3}]).
namespace UnityEngine
{
    public class AnimationClip
    {
        public string name;
        public float length;
    }
}
