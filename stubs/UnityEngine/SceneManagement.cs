// Stand-in for Unity's UnityEngine.SceneManagement: the host registers the scenes in build order,
// and a load happens at the start of the next frame (see Engine.LoadScene).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active = new Scene { buildIndex = -1 };
        static int? pending;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Host: adds a scene to the build order; build makes its objects.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(scenes.FindIndex(s => s.name == sceneName));

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene couldn't be loaded: it is not in the build settings"); return; }
            var old = active;
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.LoadScene(old, active, scenes[index].build);
        }

        internal static void ChangeActive(Scene old, Scene scene) => activeSceneChanged?.Invoke(old, scene);
    }
}
