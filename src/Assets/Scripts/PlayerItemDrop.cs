/*
 * Decides which of the player's items are lost. GenerateDrop rolls separately for each equipped
 * item, each equipment item in the inventory and each material, then drops and removes the chosen
 * ones. DropItemInfrontOfPlayer throws a single item forward from the player and briefly blocks
 * its pickup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemDrop : ItemDrop
{
    [Header("Player drop")]
    [SerializeField] private float chance2LooseCurrentEquipment;
    [SerializeField] private float chance2LooseEquipment;
    [SerializeField] private float chance2LooseMaterial;
    public override void GenerateDrop()
    {
        Inventory inventory = Inventory.instance;
        var currentEquipmentList = inventory.GetCurrentEquipmentList();
        var equipmentAwait2Drop = new List<InventoryItem>();
        var equipmentList = inventory.GetEquipemntList();
        var equipmentAwait2Remove = new List<InventoryItem>();
        var materialList = inventory.GetMaterialList();
        var materialAwait2Remove = new List<InventoryItem>();

        // Wait 2 drop currentEquipmentList
        for (int i = 0; i < currentEquipmentList.Count; i++)
        {
            // Integer Random.Range gives 0 to 99, and the test passes for rolls up to the chance.
            // A chance of 30 passes 31 of the 100 possible rolls.
            if (Random.Range(0, 100) <= chance2LooseCurrentEquipment)
            {
                equipmentAwait2Drop.Add(currentEquipmentList[i]);
            }
        }

        // Wait 2 drop equipmentList
        for (int i = 0; i < equipmentList.Count; i++)
        {
            if (Random.Range(0, 100) <= chance2LooseEquipment)
            {
                equipmentAwait2Remove.Add(equipmentList[i]);
            }
        }

        // Wait 2 drop material
        for (int i = 0; i < materialList.Count; i++)
        {
            if (Random.Range(0, 100) <= chance2LooseMaterial)
            {
                materialAwait2Remove.Add(materialList[i]);
            }
        }

        // Items are dropped and removed only after all rolls are done, so the lists are not
        // changed while being walked. Equipped items are also unequipped before removal.
        foreach (InventoryItem item in equipmentAwait2Drop)
        {
            DropItem(item.data);
            inventory.UnequipItem(item.data as ItemDataEquipment);
            inventory.RemoveItem(item.data);
        }
        foreach (InventoryItem item in equipmentAwait2Remove)
        {
            DropItem(item.data);
            inventory.RemoveItem(item.data);
        }
        foreach (InventoryItem item in materialAwait2Remove)
        {
            DropItem(item.data);
            inventory.RemoveItem(item.data);
        }
    }

    public void DropItemInfrontOfPlayer(ItemData _itemData)
    {
        // Integer Random.Range excludes its top, so the X speed is 5 to 7 times facingRight and
        // the Y speed is 7 to 11.
        Vector2 velocity = new Vector2(Random.Range(5, 8) * PlayerManager.instance.player.facingRight, Random.Range(7, 12));
        GameObject dropItem = Instantiate(dropPrefab, PlayerManager.instance.player.attackCheck.position, Quaternion.identity); // Instantiate a dropped item

        dropItem.GetComponent<ItemObject>().SetupItem(_itemData, velocity); // Acquire component then init it
        // Switches off the item's pickup trigger for a while, so the player does not collect it at
        // once.
        dropItem.GetComponent<ItemObject>().trigger.StartTurnOffCollisionCoroutine();
    }
}
