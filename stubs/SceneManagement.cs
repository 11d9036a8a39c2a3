// Stand-in for the Unity engine: scene loading by name from the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The running scene is replaced at the end of the frame; an unknown name logs an error.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.Knows(sceneName)) Host.PendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.Knows(sceneName)) return null;
            var operation = new AsyncOperation { scene = sceneName };
            Host.Loads.Add(operation);
            return operation;
        }
    }
}
