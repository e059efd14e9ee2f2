// Stand-in for the Unity engine: scenes are not written, so only the list of open scenes is kept.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>A scene loaded by build index is listed under its number.</summary>
    public static class SceneManager
    {
        internal static readonly List<string> open = new List<string>();
        public static IReadOnlyList<string> openScenes => open;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                open.Clear();
            }
            open.Add(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex.ToString(), mode);

        public static void UnloadSceneAsync(string sceneName) => open.Remove(sceneName);

        public static void UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(sceneBuildIndex.ToString());
    }
}
