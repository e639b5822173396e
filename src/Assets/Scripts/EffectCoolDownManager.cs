/*
 * Tracks running cooldowns of equipment effects, keyed by the pair of equipment and effect,
 * through one static instance. Update counts each entry down by frame time and drops entries that
 * reach zero. Once its entry is gone, an effect reads as ready again in IsCooldownComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectCoolDownManager : MonoBehaviour
{
    public static EffectCoolDownManager instance;

    [SerializeField] private List<EquipmentEffectCooldownInfo> cooldowns = new List<EquipmentEffectCooldownInfo>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    private void Update()
    {
        // Finished entries are collected here and removed after the loop, so the list is not
        // changed while it is being indexed.
        List<EquipmentEffectCooldownInfo> effectWasCompleted = new List<EquipmentEffectCooldownInfo>();
        for (int i = 0; i < cooldowns.Count; i++)
        {
            // update the cooldown
            EquipmentEffectCooldownInfo info = cooldowns[i];
            // The entry is written back below so the decreased time is kept in the list.
            info.cooldown -= Time.deltaTime;
            if (info.cooldown <= 0)
            {
                effectWasCompleted.Add(info);
            }
            cooldowns[i] = info;
        }

        // remove the completed effet cooldown
        foreach (EquipmentEffectCooldownInfo info in effectWasCompleted)
        {
            cooldowns.Remove(info);
        }
    }

    public void StartCooldown(EquipmentEffectCooldownInfo equipmentEffect)
    {
        // A pair that is already cooling down is neither restarted nor added twice.
        if (cooldowns.Exists(info => info.equipment == equipmentEffect.equipment && info.itemEffect == equipmentEffect.itemEffect)) return;

        cooldowns.Add(equipmentEffect);

    }

    public bool IsCooldownComplete(EquipmentEffectCooldownInfo equipmentEffect)
    {
        EquipmentEffectCooldownInfo foundInfo = cooldowns.Find(info => info.equipment == equipmentEffect.equipment && info.itemEffect == equipmentEffect.itemEffect);

        // True when the found entry has no equipment, or when its remaining time is at or below
        // zero.
        return foundInfo.equipment == null || foundInfo.cooldown <= 0;
    }

    public void RemoveCooldown(ItemDataEquipment equipment, ItemEffect itemEffect)
    {
        EquipmentEffectCooldownInfo foundInfo = cooldowns.Find(info => info.equipment == equipment && info.itemEffect == itemEffect);

        cooldowns.Remove(foundInfo);
    }
}
