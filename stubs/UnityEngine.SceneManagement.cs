// Stand-in of Unity's scene manager (UnityEngine.SceneManagement): the host loads a scene by name,
// which only tells the listeners of sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single, Additive
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
        }
    }
}
