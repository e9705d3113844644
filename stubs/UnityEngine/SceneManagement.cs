// Stand-in for the Unity engine (not Unity's code): SceneManager (scenes are builders registered by the host) and Scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        // Takes effect at once: every root not kept by DontDestroyOnLoad goes, then the scene's builder runs.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in Host.objects.ToArray())
                if (g.transform.parent == null && !g.keep) Host.DestroyNow(g);
            active = sceneName;
            if (Host.scenes.TryGetValue(sceneName, out System.Action build)) build();
            else Debug.LogError("Scene '" + sceneName + "' is not registered by the host");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
