// Stand-in for UnityEngine's Application, AsyncOperation and RuntimePlatform (Unity can't run here): scene loads go to the host's PlayerLoop.sceneLoader.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }   // the platform this game ships for
        public static string persistentDataPath { get { return PlayerLoop.persistentDataPath; } }
        public static int loadedLevel { get; internal set; }

        // The load happens at the end of the frame (PlayerLoop.Frame step 5).
        public static void LoadLevel(string name) { PlayerLoop.QueueLoad(-1, name, null); }
        public static AsyncOperation LoadLevelAsync(int index) { return PlayerLoop.QueueLoad(index, null, new AsyncOperation()); }
    }

    // progress rises 0.3 a frame up to 0.9; the scene loads at the end of a frame where it is 0.9 and allowSceneActivation
    // is true, then progress is 1 and isDone true.
    public class AsyncOperation
    {
        internal int steps;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
