// Stand-in for UnityEngine.SceneManagement.SceneManager: one scene at a time, built by the code that the engine's
// part registered under its name (hook: Register).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static string _pending;
        static Scene _active;
        internal static bool loading;

        /// <summary>Hook: the code that builds a scene's objects, as the editor would hold them.</summary>
        public static void Register(string name, Action build) => _builders[name] = build;

        /// <summary>Loads at the end of the frame: the current scene's objects are destroyed first.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!_builders.ContainsKey(sceneName))
                throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            _pending = sceneName;
        }

        public static Scene GetActiveScene() => _active;

        public static Scene GetSceneAt(int index) => _active;

        internal static void LoadPending()
        {
            if (_pending == null)
                return;
            string name = _pending;
            _pending = null;
            Engine.DestroyAll();
            Time.timeSinceLevelLoad = 0f;
            _active = new Scene { name = name };
            loading = true;
            try
            {
                _builders[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (var gameObject in Engine.Objects.ToArray())
                if (gameObject.transform.parent == null)
                    Engine.ActivateSubtree(gameObject);
        }
    }
}
