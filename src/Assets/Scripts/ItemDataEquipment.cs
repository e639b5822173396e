/// <summary>
/// ItemData that Inventory.AddItem files as equipment instead of as materials.
/// </summary>
public class ItemDataEquipment : ItemData
{
}
