// Stands in for the engine's scene list and player loop: the start fills the scene builders by build index and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] scenes;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pending = -1;
        internal static AsyncOperation loading;

        // Drops the loaded scene's objects, builds scene index and wakes its scripts.
        public static void LoadScene(int index)
        {
            objects.Clear();
            pending = -1;
            loading = null;
            Application.loadedLevel = index;
            scenes[index]();
            Wake();
        }

        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            foreach (var b in Live())
                if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Live()) b.Call("Update");
            foreach (var b in Live()) b.RunCoroutines();
            foreach (var b in Live()) b.Call("LateUpdate");
            if (loading != null && (loading.progress = Math.Min(1, loading.progress + .25f)) == 1)
            {
                loading.isDone = true;
                pending = loading.scene;
            }
            EndOfFrame();
        }

        // Swaps in the scene that a script asked for during the frame.
        public static void EndOfFrame()
        {
            if (pending >= 0) LoadScene(pending);
        }

        static void Wake()
        {
            foreach (var b in Behaviours())
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
        }

        static MonoBehaviour[] Live() => Behaviours().Where(b => b.enabled).ToArray();

        static MonoBehaviour[] Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
    }
}
