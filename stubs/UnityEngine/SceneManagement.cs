// Stand-in for Unity's scene manager (not Unity): the host fills the build list with builders that make
// each scene's objects in code; a load destroys every object not kept and runs the builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<Action> scenes = new List<Action>();
        static int active, pending = -1;

        // The scene's build index is its place in this list.
        public static void AddScene(Action build) => scenes.Add(build);

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Happens at the end of the frame, or at the start of the next one when asked between frames.
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            active = pending;
            pending = -1;
            Engine.Unload();
            if (active < scenes.Count)
            {
                scenes[active]();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = 0;
            pending = -1;
        }
    }
}
