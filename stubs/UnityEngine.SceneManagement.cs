// Stand-in for Unity's UnityEngine.SceneManagement and UnityEngine.Events: a load takes effect at
// the next frame of Host, which destroys the old scene's objects and builds the new one's.
namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("");
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        internal static void RaiseActiveSceneChanged(Scene old) => activeSceneChanged?.Invoke(old, active);
        internal static void Reset() { active = new Scene(""); activeSceneChanged = null; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        event UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}
