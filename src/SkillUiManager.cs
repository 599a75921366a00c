using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected summoner's skills in the skill detail panel.
/// </summary>
public class SkillUiManager : MonoBehaviour
{
    public static SkillUiManager instance { get; private set; }

    [SerializeField]
    private Text skillName;
    [SerializeField]
    private Text skillDescription;

    private void Awake()
    {
        instance = this;
    }

    public void DisplaySkillPanelDetails(int _index)
    {
        Skill skill = SummonerManager.singleton.selectedSummoner.skill[_index];
        skillName.text = skill.name;
        skillDescription.text = skill.description;
    }
}
