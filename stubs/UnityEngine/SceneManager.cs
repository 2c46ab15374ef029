// Stand-in for the Unity engine's SceneManager and Scene (not Unity's code): a scene load is done at the end of
// the frame; a scene with no file in EngineHost.ScenesFolder is refused with an error, as one not in the build.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        /// <summary>The scene's name; null for a prefab asset's objects.</summary>
        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (System.IO.File.Exists(Engine.ScenePath(sceneName))) Engine.s_pendingScene = sceneName;
            else Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
