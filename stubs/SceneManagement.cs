// Stand-in for Unity's scene management (UnityEngine.SceneManagement), not its code: the build list of
// scene names, the loaded one and a requested load, which Engine.Frame applies at the end of a frame.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string[] buildList = new string[0];
        public static string loaded;
        internal static string requested;
        // The host's: told of each load, so that it builds that scene.
        public static Action<string> onLoad;
    }
}
