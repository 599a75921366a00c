using UnityEngine.UI;

/// <summary>
/// Shows a reward amount; with updateDisplay it refreshes the home counters when its show ends.
/// </summary>
public class RewardObject : UIPoolObject
{
    private bool updateDisplay;

    public void Activate(int _amount, bool _updateDisplay)
    {
        GetComponent<Text>().text = "+" + _amount.ToString();
        updateDisplay = _updateDisplay;
    }

    protected override void Hide()
    {
        base.Hide();

        if (updateDisplay)
        {
            HomeDisplayUI.Singleton.DisplayUpdate();
        }
    }
}
