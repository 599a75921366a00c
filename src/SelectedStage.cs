using UnityEngine;

/// <summary>
/// The stage chosen for battle, and whether it was won; kept across scenes.
/// </summary>
public class SelectedStage : MonoBehaviour
{
    public static SelectedStage instance { get; private set; }

    public bool wonStage;
    public int selectedWorld;
    public int selectedStage;
    public Sprite selectedBossPortrait;
    public string stageSceneName;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
