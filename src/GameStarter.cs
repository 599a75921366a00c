using UnityEngine;

/// <summary>
/// Marks the battle as started once its scene has begun; the timer waits for it.
/// </summary>
public class GameStarter : MonoBehaviour
{
    public static GameStarter singleton { get; private set; }

    public bool gameIsReady;

    private void Awake()
    {
        singleton = this;
    }

    private void Start()
    {
        gameIsReady = true;
    }
}
