using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Home screen currency labels, sound toggle and sign-in button; other scripts reach it through
/// Singleton.
/// </summary>
public class HomeDisplayUI : MonoBehaviour
{
    public static HomeDisplayUI Singleton { get; private set; } //create a variable that can be called by other scripts

    //cache of all Summoner UI that can be displayed
    public Image SelectedSummoner;
    public Text SummonerLevel;
    public Text SummonerName;
    public Text goldValue;
    public Text soulValue;
    public Text diamondValue;
    public Button enableSound;
    public Button disableSound;
    public Button signInButton;

    private SaveDataManager saveDataManager;   

    private string enableSoundKey= "enableSound"; //choose from 0 and 1

     void Awake()
    {
        //create the singleton
        if (Singleton == null)
        {
            // Only the first instance is kept; a later one leaves Singleton pointing at the
            // earlier one.
            Singleton = this;
        }
    }    

    void Start()
    {
        // Sound state is neither read nor applied during the tutorial.
        if (!SummonerUIManager.singleton.isTutorial)
        {
            //toggle sound
            if (PlayerPrefs.HasKey(enableSoundKey))
            {
                // The stored value is 1 for on and 0 for off; any other value counts as off.
                if (PlayerPrefs.GetInt(enableSoundKey) == 1)
                {
                    //toggle sound on
                    enableSound.gameObject.SetActive(true);
                    disableSound.gameObject.SetActive(false);
                    AudioListener.volume = 1f;

                }
                else
                {
                    //toggle sound off
                    enableSound.gameObject.SetActive(false);
                    disableSound.gameObject.SetActive(true);
                    AudioListener.volume = 0f;
                }
            }
            else
            {
                //toggle sound on
                enableSound.gameObject.SetActive(true);
                disableSound.gameObject.SetActive(false);
                // On first launch, record sound as on so later starts take the stored-key branch.
                PlayerPrefs.SetInt(enableSoundKey, 1);
                PlayerPrefs.Save();
            }
        }

        saveDataManager = SaveDataManager.singleton;

        // Called by name, so renaming DisplayUpdate stops it being called.
        Invoke("DisplayUpdate", 0.1f);

        if (TSGameServiceManager.singleton.playerConnected)
        {
            signInButton.interactable = false;
        }
    }


    //a function used to call whenever any values inside Summoner database were changed
    public void UpdateGold(int _updateValue)
    {
        // saveDataManager is set in Start, so these methods must not run before it. A negative
        // value spends, and nothing here keeps the total from going below zero.
        saveDataManager.saveData.totalGold += _updateValue;
        goldValue.text = saveDataManager.saveData.totalGold.ToString();
    }

    //a function used to call whenever any values inside Summoner database were changed
    public void UpdateSoul(int _updateValue)
    {
        saveDataManager.saveData.totalSoul += _updateValue;
        soulValue.text = saveDataManager.saveData.totalSoul.ToString();
    }

    //a function used to call whenever any values inside Summoner database were changed
    public void UpdateDiamond(int _updateValue)
    {
        saveDataManager.saveData.totalDiamond += _updateValue;
        diamondValue.text = saveDataManager.saveData.totalDiamond.ToString();
    }

    /// <summary>
    /// A function that updates and display informations on this UI
    /// </summary>
    public void DisplayUpdate()
    {        
        goldValue.text = saveDataManager.saveData.totalGold.ToString();
        soulValue.text = saveDataManager.saveData.totalSoul.ToString();
        diamondValue.text = saveDataManager.saveData.totalDiamond.ToString();
    }

    /// <summary>
    /// Toggles the sound on or off and stores the choice.
    /// </summary>
    public void BtnEnableSound(bool _enable)
    {
        enableSound.gameObject.SetActive(_enable);
        disableSound.gameObject.SetActive(!_enable);
        AudioListener.volume = _enable ? 1f : 0f;

        PlayerPrefs.SetInt(enableSoundKey, _enable ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void BtnSignIn()
    {
        if (TSGameServiceManager.singleton.playerConnected)
        {
            return;
        }
        TSGameServiceManager.singleton.Connect();
    }

    public void BtnShowAchievement()
    {
        TSGameServiceManager.singleton.ShowAchievement();
    }

    public void BtnQuitApplication()
    {
        Application.Quit();
    }
}
