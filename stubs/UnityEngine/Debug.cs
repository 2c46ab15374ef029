// Stand-in for the Unity engine's Debug (not Unity's code): log lines go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}
