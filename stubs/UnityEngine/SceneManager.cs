// Stand-in for UnityEngine.SceneManagement (the engine is not here): scenes are not files here; the
// host registers a builder for each scene name (EngineStandIn.Engine.RegisterScene). LoadScene runs
// that builder at the end of the frame; Single mode first destroys every object that is not
// DontDestroyOnLoad and makes the new scene the active one.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly string sceneName;

        internal Scene(string name, int handle)
        {
            sceneName = name;
            this.handle = handle;
        }

        public string name
        {
            get
            { return sceneName; }
        }

        public int handle { get; }

        public bool IsValid()
        {
            return handle != 0;
        }

        public static bool operator ==(Scene x, Scene y)
        {
            return x.handle == y.handle;
        }

        public static bool operator !=(Scene x, Scene y)
        {
            return x.handle != y.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene scene && scene.handle == handle;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            EngineStandIn.Engine.QueueLoad(sceneName, mode);
        }
    }
}
