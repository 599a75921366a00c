/*
 * Controls the battle-scene UI: win and lose panels, the end-of-game transition, pause, retry and
 * quit, and sliding the land strip to the current stage. CheckWin and CheckLose show a panel and
 * set winGame or loseGame. After a delay, CallTransition shows Transition, and 3.2s later
 * LoadNextLevel picks the scene from those flags. A win reaches the load after 6s and a loss after
 * 6.4s. In the tutorial, LoadNextLevel always loads Tutorial_Win.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public int Score;
    public Text scoreBoard;
    public int StageCur;
    public int MaxStage;
    public Image BossPic;
    public Text StageBoard;
    public Text LevelShowText;

    public int Level;
    public GameObject Transition;

    public string winLoadLevel;
    public string loseLoadLevel;


    public RectTransform LandHolder;
    public RectTransform[] LandMovePosition;
    [HideInInspector]
    public bool moveLand;

    public GameObject pauseMenu;

    private bool isQuit = false;

	public GameObject WinPanel;
    public GameObject LosePanel;

    public InGameTime GameTime;
    public GameObject SpawnLand;

    public static UIController instance { get; private set; }
	
	// Use this for initialization
	void Awake() {
        instance = this;
	}

    private void Start()
    {
    }

    // Update is called once per frame
    void Update () {

        // moveLand is set from outside and cleared by MoveLand once the strip arrives.
        if (moveLand)
        {
            MoveLand();
        }

    }

    bool winGame = false;
    bool loseGame = false;

    public void CheckWin()
    {
        if (!MinionSpawner.singleton.isTutorial)
        {
            EndGameDetails.instance.CalculateHPRate();
            WinPanel.SetActive(true);
            PoolBoss.DespawnAllPrefabs();

            winGame = true;
            SelectedStage.instance.wonStage = true;
            Invoke("CallTransition", 3);
        }
        else
        {
            // The tutorial branch skips the HP calculation and pooled-object cleanup and reaches
            // the win panel through TutorialWin.
            DialogueManager.instance.StartDialogue("Tutorial 15");
            TSAnalytic.ReportLevelComplete("Tutorial_Battle", 0);
            Invoke("TutorialWin", 0.1f);
        }
    }

    public void TutorialWin()
    {
        WinPanel.SetActive(true);
        Invoke("CallTransition", 3);
    }

    public void CheckLose()
    {
        EndGameDetails.instance.BossImage = BossPic.sprite;
        LosePanel.SetActive(true);
        PoolBoss.DespawnAllPrefabs();
        SpawnLand.SetActive(false);
        loseGame = true;
        Invoke("CallTransition", 3.2f);
    }

    void CallTransition()
    {
        Transition.SetActive(true);
        Invoke("LoadNextLevel", 3.2f);
    }

    void LoadNextLevel()
    {
        if (!MinionSpawner.singleton.isTutorial)
        {
            if (winGame)
            {
                SceneLoader.singleton.LoadScene(winLoadLevel);
            }

            if (loseGame)
            {
                SceneLoader.singleton.LoadScene(loseLoadLevel);
            }
        }
        else
        {
            SceneLoader.singleton.LoadScene("Tutorial_Win");
        }
    }

    public void MoveLand()
    {
        // Each frame the holder moves a fraction deltaTime*2 of the remaining distance, so it
        // eases in. At 60 fps that is about 0.033, or roughly 3% per frame. StageCur must be a
        // valid index into LandMovePosition.
        LandHolder.anchoredPosition = Vector3.Slerp(LandHolder.anchoredPosition, LandMovePosition[StageCur].anchoredPosition, Time.deltaTime * 2);

        // Motion stops once the holder is within 1 unit, because easing alone would never reach
        // the target exactly.
        if(Vector3.Distance(LandHolder.anchoredPosition, LandMovePosition[StageCur].anchoredPosition) <= 1)
        {
            moveLand = false;
        }
    }

    public void pausebtn()
    {
        pauseMenu.SetActive(true);
        // Invoke runs on scaled time, so calls scheduled with Invoke stay frozen while timeScale
        // is 0.
        Time.timeScale = 0;
    }

    public void resumeBtn()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1.1f;
    }

    public void retryBtn()
    {
        Transition.SetActive(true);
        isQuit = false;
        Invoke("SceneChange", 2.5f);
        // Restoring timeScale is needed for the Invoke to fire after a pause. At 1.1 the 2.5s
        // delay takes about 2.27s of real time.
        Time.timeScale = 1.1f;
    }

    public void quitBtn()
    {
        Transition.SetActive(true);
        isQuit = true;
        Invoke("SceneChange", 2.5f);
        Time.timeScale = 1.1f;
    }

    void SceneChange()
    {
        if (isQuit)
        {
            SceneLoader.singleton.LoadScene("Home");
        }
        else
        {
            // Retry reloads whichever scene is currently active, by name.
            SceneLoader.singleton.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
