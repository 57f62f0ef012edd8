// Stand-in for Unity's scene management (UnityEngine.SceneManagement): a load takes effect at
// the next frame of EngineLoop, with the host's builder for that scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return EngineLoop.activeScene; } }
        public int buildIndex { get { return EngineLoop.buildOrder.IndexOf(EngineLoop.activeScene); } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.pendingScene = EngineLoop.buildOrder[sceneBuildIndex]; }
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
