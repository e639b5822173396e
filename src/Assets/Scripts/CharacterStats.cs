/*
 * A character's damage Stat and dead flag, extended by PlayerStats.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public Stat damage;
    public bool isDead;
}
