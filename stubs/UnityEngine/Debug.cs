// Stand-in for UnityEngine's Debug (Unity can't run here): every line goes to PlayerLoop.log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { PlayerLoop.Log(Text(message)); }
        public static void LogError(object message) { PlayerLoop.Log("Error: " + Text(message)); }
        public static void Break() { PlayerLoop.Log("Debug.Break()"); }   // pauses the Editor only; a player goes on

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
