// Stand-in for Unity's Time: the frame's scaled time step and the game clock, kept by UnityHost.
namespace UnityEngine
{
    public static class Time
    {
        // The clock adds up in double so that whole seconds stay whole
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time => (float)now;
    }
}
