// Stand-in for the bought bl_HUDText asset (floating text): each new text is a Text on a new
// GameObject at the target's position, kept in texts.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bl_HUDText : MonoBehaviour
{
    public List<Text> texts = new List<Text>();

    public void NewText(string text, Transform target)
    {
        GameObject go = new GameObject("HUDText");
        Text t = go.AddComponent<Text>();
        t.text = text;
        go.transform.position = target.position;
        texts.Add(t);
    }
}
