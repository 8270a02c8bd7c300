// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement), written from
// the game's calls. A load takes effect at the start of the next frame (Host.Frame): every object
// not kept by DontDestroyOnLoad is destroyed and Scenes.Build (scenes/Scenes.cs) builds the scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            Scene scene = new Scene();
            scene.sceneName = Host.activeScene;
            return scene;
        }

        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(sceneName, null);
        }

        /// <summary>
        /// Loads on the next frame; with allowSceneActivation set false first, progress stops at
        /// 0.9 on the next frame and the scene loads on the frame after it is set true again.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Host.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}

namespace UnityEngine
{
    /// <summary>A scene load in progress (SceneManager.LoadSceneAsync).</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        internal AsyncOperation()
        {
        }
    }
}
