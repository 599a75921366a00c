using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a dialogue one sentence at a time in the dialogue box and raises OnDialogueEnd after
/// its last sentence.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance { get; private set; }

    public delegate void DialogueEnd();
    public event DialogueEnd OnDialogueEnd;

    [SerializeField]
    private Dialogue[] dialogues;
    [SerializeField]
    private GameObject dialogueBox;
    [SerializeField]
    private Text dialogueText;

    private Queue<string> sentences = new Queue<string>();

    private void Awake()
    {
        instance = this;
    }

    public void StartDialogue(string _name)
    {
        Dialogue dialogue = System.Array.Find(dialogues, d => d.name == _name);
        if (dialogue == null)
        {
            Debug.LogError("[DialogueManager] No dialogue named " + _name);
            return;
        }

        sentences.Clear();
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        dialogueBox.SetActive(true);
        BtnContinue();
    }

    public IEnumerator StartDialogueWithDelay(string _name, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        StartDialogue(_name);
    }

    /// <summary>
    /// The dialogue box's continue button: shows the next sentence, or closes the box after the
    /// last one. Handlers may unsubscribe themselves while the event is raised.
    /// </summary>
    public void BtnContinue()
    {
        if (sentences.Count == 0)
        {
            dialogueBox.SetActive(false);
            if (OnDialogueEnd != null)
            {
                OnDialogueEnd();
            }
            return;
        }

        dialogueText.text = sentences.Dequeue();
    }
}
