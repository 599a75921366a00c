/*
 * Sets the string and colour of the Text on a pooled object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPoolObject : UIPoolObject
{
    public void SetValue(string _value, Color _color)
    {
        Text text = GetComponent<Text>();
        text.text = _value;
        text.color = _color;
    }
}
