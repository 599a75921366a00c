using UnityEngine;

/// <summary>
/// What the end screens show about the last battle; kept across scenes.
/// </summary>
public class EndGameDetails : MonoBehaviour
{
    public static EndGameDetails instance { get; private set; }

    public float hpRate;
    public Sprite BossImage;
    public float useTime;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The player's health over its maximum, at the end of the battle.
    /// </summary>
    public void CalculateHPRate()
    {
        hpRate = PlayerStat.instance.health / PlayerStat.instance.maxHealth;
    }
}
