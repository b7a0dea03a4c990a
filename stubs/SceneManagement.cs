// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). There are no scene files: a load
// makes the named scene the active one and destroys the objects of the scene before it.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene names of the build, in build order, set by the host.
        /// </summary>
        public static readonly List<string> scenesInBuild = new List<string>();
        internal static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string sceneName) => Load(new Scene { name = sceneName, buildIndex = scenesInBuild.IndexOf(sceneName) });

        public static void LoadScene(int sceneBuildIndex) => Load(new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex });

        static void Load(Scene scene)
        {
            activeScene = scene;
            foreach (GameObject g in Host.objects)
            {
                Object.Destroy(g);
            }
        }
    }
}
