// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): loads the scenes that
// the host hands to FrameLoop.SetScenes, in build order.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => FrameLoop.Load(FrameLoop.IndexOf(sceneName));

        public static void LoadScene(int sceneBuildIndex) => FrameLoop.Load(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { buildIndex = FrameLoop.activeScene };
    }
}
