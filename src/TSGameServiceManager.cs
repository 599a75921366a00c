using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service and reports achievements; kept across
/// scenes so the sign-in holds.
/// </summary>
public class TSGameServiceManager : MonoBehaviour
{
    public static TSGameServiceManager singleton { get; private set; }

    public bool playerConnected;

    private void Awake()
    {
        if (singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Connect()
    {
        Social.localUser.Authenticate((bool _success) =>
        {
            playerConnected = _success;
        });
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public void UnlockAchievement(string _achievementID)
    {
        Social.ReportProgress(_achievementID, 100.0, (bool _success) =>
        {
            Debug.Log("Achievement " + _achievementID + (_success ? " unlocked" : " not reported"));
        });
    }
}
