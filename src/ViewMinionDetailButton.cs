/*
 * Opens the minion detail panel for minionIndex and records the menu state. During the home
 * tutorial it also advances the tutorial through BtnDisableMinionIndicator, which acts only once.
 */
using UnityEngine;

public class ViewMinionDetailButton : MonoBehaviour {

    public int minionIndex;
    public GameObject minionDetailPanel;

    public void ViewMinionDetail()
    {
        BackButtonManager.instance.ChangeMenuState(MenuState.minionDetail);

        minionDetailPanel.SetActive(true);
        SummonerUIManager.singleton.BtnViewSummonerMinionDetail(minionIndex);

        if (SummonerUIManager.singleton.isTutorial)
        {
            Home2TutorialManager.singleton.BtnDisableMinionIndicator();
        }
    }
}
