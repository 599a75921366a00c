using UnityEngine;

/// <summary>
/// Finds the scene's UI pools by name.
/// </summary>
public class UIPoolManager : MonoBehaviour
{
    public static UIPoolManager singleton { get; private set; }

    [SerializeField]
    private UIPool[] pools;

    private void Awake()
    {
        singleton = this;
    }

    public UIPool GetPool(string _poolName)
    {
        return System.Array.Find(pools, pool => pool.poolName == _poolName);
    }
}
