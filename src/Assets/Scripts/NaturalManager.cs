/*
 * Holds one scene-wide set of tuning values for elemental ailments and their paired reactions,
 * reached through a static instance. It also routes elemental mastery into the damage stat of the
 * CharacterStats on its own GameObject, and other code can reach it only after Awake has set the
 * instance.
 */
using UnityEngine;

public class NaturalManager : MonoBehaviour
{
    public static NaturalManager instance;

    public CharacterStats naturalStats;

    [Header("Visual Effects")]
    public GameObject frozenEffectsPrefab;
    public GameObject thunderedEffectsPrefab;
    public GameObject firedEffectsPrefab;

    [Header("Single ailment info")]

    public DamageKind frozenDamageKind;
    public float frozenRate;
    public float onceFrozenDuration;

    [Space]
    public DamageKind thunderedDamageKind;
    public float thunderedRate;
    public float onceThunderedDuration;
    public float generateThunderChance;

    [Space]
    public DamageKind firedDamageKind;
    public float firedRate;
    public float onceFiredDuration;

    [Header("Double ailment info")]

    public DamageKind meltDamageKind;
    public float meltRate;
    public float onceMeltStateDuration;

    [Space]
    public DamageKind superconductivityDamageKind;
    public float superconductivityRate;
    public float onceSuperconductivityStateDuration;

    [Space]
    public DamageKind overloadDamageKind;
    public float overloadRate;
    public float onceOverloadStateDuration;

    private void Awake()
    {
        // Needs a CharacterStats on this same GameObject, or the mastery methods have nothing to
        // modify.
        naturalStats = GetComponent<CharacterStats>();
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // The older manager's whole GameObject is destroyed, so the most recently awakened
            // manager replaces it.
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    public void AddElementalMastery(int elementalMastery)
    {
        // Mastery becomes a damage modifier, and the remove method below takes out the same
        // amount.
        naturalStats.damage.AddModifier(elementalMastery);
    }

    public void RemoveElementalMastery(int elementalMastery)
    {
        naturalStats.damage.RemoveModifier(elementalMastery);
    }
}
