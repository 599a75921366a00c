using UnityEngine.Analytics;

/// <summary>
/// Reports the game's analytics events to Unity's analytics service.
/// </summary>
public static class TSAnalytic
{
    public static void ReportLevelComplete(string _levelName, int _levelIndex)
    {
        AnalyticsEvent.LevelComplete(_levelName, _levelIndex);
    }
}
