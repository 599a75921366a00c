/*
 * Holds the player's battle health, mana and position, reachable through instance.
 */
using UnityEngine;

/// <summary>
/// The player's health and mana in battle.
/// </summary>
public class PlayerStat : MonoBehaviour
{
    public static PlayerStat instance { get; private set; }

    public float health = 100;
    public float maxHealth = 100;
    public int mana;
    public int maxMana = 10;

    public Vector3 playerPosition
    {
        get { return transform.position; }
    }

    private void Awake()
    {
        instance = this;
    }

    public void StarRestoreMana(int _mana)
    {
        // Capped at maxMana, so 8 mana plus 5 with the default cap of 10 gives 10.
        mana = System.Math.Min(mana + _mana, maxMana);
    }
}
