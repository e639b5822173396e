/*
 * A dropped item: SetupItem gives it data and a launch velocity, and PickUpItem adds it to
 * Inventory and destroys it.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{
    #region Components
    /// <summary>
    /// Looked up on each access, not cached.
    /// </summary>
    private Rigidbody2D rb => GetComponent<Rigidbody2D>();
    public ItemObjectTrigger trigger => GetComponentInChildren<ItemObjectTrigger>();
    #endregion

    [SerializeField] private ItemData itemData;

    public void SetupItem(ItemData _itemData, Vector2 _velocity)
    {
        itemData = _itemData;
        rb.velocity = _velocity;
    }

    public void PickUpItem()
    {
        Inventory.instance.AddItem(itemData);
        Destroy(gameObject);
    }
}
