// Stand-in for the Unity engine's Application (not Unity's code): the data folder, frame rate setting, network
// state and Quit, which the host sees as EngineHost.QuitRequested.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() => EngineHost.QuitRequested = true;
    }
}
