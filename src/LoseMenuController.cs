using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoseMenuController : MonoBehaviour
{
    [SerializeField]private Image bossPotrait;
    [SerializeField]private Text bossSpeechText;

    [SerializeField]private GameObject Transition;

    [SerializeField]private string HomeScene;

    [System.Serializable]
    public struct LoseSceneInformation
    {
        [TextArea(3, 10)]
        public string[] bossSpeech;
    }

    [System.Serializable]
    public struct LoseSceneInformationHolder
    {
        public LoseSceneInformation[] loseInformation;
    }

    [SerializeField] LoseSceneInformationHolder[] information;

    private void Start()
    {
        // The selected world and stage index directly into information, so it needs an entry for
        // each world and stage. An empty bossSpeech gives speechCount 0, and reading index 0 then
        // throws.
        int world, stage, speechCount;
        world = SelectedStage.instance.selectedWorld;
        stage = SelectedStage.instance.selectedStage;
        speechCount = information[world].loseInformation[stage].bossSpeech.Length;
        bossPotrait.sprite = SelectedStage.instance.selectedBossPortrait;
        // Int Random.Range excludes speechCount, so any line can be picked and the index never
        // passes the end.
        bossSpeechText.text = information[world].loseInformation[stage].bossSpeech[UnityEngine.Random.Range(0, speechCount)];
        SummonerManager.singleton.DeselectSubSummoner();
    }

    public void retryBtn(){
        Transition.SetActive(true);
        // Invoke calls by method name. Renaming retryLevel or returnLevel silently stops the scene
        // change.
        Invoke("retryLevel", 2.5f);
    }

    public void returnBtn(){
        Transition.SetActive(true);
        Invoke("returnLevel", 2.5f);
    }

    public void retryLevel(){
        SceneLoader.singleton.LoadScene(SelectedStage.instance.stageSceneName);
    }

    public void returnLevel(){
        SceneLoader.singleton.LoadScene(HomeScene);
    }

    private void CheckRank()
    {
        
    }
}
