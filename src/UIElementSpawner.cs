/*
 * Shows floating text taken from a named UI pool. World positions are projected through
 * Camera.main to viewport coordinates and then mapped into a space the size of
 * referenceResolution, centred on the origin. The pool's yPosOffset is added to every projected
 * point. The pool is fetched in Start, so spawn calls must come after this component's Start has
 * run. Each pooled object must be a TextPoolObject; otherwise the as-cast yields null and SetValue
 * throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIElementSpawner : MonoBehaviour
{
    [SerializeField]
    private Vector2 referenceResolution;

    [SerializeField]
    private string txtPoolName;

    private UIPool txtPool;

    public static UIElementSpawner singleton;

    private void Awake()
    {
        singleton = this;
    }

    private void Start()
    {
        txtPool = UIPoolManager.singleton.GetPool(txtPoolName);
    }

    /// <summary>
    /// With a reference of 1920x1080, a viewport point (0.5, 0.5) maps to (0, yPosOffset) and (1,
    /// 0) maps to (960, -540 + yPosOffset).
    /// </summary>
    public void SpawnText(Vector3 _position, string _value, Color _color)
    {
        // convert world position to viewport
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(_position);

        // convert viewport to position based on reference resolution
        Vector2 convertedPosition = new Vector2(viewportPos.x * referenceResolution.x - referenceResolution.x * 0.5f,
            viewportPos.y * referenceResolution.y - referenceResolution.y * 0.5f + txtPool.yPosOffset);

        TextPoolObject text = txtPool.SpawnUIObjectAndReturn(convertedPosition) as TextPoolObject;
        text.SetValue(_value, _color);
    }

    public void SpawnText(Vector2 _position, string _value, Color _color)
    {
        // This overload takes a position already in reference space and adds no yPosOffset.
        TextPoolObject text = txtPool.SpawnUIObjectAndReturn(_position) as TextPoolObject;
        text.SetValue(_value, _color);
    }

    public void SpawnTextWithSound(Vector3 _position, string _value, Color _color, AudioClip _sound)
    {
        // convert world position to viewport
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(_position);

        // convert viewport to position based on reference resolution
        Vector2 convertedPosition = new Vector2(viewportPos.x * referenceResolution.x - referenceResolution.x * 0.5f,
            viewportPos.y * referenceResolution.y - referenceResolution.y * 0.5f + txtPool.yPosOffset);

        // Same projection as SpawnText, but the pool is also given a sound to play with the text.
        TextPoolObject text = txtPool.SpawnUIObjectWithSoundAndReturn(convertedPosition, _sound) as TextPoolObject;
        text.SetValue(_value, _color);
    }

    public void SpawnText(Vector3 _position, float yOffset, string _value, Color _color)
    {
        // convert world position to viewport
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(_position);

        // convert viewport to position based on reference resolution
        Vector2 convertedPosition = new Vector2(viewportPos.x * referenceResolution.x - referenceResolution.x * 0.5f,
            viewportPos.y * referenceResolution.y - referenceResolution.y * 0.5f + txtPool.yPosOffset);

        // The caller's yOffset is added after the pool offset, so the two stack.
        convertedPosition.y += yOffset;

        TextPoolObject text = txtPool.SpawnUIObjectAndReturn(convertedPosition) as TextPoolObject;
        text.SetValue(_value, _color);
    }

    public void SpawnTextWithSound(Vector3 _position, float yOffset, string _value, Color _color, AudioClip _sound)
    {
        // convert world position to viewport
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(_position);

        // convert viewport to position based on reference resolution
        Vector2 convertedPosition = new Vector2(viewportPos.x * referenceResolution.x - referenceResolution.x * 0.5f,
            viewportPos.y * referenceResolution.y - referenceResolution.y * 0.5f + txtPool.yPosOffset);

        convertedPosition.y += yOffset;

        // Combines the extra yOffset with the sound-playing spawn.
        TextPoolObject text = txtPool.SpawnUIObjectWithSoundAndReturn(convertedPosition, _sound) as TextPoolObject;
        text.SetValue(_value, _color);
    }
}
