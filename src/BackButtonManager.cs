using UnityEngine;

/// <summary>
/// The back key (Escape, the phone's back button) closes the panel of the current menu state.
/// </summary>
public class BackButtonManager : MonoBehaviour
{
    public static BackButtonManager instance { get; private set; }

    [SerializeField]
    private GameObject minionDetailPanel;
    [SerializeField]
    private GameObject skillDetailPanel;

    private MenuState menuState = MenuState.home;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        if (menuState == MenuState.minionDetail)
        {
            minionDetailPanel.SetActive(false);
        }
        else if (menuState == MenuState.skillDetail)
        {
            skillDetailPanel.SetActive(false);
        }

        menuState = MenuState.home;
    }

    public void ChangeMenuState(MenuState _state)
    {
        menuState = _state;
    }
}
