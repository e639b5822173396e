/*
 * Subclasses implement GenerateDrop; DropItem spawns dropPrefab here and launches it through
 * ItemObject.
 */
using UnityEngine;

public abstract class ItemDrop : MonoBehaviour
{
    [SerializeField] protected GameObject dropPrefab;

    public abstract void GenerateDrop();

    // Throw a drop of the item from this position
    protected void DropItem(ItemData _itemData)
    {
        GameObject newDrop = Instantiate(dropPrefab, transform.position, Quaternion.identity);

        // Int ranges exclude their maximum, so x is a whole number from -5 to 4 and y is one from
        // 15 to 19.
        Vector2 randomVelocity = new Vector2(Random.Range(-5, 5), Random.Range(15, 20));

        newDrop.GetComponent<ItemObject>().SetupItem(_itemData, randomVelocity);
    }
}
