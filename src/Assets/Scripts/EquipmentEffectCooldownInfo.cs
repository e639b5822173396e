[System.Serializable]
public struct EquipmentEffectCooldownInfo
{
    public ItemDataEquipment equipment;
    public ItemEffect itemEffect;
    public float cooldown;
}
