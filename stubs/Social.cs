// Stand-in for Unity's Social API (platform sign-in and achievements): a local user that signs in,
// and achievement progress recorded in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        // Achievement id to progress, for a signed-in user
        public static Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            Social.progress[achievementID] = progress;
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI()
        {
            foreach (KeyValuePair<string, double> a in progress)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[Achievements] {0} {1}", a.Key, a.Value));
            }
        }

        // Signed out, nothing recorded (UnityHost.Reset)
        internal static void Reset()
        {
            user.authenticated = false;
            progress.Clear();
        }
    }
}
