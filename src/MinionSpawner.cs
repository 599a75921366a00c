using UnityEngine;

public class MinionSpawner : MonoBehaviour
{
    public static MinionSpawner singleton { get; private set; }

    // Set in the tutorial battle, where the timer does not run and winning continues the tutorial.
    public bool isTutorial;

    private void Awake()
    {
        singleton = this;
    }
}
