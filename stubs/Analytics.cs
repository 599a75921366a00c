// Stand-in for Unity's analytics service (UnityEngine.Analytics): events are recorded and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class AnalyticsEvent
    {
        // Names of the completed levels reported, in order
        public static List<string> levelsCompleted = new List<string>();

        public static AnalyticsResult LevelComplete(string levelName, int levelIndex)
        {
            levelsCompleted.Add(levelName);
            Console.WriteLine("[Analytics] level_complete " + levelName + " " + levelIndex);
            return AnalyticsResult.Ok;
        }
    }
}
