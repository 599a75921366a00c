using UnityEngine;

/// <summary>
/// Base of pooled UI objects: once shown, it goes inactive again after its show time.
/// </summary>
public class UIPoolObject : MonoBehaviour
{
    [SerializeField]
    protected float showTime = 1f;

    public void Show()
    {
        Invoke("Hide", showTime);
    }

    protected virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
