// Stand-in for Unity's Application: the data folder, the platform, and Quit (which tells the host to stop).
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        OSXPlayer,
        Android
    }

    public static class Application
    {
        // A folder the host may set; tests use a temporary one
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            UnityHost.quitRequested = true;
        }
    }
}
