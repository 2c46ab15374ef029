// Stand-in for the Unity engine's host side (not Unity's code), core part: what the player program and the tests
// call to reset the engine, load scenes, run frames of virtual time and press keys. The UI part is EngineHost.UI.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static string ScenesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Scenes");
        public static bool QuitRequested { get; internal set; }

        static partial void ResetUI();

        /// <summary>Destroys every object at once and clears assets, input, time, the quit flag; PlayerPrefs is read
        /// again from the data folder.</summary>
        public static void Reset(string dataPath)
        {
            Engine.Reset();
            Resources.Clear();
            Input.Reset();
            Time.Reset();
            Screen.Reset();
            QuitRequested = false;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Reload();
            ResetUI();
        }

        /// <summary>Builds the scene at once, as a scene load at the end of a frame does.</summary>
        public static void LoadScene(string name) => Engine.BuildScene(name);

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Engine.RunFrame();
        }

        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds / Time.FrameSeconds - 0.001));

        /// <summary>The key is down and held in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key) => Input.s_pressed.Add(key);

        /// <summary>The left mouse button state and position for the next frame.</summary>
        public static void SetMouse(bool down, Vector3 position)
        {
            Input.s_mouseNext = down;
            Input.mousePosition = position;
        }

        /// <summary>The touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) => Input.s_touchesNext = touches;

        /// <summary>Live root objects: scene ones in load order, then DontDestroyOnLoad ones.</summary>
        public static IEnumerable<GameObject> RootObjects()
        {
            var list = new List<GameObject>(Engine.s_sceneRoots);
            list.AddRange(Engine.s_keptRoots);
            return list;
        }
    }
}
