// Stand-in for Unity's UnityEngine.SceneManagement (the engine is not rebuilt here): loading a scene asks
// Engine to clear the scene at the end of the frame and have the host build the new one.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => Engine.SceneNames.IndexOf(name);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(Engine.SceneNames[sceneBuildIndex]);
    }
}
