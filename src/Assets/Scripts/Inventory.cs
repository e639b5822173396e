/*
 * Keeps the player's items in three lists: equipped, unequipped equipment, and materials. AddItem
 * files a new entry by item type. EquipItem and UnequipItem move an entry between the first two
 * lists. RemoveItem takes one entry out of the unequipped or materials list. The getters return
 * the lists themselves, so callers see later changes and can make their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static Inventory instance;

    [Header("Flask info")]
    public System.Action onFlaskUse; // Set by the equipped flask's effect
    public float flaskCooldown;

    private List<InventoryItem> equipment = new List<InventoryItem>(); // Equipped
    private List<InventoryItem> inventory = new List<InventoryItem>(); // Equipment not equipped
    private List<InventoryItem> stash = new List<InventoryItem>(); // Materials

    private void Awake()
    {
        // A later Inventory replaces the older instance and destroys the older one's GameObject.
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

    public void AddItem(ItemData _item)
    {
        if (_item is ItemDataEquipment) inventory.Add(new InventoryItem(_item));
        else stash.Add(new InventoryItem(_item));
    }

    public void EquipItem(ItemData _item)
    {
        // Matches by ItemData reference and moves only the first match, so with two copies one
        // stays unequipped. An item that is absent does nothing.
        InventoryItem item = inventory.Find(i => i.data == _item);
        if (item == null) return;

        inventory.Remove(item);
        equipment.Add(item);
    }

    public void UnequipItem(ItemDataEquipment _item)
    {
        InventoryItem item = equipment.Find(i => i.data == _item);
        if (item == null) return;

        equipment.Remove(item);
        inventory.Add(item);
    }

    public void RemoveItem(ItemData _item)
    {
        // Searches unequipped equipment first, then materials, never the equipped list. Removing
        // from both lists changes only the one that holds the entry, and a missing item removes
        // nothing.
        InventoryItem item = inventory.Find(i => i.data == _item) ?? stash.Find(i => i.data == _item);

        inventory.Remove(item);
        stash.Remove(item);
    }

    public List<InventoryItem> GetCurrentEquipmentList() => equipment;

    public List<InventoryItem> GetEquipemntList() => inventory;

    public List<InventoryItem> GetMaterialList() => stash;
}
