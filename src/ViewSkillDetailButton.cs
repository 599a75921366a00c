/*
 * Opens the skill detail panel, fills it for skillIndex through SkillUiManager, and records the
 * skill-detail menu state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewSkillDetailButton : MonoBehaviour
{
    public int skillIndex;
    public GameObject skillDetailPanel;

    private SkillUiManager skillUiManager;
    
    // Use this for initialization
    void Start()
    {
        // The manager is cached here, so SkillUiManager.instance must already be set when this
        // Start runs.
        skillUiManager = SkillUiManager.instance;
    }

    public void ViewSkillDetail()
    {
        skillDetailPanel.SetActive(true);

        skillUiManager.DisplaySkillPanelDetails(skillIndex);

        BackButtonManager.instance.ChangeMenuState(MenuState.skillDetail);
    }
}
