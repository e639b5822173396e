using UnityEngine;

public class ItemData : ScriptableObject
{
    public string itemName;
}
