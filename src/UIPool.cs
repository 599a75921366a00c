using UnityEngine;

/// <summary>
/// A named pool of UI objects set in the scene; spawning places and shows an inactive one.
/// </summary>
public class UIPool : MonoBehaviour
{
    public string poolName;
    public float yPosOffset;

    [SerializeField]
    private UIPoolObject[] poolObjects;

    public UIPoolObject SpawnUIObjectAndReturn(Vector2 _position)
    {
        UIPoolObject uiObject = System.Array.Find(poolObjects, poolObject => !poolObject.gameObject.activeSelf);
        // Every object is showing: the first one is shown again.
        if (uiObject == null)
        {
            uiObject = poolObjects[0];
        }

        uiObject.GetComponent<RectTransform>().anchoredPosition = _position;
        uiObject.gameObject.SetActive(true);
        uiObject.Show();
        return uiObject;
    }

    public UIPoolObject SpawnUIObjectWithSoundAndReturn(Vector2 _position, AudioClip _sound)
    {
        GetComponent<AudioSource>().PlayOneShot(_sound);
        return SpawnUIObjectAndReturn(_position);
    }
}
