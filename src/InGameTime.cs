/*
 * Counts a stage's time limit down on screen and ends the stage as a loss when it reaches zero.
 * Update starts the countdown coroutine once the game reports ready outside the tutorial. Bonus
 * time can be added while it runs. StopStageTimer halts it and records how long was used for the
 * end-of-game details.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameTime : MonoBehaviour
{
    public Text SecondLabel;
    public Text MinuteLabel;
    public int TimerMin;
    public int TimerSec;
    public static InGameTime instance { get; private set; }
    private int time;

    public Animation TimePlusAnim;
    public Text TimePlusText;
    public Animator TimeBonusAnim;

    public UIController UIControl;

    private bool countDownStarted = false;
    private float totalTime;
    private float totalUseTime;

    Coroutine countDownRoutine;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Limit in seconds; for example, 2 minutes 30 seconds gives 150.
        totalTime = TimerMin * 60 + TimerSec;

        CheckTextDisplay();
        totalUseTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // This flag makes the countdown start only once, even though Update keeps running every
        // frame.
        if (countDownStarted)
        {
            return;
        }

        if (!GameStarter.singleton.gameIsReady)
        {
            return;
        }

        if (MinionSpawner.singleton.isTutorial)
        {
            return;
        }

        countDownRoutine = StartCoroutine(countdown());

        countDownStarted = true;

    }

    public void StopStageTimer()
    {
        if (!MinionSpawner.singleton.isTutorial)
        {
            EndGameDetails.instance.useTime = totalUseTime;
        }

        if (countDownRoutine != null)
        {
            Debug.Log("Stop Time");
            StopCoroutine(countDownRoutine);
        }
    }

    public void CheckTimerDisplay(int bonusTime)
    {
        // The bonus extends the same remaining time that the countdown loop reads, so it also
        // delays the loss.
        totalTime += bonusTime;
        TimePlusAnim.Play();
        TimeBonusAnim.Play("TimePlus");
        TimePlusText.text = "Bonus " + bonusTime.ToString() + " Sec";
        CheckTextDisplay();
    }

    private void CheckTextDisplay()
    {
        // Splits the remaining seconds into two-digit labels: 150 gives "02:" and "30", and 59.7
        // gives "00:" and "59".
        float currentMinute = Mathf.Floor(totalTime / 60);
        int currentSecond = Mathf.FloorToInt(totalTime % 60);
        MinuteLabel.text = currentMinute.ToString("00") + ":";
        SecondLabel.text = currentSecond.ToString("00");
    }

    private IEnumerator countdown()
    {
        // Once a frame, refreshes the labels and moves frame time from remaining to used. The last
        // frame can push remaining below zero, so the labels are set to zero explicitly after the
        // loop.
        while (totalTime > 0)
        {
            CheckTextDisplay();
            totalUseTime += Time.deltaTime;
            totalTime -= Time.deltaTime;
            yield return null;
        }

        MinuteLabel.text = "00:";
        SecondLabel.text = "00";
        Debug.Log("Lose");
        UIControl.CheckLose();
        StopStageTimer();
    }
}
