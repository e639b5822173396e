/// <summary>
/// One inventory entry wrapping an ItemData, so each copy is its own entry.
/// </summary>
[System.Serializable]
public class InventoryItem
{
    public ItemData data;

    public InventoryItem(ItemData _newItemData)
    {
        data = _newItemData;
    }
}
