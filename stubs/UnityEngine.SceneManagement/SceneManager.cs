// Stand-in for the Unity engine's scene manager (not the engine): scenes are the layouts the host
// registered, in build order; a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            var names = Engine.SceneNames;
            if (sceneBuildIndex < 0 || sceneBuildIndex >= names.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
                return;
            }
            Engine.RequestScene(names[sceneBuildIndex]);
        }

        public static Scene GetActiveScene() => new Scene
        {
            name = Engine.activeSceneName,
            buildIndex = Engine.SceneNames.IndexOf(Engine.activeSceneName),
        };
    }
}
